/*
 * Converts a Guid to and from a single "value" entry, which XmlSerializer writes as an attribute
 * on the element.
 */
using System;
using System.Collections.Generic;

namespace NCore.Creators
{
    class GuidFormatter : NObjectFormatter
    {
        public override object Parse(IDictionary<string, string> values)
        {
            // Throws if the "value" entry is missing or is not a valid Guid.
            return Guid.Parse(values["value"]);
        }

        public override IDictionary<string, string> Format(object value)
        {
            return new Dictionary<string, string>
            {
                { "value", ((Guid)value).ToString() }
            };
        }
    }
}
