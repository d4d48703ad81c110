/*
 * Pairs a file path with a timestamp, as plain data with no logic.
 */
namespace ROrganizer.Client
{
    using System;

    public class FileEntry
    {
        public string Path { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
