/*
 * Maps HashEntry objects to and from HashEntry elements under the document root, with one child
 * element per field. Deserialize reads every element or the first one whose File text matches.
 * Update replaces or appends elements in a loaded document, and Serialize builds a whole new
 * document. Timestamps are converted to UTC on read so they compare equal to FileInfo write times.
 */
namespace ROrganizer.Client
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    internal class HashSerializer
    {
        public HashEntry[] Deserialize(XDocument document)
        {
            var elements = from element in document.Root.Elements()
                           select HashSerializer.Deserialize(element);

            return elements.ToArray();
        }

        public HashEntry Deserialize(XDocument document, string file)
        {
            var elements = from element in document.Root.Elements()
                           where element.Element("File").Value == file
                           select HashSerializer.Deserialize(element);

            return elements.FirstOrDefault();
        }

        private static HashEntry Deserialize(XElement element)
        {
            return new HashEntry
            {
                File = element.Element("File").Value,
                FileTimestamp = DateTime.Parse(element.Element("FileTimestamp").Value).ToUniversalTime(),
                IsChanged = bool.Parse(element.Element("IsChanged").Value),
                Info = new HashInfo
                {
                    Hash = element.Element("Hash").Value,
                    Link = element.Element("Link").Value,
                    LinkTimestamp = string.IsNullOrWhiteSpace(element.Element("LinkTimestamp").Value) ? (DateTime?)null : DateTime.Parse(element.Element("LinkTimestamp").Value).ToUniversalTime()
                }
            };
        }

        public XDocument Serialize(HashEntry[] entries)
        {
            var elements = from entry in entries
                           select HashSerializer.Serialize(entry);

            return new XDocument(new XElement("ROrganizer", elements.ToArray()));
        }

        public void Update(XDocument document, params HashEntry[] entries)
        {
            // Each entry is looked up separately, so if one call holds two entries with the same
            // File, the later one is the one left in the document.
            foreach (HashEntry entry in entries)
            {
                XElement existing = document.Root.Elements().FirstOrDefault(x => x.Element("File").Value == entry.File);
                XElement element = HashSerializer.Serialize(entry);

                if (existing != null)
                    existing.ReplaceWith(element);
                else
                    document.Root.Add(element);
            }
        }

        private static XElement Serialize(HashEntry entry)
        {
            // CDATA keeps any characters in the path as literal text.
            return new XElement("HashEntry",
                new XElement("File", new XCData(entry.File)),
                new XElement("FileTimestamp", entry.FileTimestamp),
                new XElement("IsChanged", entry.IsChanged),
                new XElement("Hash", entry.Info.Hash),
                new XElement("Link", entry.Info.Link),
                new XElement("LinkTimestamp", entry.Info.LinkTimestamp)
            );
        }
    }
}
