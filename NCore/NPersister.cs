using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace NCore
{
    public abstract class NPersister
    {
        /// <summary>
        /// Not anchored at the start and only lowercase, so it matches any name ending in a
        /// lowercase hyphenated 8-4-4-4-12 identifier, for example a full file path.
        /// </summary>
        private readonly Regex regex = new Regex(@"[0-9a-z]{8}-[0-9a-z]{4}-[0-9a-z]{4}-[0-9a-z]{4}-[0-9a-z]{12}$");

        protected abstract string OnGetOrDefault(string context, string name);

        protected abstract void OnSetOrDefault(string context, string name, string data);

        protected abstract void OnRemove(string context, string name);

        protected abstract string[] OnEnumerate(string context);

        /// <summary>
        /// Restores an item by its name
        /// </summary>
        public string Get(string context, string name)
        {
            return OnGetOrDefault(context, name);
        }

        /// <summary>
        /// Restores an item by its id
        /// </summary>
        public string Get(string context, Guid id)
        {
            // Guid.ToString() gives the lowercase hyphenated form, the same shape the default
            // filter in Enumerate accepts.
            return OnGetOrDefault(context, id.ToString());
        }

        /// <summary>
        /// Persists an object by a name
        /// </summary>
        public void Set(string context, string name, string data)
        {
            OnSetOrDefault(context, name, data);
        }

        /// <summary>
        /// Persists an object by its id
        /// </summary>
        public void Set(string context, Guid id, string data)
        {
            OnSetOrDefault(context, id.ToString(), data);
        }

        /// <summary>
        /// Removes an item by its name
        /// </summary>
        public void Remove(string context, string name)
        {
            OnRemove(context, name);
        }

        /// <summary>
        /// Removes an item by its id
        /// </summary>
        public void Remove(string context, Guid id)
        {
            OnRemove(context, id.ToString());
        }

        /// <summary>
        /// Get all items present in a context
        /// </summary>
        public string[] Enumerate(string context, Regex regex = null)
        {
            // A caller-supplied regex replaces the default identifier filter; names are returned
            // as OnEnumerate supplies them.
            var values = from name in OnEnumerate(context)
                         where (regex ?? this.regex).IsMatch(name)
                         select name;

            return values.ToArray();
        }

    }
}
