/*
 * Carries a reCAPTCHA challenge string and its image bytes from HashGateway.GetCaptcha to
 * CreateUser.
 */
namespace ROrganizer.Client
{
    public class HashCaptcha
    {
        public string Challenge { get; set; }

        public byte[] Image { get; set; }
    }
}
