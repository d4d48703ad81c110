/*
 * Immutable username and password pair that HashGateway passes to the service for Commit,
 * GetProposals and AcceptProposal. The values are set once in the constructor and exposed
 * read-only.
 */
namespace ROrganizer.Client
{
    public class HashCredentials
    {
        private readonly string username;

        private readonly string password;

        public HashCredentials(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        public string Username
        {
            get { return username; }
        }

        public string Password
        {
            get { return password; }
        }
    }
}
