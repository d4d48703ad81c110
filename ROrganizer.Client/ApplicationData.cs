/*
 * Stores each named XML document of the client under the user's roaming application-data folder
 * and guards access to it with a named mutex. Callers open a session with OpenSession, read with
 * GetDocument or write with UpdateDocument inside it, then dispose the session to release the
 * lock. GetDocument and UpdateDocument take no lock of their own. Both first create the folder and
 * an empty ROrganizer root document if either is absent, so a loaded document always has a Root
 * element.
 */
namespace ROrganizer.Client
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Xml.Linq;

    internal static class ApplicationData
    {
        /// <summary>
        /// These file names double as mutex names in OpenSession, so every caller that names the
        /// same document shares one lock.
        /// </summary>
        public const string HashRepository = "HashRepository.xml";
        public const string ImdbRepository = "ImdbRepository.xml";
        public const string MetaRepository = "MetaRepository.xml";
        public const string Settings = "Settings.xml";

        public static XDocument GetDocument(string name)
        {
            InitializeFile(name);
            return XDocument.Load(GetPath(name));
        }

        public static void UpdateDocument(string name, XDocument document)
        {
            InitializeFile(name);
            document.Save(GetPath(name));
        }

        /// <summary>
        /// Blocks until the mutex named after the document is free. Because the mutex is named, the
        /// lock also holds across processes. The result must be disposed on the thread that
        /// acquired it.
        /// </summary>
        public static IDisposable OpenSession(string name)
        {
            return new DisposableMutex(name);
        }

        private static void InitializeFile(string name)
        {
            string file = GetPath(name);
            string directory = Path.GetDirectoryName(file);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            if (File.Exists(file) == false)
                new XDocument(new XElement("ROrganizer"))
                    .Save(file);
        }

        /// <summary>
        /// Builds the path from the roaming application-data folder, two fixed subfolders and the
        /// document name.
        /// </summary>
        private static string GetPath(string name)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            root = Path.Combine(root, "raldelia");
            root = Path.Combine(root, "ROrganizer");
            root = Path.Combine(root, name);

            return root;
        }

        private class DisposableMutex : IDisposable
        {
            private string name;
            
            private Mutex mutex;

            public DisposableMutex(string name)
            {
                this.name = name;
                // The mutex is created with initiallyOwned false, so ownership comes only from the
                // WaitOne call below.
                this.mutex = new Mutex(false, name);
                this.mutex.WaitOne();
            }

            public void Dispose()
            {
                this.mutex.ReleaseMutex();
                this.mutex.Close();

                this.mutex = null;
            }
        }
    }
}
