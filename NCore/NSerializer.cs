/*
 * Holds a per-type formatter table that subclasses share, preloaded with a Guid formatter;
 * XmlSerializer checks it before primitive or field-by-field handling.
 */
using System;
using System.Collections.Generic;

namespace NCore
{
    public abstract class NSerializer
    {
        protected readonly Dictionary<Type, NObjectFormatter> formatters;

        public abstract string Serialize(Type type, object data);

        public abstract object Deserialize(Type type, string data);

        protected NSerializer()
        {
            formatters = new Dictionary<Type, NObjectFormatter>();
            formatters.Add(typeof(Guid), new Creators.GuidFormatter());
        }

        public void RegisterFormatter(Type type, NObjectFormatter formatter)
        {
            // Dictionary.Add throws if the type already has a formatter, Guid included, so
            // registering cannot replace an existing formatter.
            formatters.Add(type, formatter);
        }

        public string Serialize<T>(object data)
            where T : class
        {
            return Serialize(typeof(T), data);
        }

        public T Deserialize<T>(string data)
            where T : class
        {
            return (T)Deserialize(typeof(T), data);
        }
    }
}
