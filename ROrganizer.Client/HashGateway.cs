/*
 * Talks to the remote ROrganizer SOAP service through the generated proxy, creating and closing
 * one client per call over a basic HTTP binding. Query looks up the link for a hash, Commit
 * uploads a hash-to-link pairing with credentials, and the proposal methods list and accept
 * pairings submitted by users. CreateUser takes a reCAPTCHA challenge fetched by GetCaptcha plus
 * the code the user reads from its image. Query and Commit clear the entry's IsChanged flag on
 * success but do not save the entry, so callers persist it through HashRepository.
 */
namespace ROrganizer.Client
{
    using System.Linq;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using HWorld.Networking;

    public class HashGateway
    {
        private static ROrganizerProxy.rorganizerPortTypeClient CreateClient()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            EndpointAddress address = new EndpointAddress("http://service.example/rorganizer/server.php");

            return new ROrganizerProxy.rorganizerPortTypeClient(binding, address);
        }

        public HashInfo Query(HashEntry entry)
        {
            ROrganizerProxy.rorganizerPortTypeClient client = HashGateway.CreateClient();
            // Sends the hash with the last known link timestamp, falling back to a fixed date when
            // the entry has none.
            ROrganizerProxy.LookupInfo info = new ROrganizerProxy.LookupInfo() { Hash = entry.Info.Hash, Timestamp = entry.Info.LinkTimestamp ?? System.DateTime.Parse("2010-01-01") };
            ROrganizerProxy.LookupResult result = client.Lookup(info);
            client.Close();

            // A null reply leaves the entry untouched and is passed on as null.
            if (result == null) return null;

            entry.IsChanged = false;
            // Replaces Info with the service's link and timestamp, keeping the hash. The assigned
            // object is also the return value.
            return entry.Info = new HashInfo { Hash = entry.Info.Hash, Link = result.Link, LinkTimestamp = result.Timestamp };
        }

        public bool Commit(HashCredentials credentials, HashEntry entry)
        {
            ROrganizerProxy.rorganizerPortTypeClient client = HashGateway.CreateClient();
            ROrganizerProxy.CommitInfo info = new ROrganizerProxy.CommitInfo() { Hash = entry.Info.Hash, Link = entry.Info.Link };
            ROrganizerProxy.CommitResult result = client.Commit(credentials.Username, credentials.Password, info);
            client.Close();
            
            // On failure IsChanged stays true, so the entry remains pending.
            if (result.Success)
                entry.IsChanged = false;

            return result.Success;
        }

        public HashCaptcha GetCaptcha(HNetworkChannel channel = null)
        {
            HNetworkSession session = new HNetworkSession(null, channel, null);

            string challengeUrl = @"http://www.google.com/recaptcha/api/challenge?k=YOUR_RECAPTCHA_PUBLIC_KEY";
            string template = @"http://www.google.com/recaptcha/api/image?c={0}";

            using (HNetworkData source = session.Get(challengeUrl, false, null))
            {
                string content = source.GetText();
                // Pulls the quoted value after "challenge:" from the response text. If the pattern
                // is absent, the group value is an empty string and the image request still goes
                // out with it.
                string challenge = Regex.Match(content, @"challenge\s*:\s*'(?<challenge>[^']+)'")
                    .Groups["challenge"]
                    .Value;

                using (HNetworkData download = session.Get(string.Format(template, challenge), false, null))
                {
                    // 65,536 (64 * 1024) is passed to GetBytes for the image download.
                    return new HashCaptcha { Challenge = challenge, Image = download.GetBytes(64 * 1024) };
                }
            }
        }

        public bool CreateUser(HashCaptcha captcha, string username, string password, string code)
        {
            ROrganizerProxy.rorganizerPortTypeClient client = HashGateway.CreateClient();
            // The challenge and the user's typed code are sent along with the new account details.
            bool result = client.CreateUser(username, password, captcha.Challenge, code);
            client.Close();

            return result;
        }

        public HashProposal[] GetProposals(HashCredentials credentials)
        {
            ROrganizerProxy.rorganizerPortTypeClient client = HashGateway.CreateClient();
            ROrganizerProxy.ProposalInfo[] proposals = client.GetProposals(credentials.Username, credentials.Password);
            client.Close();

            // Copies each proxy ProposalInfo field by field into the client's HashProposal type.
            var items = from proposal in proposals
                        select new HashProposal { User = proposal.User, Hash = proposal.Hash, Link = proposal.Link, Added = proposal.Added };

            return items.ToArray();
        }

        public void AcceptProposal(HashCredentials credentials, HashProposal proposal)
        {
            ROrganizerProxy.rorganizerPortTypeClient client = HashGateway.CreateClient();
            // Rebuilds the proxy object from the same four fields that GetProposals mapped.
            ROrganizerProxy.ProposalInfo parameter = new ROrganizerProxy.ProposalInfo { User = proposal.User, Hash = proposal.Hash, Link = proposal.Link, Added = proposal.Added };

            client.AcceptProposal(credentials.Username, credentials.Password, parameter);
            client.Close();
        }
    }
}
