using System.Collections.Generic;

namespace NCore
{
    /// <summary>
    /// Maps one type to a flat set of named string values, written as XML attributes, so keys must
    /// be valid attribute names.
    /// </summary>
    public abstract class NObjectFormatter
    {
        /// <summary>
        /// Converts a dictionary of properties into an object
        /// </summary>
        public abstract object Parse(IDictionary<string, string> values);

        /// <summary>
        /// Converts an object to a dictionary of properties
        /// </summary>
        public abstract IDictionary<string, string> Format(object value);
    }
}
