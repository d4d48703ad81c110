/*
 * Keeps HashEntry records in the HashRepository document and returns only those that still match
 * their file on disk. Each method holds the repository lock for its whole read or
 * read-modify-write, so concurrent writers cannot interleave between load and save. An entry
 * counts as current only when its stored timestamp equals the file's present last-write time.
 * Stale entries stay in the document but are filtered out of results.
 */
namespace ROrganizer.Client
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    public class HashRepository
    {
        public HashEntry[] All()
        {
            using (ApplicationData.OpenSession(ApplicationData.HashRepository))
            {
                XDocument document = ApplicationData.GetDocument(ApplicationData.HashRepository);
                HashSerializer serializer = new HashSerializer();

                // A file edited since it was hashed no longer matches, and a missing file is
                // dropped through GetFileStamp.
                var entries = from entry in serializer.Deserialize(document)
                              where entry.FileTimestamp == HashRepository.GetFileStamp(entry.File)
                              select entry;

                return entries.ToArray();
            }
        }

        public HashEntry Get(string filename)
        {
            using (ApplicationData.OpenSession(ApplicationData.HashRepository))
            {
                XDocument document = ApplicationData.GetDocument(ApplicationData.HashRepository);
                HashSerializer serializer = new HashSerializer();

                // The name is lower-cased to match the lower-case form that HashFacility stores.
                HashEntry entry = serializer.Deserialize(document, filename.ToLower());

                if (entry != null && entry.FileTimestamp == HashRepository.GetFileStamp(entry.File))
                    return entry;
                else
                    return null;
            }
        }

        public void SaveOrUpdate(params HashEntry[] entries)
        {
            using (ApplicationData.OpenSession(ApplicationData.HashRepository))
            {
                XDocument document = ApplicationData.GetDocument(ApplicationData.HashRepository);
                HashSerializer serializer = new HashSerializer();

                // Entries are matched by exact File value. A match is replaced, and anything else
                // is appended.
                serializer.Update(document, entries);
                ApplicationData.UpdateDocument(ApplicationData.HashRepository, document);
            }
        }

        private static DateTime GetFileStamp(string path)
        {
            // Absent files yield DateTime.MinValue, so the timestamp comparison drops their
            // entries.
            if (File.Exists(path) == false)
                return DateTime.MinValue;

            return new FileInfo(path).LastWriteTimeUtc.ToUniversalTime();
        }
    }
}
