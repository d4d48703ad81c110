// Stand-in for the ROrganizer service, IMDb and reCAPTCHA (placeholder until written).
using System.Net;

namespace Services
{
    public class Organizer
    {
        public Organizer()
        {
        }

        public bool Handle(HttpListenerContext context)
        {
            return false;
        }
    }
}
