using System.IO;
using System.Linq;

namespace NCore.Persisters
{
    /// <summary>
    /// Restores or saves objects by id into files in a specific folder
    /// </summary>
    public class FolderPersister : NPersister
    {
        private readonly string path;
        private readonly System.Text.RegularExpressions.Regex regex;

        public FolderPersister(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Gets the item, returns null if it does not exist
        /// </summary>
        protected override string OnGetOrDefault(string context, string name)
        {
            // Reading creates the context folder as a side effect, so a lookup in a new context
            // leaves an empty folder behind.
            EnsureFolderExists(Path.Combine(path, context));

            if (!File.Exists(Path.Combine(path, context, name)))
                return null;

            return File.ReadAllText(Path.Combine(path, context, name));
        }

        /// <summary>
        /// Sets the item, overiding the existing one if any
        /// </summary>
        protected override void OnSetOrDefault(string context, string name, string data)
        {
            EnsureFolderExists(Path.Combine(path, context));

            // Overwrites any existing file. Name and context go straight into the path, so one
            // holding separators or ".." resolves outside this folder.
            File.WriteAllText(Path.Combine(path, context, name), data);
        }

        /// <summary>
        /// Deletes the item, does not throw on non existant items
        /// </summary>
        protected override void OnRemove(string context, string name)
        {
            // Remove never creates the context folder; with no folder there is nothing to delete.
            if (Directory.Exists(Path.Combine(path, context)))
                File.Delete(Path.Combine(path, context, name));
        }

        protected override string[] OnEnumerate(string context)
        {
            // Like reading, enumerating creates the context folder; bare names are returned, the
            // same ones Get and Remove take.
            EnsureFolderExists(Path.Combine(path, context));

            return Directory.GetFiles(Path.Combine(path, context)).Select(Path.GetFileName).ToArray();
        }

        void EnsureFolderExists(string path)
        {
            // Create a new folder if this path does not exist
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }
    }
}
