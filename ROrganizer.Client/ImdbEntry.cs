/*
 * Ties a file path to its ImdbInfo and an info timestamp.
 */
namespace ROrganizer.Client
{
    using System;

    public class ImdbEntry
    {
        public string File { get; set; }

        public ImdbInfo Info { get; set; }

        public DateTime InfoTimestamp { get; set; }

        /// <summary>
        /// Equality and hashing use File alone, compared case-sensitively, so two entries for the
        /// same path are equal whatever their Info. File must be non-null for GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            return this.File.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var entry = obj as ImdbEntry;
            return entry != null && entry.File == this.File;
        }
    }
}
