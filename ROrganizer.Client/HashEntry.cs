/*
 * Links a file path and its last-write time to a HashInfo. IsChanged is cleared by a successful
 * Commit or Query.
 */
namespace ROrganizer.Client
{
    using System;

    public class HashEntry
    {
        public string File { get; set; }

        public DateTime FileTimestamp { get; set; }

        public HashInfo Info { get; set; }

        public bool IsChanged { get; set; }

        /// <summary>
        /// Both checks read Info, so Info must be set. An empty string counts as absent.
        /// </summary>
        public bool IsHashed()
        {
            return string.IsNullOrEmpty(Info.Hash) == false;
        }

        public bool IsLinked()
        {
            return string.IsNullOrEmpty(Info.Link) == false;
        }
    }
}
