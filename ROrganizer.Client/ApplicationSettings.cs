/*
 * Holds the list of folders to scan for video files and loads it from, or saves it to, the
 * Settings document. GetInstance reads every Folder element under the settings lock. Changes made
 * with AddFolder and RemoveFolder stay in memory until Persist writes them back under the same
 * lock.
 */
namespace ROrganizer.Client
{
    using System.Linq;
    using System.Xml.Linq;

    public class ApplicationSettings
    {
        /// <summary>
        /// FileEnumerator lower-cases each file's extension before matching it against these
        /// lower-case values.
        /// </summary>
        internal static readonly string[] SupportedExtensions = new[] { ".avi", ".mkv" };

        private readonly System.Collections.Generic.List<string> folders;

        internal ApplicationSettings(string[] folders)
        {
            this.folders = new System.Collections.Generic.List<string>(folders);
        }

        public string[] GetFolders()
        {
            // Returns a copy, so callers cannot change the internal list through it.
            return this.folders.ToArray();
        }

        public void AddFolder(string folder)
        {
            // Duplicates are not checked, and RemoveFolder removes only the first entry with an
            // equal, case-sensitive value.
            this.folders.Add(folder);
        }

        public void RemoveFolder(string folder)
        {
            this.folders.Remove(folder);
        }

        public static ApplicationSettings GetInstance()
        {
            using (ApplicationData.OpenSession(ApplicationData.Settings))
            {
                XDocument document = ApplicationData.GetDocument(ApplicationData.Settings);

                var folders = from folder in document.Root.Elements("Folder")
                              select folder.Value;

                return new ApplicationSettings(folders.ToArray());
            }
        }

        public static void Persist(ApplicationSettings settings)
        {
            using (ApplicationData.OpenSession(ApplicationData.Settings))
            {
                var folders = from folder in settings.GetFolders()
                              select new XElement("Folder", new XCData(folder));

                // A fresh document replaces the stored one, so any other elements under the root
                // are dropped.
                XDocument document = new XDocument(
                    new XElement("ROrganizer", folders));

                ApplicationData.UpdateDocument(ApplicationData.Settings, document);
            }
        }
    }
}
