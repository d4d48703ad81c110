/*
 * Holds an email and a password, set once in the constructor and read back through get-only
 * properties.
 */
namespace GService
{
    public class GCredentials
    {
        private readonly string email;
        private readonly string password;

        public GCredentials(string email, string password)
        {
            this.email = email;
            this.password = password;
        }

        public string Email
        {
            get { return email; }
        }

        public string Password
        {
            get { return password; }
        }
    }
}
