// Does the RSyndication host's part: hands RGoogleChannel a network that sends https://www.google.com/X to ADDRESS/X.
// Usage: ChannelExample ADDRESS FEED-URL OFFSET COUNT [EMAIL PASSWORD]
using System;
using HWorld;
using HWorld.Networking;
using RSyndication;
using RSyndication.Google;

namespace ChannelExample
{
    /// <summary>
    /// Adapts an HNetworkSession to RNetwork. Each call fetches through the one session after
    /// rewriting the Google prefix, reads the response, and disposes it before returning.
    /// </summary>
    public class Network : RNetwork
    {
        private readonly string address;
        private readonly HNetworkSession session = new HNetworkSession(null, null);

        public Network(string address)
        {
            this.address = address.TrimEnd('/') + "/";
        }

        public override HDocument GetDocument(string url)
        {
            using (var data = Get(url))
                return data.GetDocument();
        }

        public override HDocument GetDocument(HForm form)
        {
            using (var data = Submit(form))
                return data.GetDocument();
        }

        public override string GetText(string url)
        {
            using (var data = Get(url))
                return data.GetText();
        }

        public override object GetJson(string url)
        {
            using (var data = Get(url))
                return data.GetJson();
        }

        public override object GetJson(HForm form)
        {
            using (var data = Submit(form))
                return data.GetJson();
        }

        private HNetworkData Get(string url)
        {
            // Only URLs containing this exact prefix are redirected; any other URL is fetched
            // unchanged.
            return session.Get(url.Replace("https://www.google.com/", address));
        }

        private HNetworkData Submit(HForm form)
        {
            // The form passed in is changed in place.
            form.Action = form.Action.Replace("https://www.google.com/", address);
            return session.Submit(form);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // Credentials are used only when both EMAIL and PASSWORD are given, that is, six or
            // more arguments; otherwise null. OFFSET and COUNT must parse as integers, or
            // int.Parse throws.
            var credentials = args.Length > 5 ? new RGoogleCredentials(args[4], args[5]) : null;
            var channel = new RGoogleChannel(new Network(args[0]), credentials);

            // Each line holds the id, the time in the "u" format and the title.
            foreach (var message in channel.GetMessages(args[1], int.Parse(args[2]), int.Parse(args[3])))
                Console.WriteLine("{0} {1:u} {2}", message.Id, message.Published, message.Title);
        }
    }
}
