/*
 * Holds a hash and its link. LinkTimestamp is null until a link time is known.
 */
namespace ROrganizer.Client
{
    using System;

    public class HashInfo
    {
        public string Hash { get; set; }

        public string Link { get; set; }

        public DateTime? LinkTimestamp { get; set; }
    }
}
