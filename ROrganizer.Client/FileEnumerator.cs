/*
 * Walks the given files and folders recursively and yields the lower-cased paths of files whose
 * extension is in ApplicationSettings.SupportedExtensions. It also reads a file's size and its
 * last-write time in UTC.
 */
namespace ROrganizer.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public static class FileEnumerator
    {
        public static IEnumerable<string> EnumerateFiles(string[] paths)
        {
            foreach (string root in paths)
            {
                foreach (string path in FileEnumerator.EnumerateFiles(root))
                {
                    yield return path.ToLower();
                }
            }
        }

        private static IEnumerable<string> EnumerateFiles(string path)
        {
            // A path that is itself a supported file is yielded. A directory falls through to the
            // recursion below, and a path that is neither yields nothing.
            if (File.Exists(path) && ApplicationSettings.SupportedExtensions.Contains(Path.GetExtension(path).ToLower()))
            {
                yield return path.ToLower();
            }

            if (Directory.Exists(path))
            {
                // Entries are enumerated lazily, so folders are read only as the caller iterates.
                foreach (string child in Directory.EnumerateFileSystemEntries(path))
                {
                    foreach (string file in FileEnumerator.EnumerateFiles(child))
                    {
                        yield return file;
                    }
                }
            }
        }

        public static long GetFileSize(string path)
        {
            return new FileInfo(path).Length;
        }

        public static DateTime GetFileTimestamp(string path)
        {
            return new FileInfo(path).LastWriteTimeUtc.ToUniversalTime();
        }
    }
}
