/*
 * Holds an immutable email and password that RGoogleChannel turns into GCredentials for logging
 * in.
 */
namespace RSyndication.Google
{
  public class RGoogleCredentials
  {
    readonly string email;
    readonly string password;

    public RGoogleCredentials(string email, string password)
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
