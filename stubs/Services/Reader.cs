// Stand-in for the reader service and its sign-in service (placeholder until written).
using System.Net;

namespace Services
{
    public class Reader
    {
        public Reader(string account)
        {
        }

        public bool Handle(HttpListenerContext context)
        {
            return false;
        }
    }
}
