/*
 * One proposed hash-to-link pairing as returned by HashGateway.GetProposals, with the proposing
 * user and the time it was added.
 */
namespace ROrganizer.Client
{
    using System;

    public class HashProposal
    {
        public string User { get; set; }

        public string Hash { get; set; }

        public string Link { get; set; }

        public DateTime Added { get; set; }
    }
}
