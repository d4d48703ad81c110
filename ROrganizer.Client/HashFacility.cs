/*
 * Fingerprints a video file by computing MD5 over at most its first 10 MiB. It returns a new
 * HashEntry holding that hash, the lower-cased path and the file's last-write time. The nested
 * SubsetStream wraps the opened FileStream and caps reads at a byte limit, so MD5 stops there
 * instead of reading the whole file.
 */
namespace ROrganizer.Client
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class HashFacility
    {
        public HashEntry ComputeHash(string file)
        {
            using (MD5 generator = MD5.Create())
            {
                using (FileStream stream = new FileInfo(file).OpenRead())
                {
                    // The limit is 10 * 1024 * 1024 = 10,485,760 bytes. A 25 MiB file is hashed
                    // over its first 10 MiB only, while a 3 MiB file is hashed whole because the
                    // stream ends first.
                    using (SubsetStream reader = new SubsetStream() { Inner = stream, Size = 10 * 1024 * 1024 })
                    {
                        byte[] hash = generator.ComputeHash(reader);

                        // The write time is read after hashing. HashRepository compares it with
                        // the file's current write time to drop stale entries.
                        DateTime timestamp = new FileInfo(file).LastWriteTimeUtc.ToUniversalTime();
                        // Link starts empty, so IsLinked is false until a link is filled in.
                        return new HashEntry { File = file.ToLower(), FileTimestamp = timestamp, Info = new HashInfo { Hash = HashFacility.HashToString(hash), Link = string.Empty } };
                    }
                }
            }
        }

        /// <summary>
        /// Writes two lower-case hex digits per byte, so MD5's 16 bytes become 32 characters.
        /// </summary>
        private static string HashToString(byte[] hash)
        {
            StringBuilder builder = new StringBuilder();

            foreach (byte @byte in hash)
                builder.Append(@byte.ToString("x2"));

            return builder.ToString();
        }

        /// <summary>
        /// Stream view whose limit is the absolute position Size in Inner. Reads, seeks, length and
        /// SetLength are all clamped to that position.
        /// </summary>
        private class SubsetStream : Stream
        {
            public long Size { get; set; }

            public Stream Inner { get; set; }

            public override bool CanRead
            {
                get { return this.Inner.CanRead; }
            }

            public override bool CanSeek
            {
                get { return this.Inner.CanSeek; }
            }

            public override bool CanWrite
            {
                get { return this.Inner.CanWrite; }
            }

            public override void Flush()
            {
                this.Inner.Flush();
            }

            public override long Length
            {
                get { return Math.Min(this.Inner.Length, this.Size); }
            }

            public override long Position
            {
                get { return this.Inner.Position; }
                set { this.Inner.Position = value; }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Shrinks the request to the bytes left before Size. When Position equals Size,
                // the count is 0 and Read returns 0, which ends the hash. For example, with Size
                // 100, Position 90 and count 4096, at most 10 bytes are read.
                return this.Inner.Read(buffer, offset, (int)Math.Min(count, this.Size - this.Position));
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                switch (origin)
                {
                    case SeekOrigin.Begin:
                        // Seeks from Begin are clamped to Size, while SeekOrigin.End throws below.
                        return this.Inner.Seek(Math.Min(offset, this.Size), origin);

                    case SeekOrigin.Current:
                        return this.Inner.Seek(Math.Min(offset, this.Size - this.Position), origin);

                    default:
                        throw new System.NotSupportedException();
                }
            }

            public override void SetLength(long value)
            {
                this.Inner.SetLength(Math.Min(value, this.Size));
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                this.Inner.Write(buffer, offset, (int)Math.Min(count, this.Size - this.Position));
            }
        }
    }
}
