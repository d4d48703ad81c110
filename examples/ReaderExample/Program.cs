// GService.Reader's caller: hands GReader a network that sends https://www.google.com/X to ADDRESS/X.
// Usage: ReaderExample ADDRESS EMAIL PASSWORD FEED-URL
using System;
using GService;
using GService.Reader;
using HWorld;
using HWorld.Networking;

namespace ReaderExample
{
    /// <summary>
    /// The same redirecting adapter as in ChannelExample, but for GNetwork, with JSON returned as
    /// dynamic. Each call reads its response through the one session and disposes the response
    /// before returning.
    /// </summary>
    public class Network : GNetwork
    {
        private readonly string address;
        private readonly HNetworkSession session = new HNetworkSession(null, null);

        public Network(string address)
        {
            // Exactly one trailing slash, so ADDRESS + X never doubles or drops the separator.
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

        public override dynamic GetJson(string url)
        {
            using (var data = Get(url))
                return data.GetJson();
        }

        public override dynamic GetJson(HForm form)
        {
            using (var data = Submit(form))
                return data.GetJson();
        }

        private HNetworkData Get(string url)
        {
            // Only URLs containing this exact prefix are redirected.
            return session.Get(url.Replace("https://www.google.com/", address));
        }

        private HNetworkData Submit(HForm form)
        {
            // The caller's form object is changed in place.
            form.Action = form.Action.Replace("https://www.google.com/", address);
            return session.Submit(form);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // A GException from any step skips the rest and prints its message; other exceptions
            // are not caught.
            var reader = new GReader(new Network(args[0]));
            try
            {
                // Login comes before the other calls, and IsLogged shows the result.
                reader.Login(new GCredentials(args[1], args[2]));
                Console.WriteLine("IsLogged: {0}", reader.IsLogged);

                // The feed is subscribed to first, so the list below should include it.
                reader.AddSubscription(args[3]);
                foreach (GSubscription subscription in reader.GetSubscriptions())
                    Console.WriteLine("Subscription: {0} {1}", subscription.Title, subscription.Link);

                // Messages come in packs of 10. Each later pack is requested from the previous
                // one.
                GMessagePack pack = reader.GetMessages(args[3], 10);
                // The loop only ends through the break, once HasMoreMessages returns false; pages
                // count from 1.
                for (int page = 1; ; page++)
                {
                    Console.WriteLine("Page {0}", page);
                    foreach (GMessage message in pack.Messages)
                        Console.WriteLine("{0:u} {1}", message.Published, message.Title);
                    if (!pack.HasMoreMessages())
                        break;
                    pack = reader.GetMessages(pack, 10);
                }
            }
            catch (GException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
