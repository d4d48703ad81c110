// Stand-in for the servers the project talks to, which can't be had here: the reader service and
// its sign-in (Reader.cs), the ROrganizer service (Organizer.cs), IMDb title pages (Imdb.cs) and reCAPTCHA (Recaptcha.cs).
// One HttpListener on http://*:PORT/ that routes by path whatever the Host, so it answers
// proxy-style requests and direct ones alike; all state is held in memory.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Services
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Reader reader;
        private readonly Organizer organizer;
        private readonly Imdb imdb = new Imdb();

        public Server(int port, string readerAccount)
        {
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            reader = new Reader(readerAccount);
            organizer = new Organizer();
        }

        public static void Main(string[] args)
        {
            int port = 8090;
            string account = null;

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--reader-account")
                    account = args[i + 1];
            }

            new Server(port, account).Start();
            Console.WriteLine("Listening on port {0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(state => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            try
            {
                if (!reader.Handle(context) && !organizer.Handle(context) && !imdb.Handle(context) && !Recaptcha.Handle(context))
                    Reply(context, 404, "text/plain", "Not found");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Reply(context, 500, "text/plain", e.Message); } catch (Exception) { }
            }
        }

        public static void Reply(HttpListenerContext context, int status, string type, string body)
        {
            Reply(context, status, type + "; charset=utf-8", Encoding.UTF8.GetBytes(body));
        }

        public static void Reply(HttpListenerContext context, int status, string type, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
