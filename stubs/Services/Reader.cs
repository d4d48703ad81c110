// Stand-in for the reader service and its sign-in service; feeds are read from their own URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Syndication;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml;

namespace Services
{
    public class Reader
    {
        private const string LoginPage = "<html><body><form id=\"gaia_loginform\" method=\"post\" action=\"https://www.google.com/accounts/ServiceLoginAuth\">" +
            "<input type=\"email\" name=\"Email\"><input type=\"password\" name=\"Passwd\"><input type=\"submit\" value=\"Sign in\"></form></body></html>";
        private const string StreamPath = "/reader/api/0/stream/contents/feed/";

        private readonly string account;
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> subscriptions = new Dictionary<string, string>();
        private readonly Dictionary<string, SyndicationFeed> feeds = new Dictionary<string, SyndicationFeed>();
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();

        public Reader(string account)
        {
            this.account = account;
        }

        public bool Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == "/accounts/ServiceLogin")
                Server.Reply(context, 200, "text/html", LoginPage);
            else if (path == "/accounts/ServiceLoginAuth")
                SignIn(context);
            else if (path.StartsWith(StreamPath))
                Stream(context);
            else if (!path.StartsWith("/reader/api/0/"))
                return false;
            else if (Token(context) == null)
                Server.Reply(context, 401, "text/plain", "Unauthorized");
            else if (path == "/reader/api/0/token")
                Server.Reply(context, 200, "text/plain", Token(context));
            else if (path == "/reader/api/0/subscription/list")
                lock (subscriptions)
                    Json(context, new { subscriptions = subscriptions.Select(s => new { id = "feed/" + s.Key, title = s.Value }).ToList() });
            else if (path == "/reader/api/0/subscription/quickadd")
                QuickAdd(context);
            else
                return false;
            return true;
        }

        private void SignIn(HttpListenerContext context)
        {
            var form = Form(context);
            if (account == null || account != form["Email"] + ":" + form["Passwd"])
            {
                Server.Reply(context, 200, "text/html", LoginPage);
                return;
            }
            string session = Guid.NewGuid().ToString("N");
            lock (tokens)
                tokens[session] = Guid.NewGuid().ToString("N");
            context.Response.AppendHeader("Set-Cookie", "SID=" + session + "; Path=/");
            Server.Reply(context, 200, "text/html", "<html><body>Signed in</body></html>");
        }

        private void QuickAdd(HttpListenerContext context)
        {
            var form = Form(context);
            string url = form["quickadd"];
            SyndicationFeed feed = form["T"] == Token(context) ? Feed(url) : null;
            if (feed != null)
            {
                lock (subscriptions)
                    subscriptions[url] = feed.Title.Text;
                Json(context, new { query = url, numResults = 1, streamId = "feed/" + url });
            }
            else
                Json(context, new { query = url, numResults = 0 });
        }

        private void Stream(HttpListenerContext context)
        {
            string raw = context.Request.RawUrl;
            raw = raw.Substring(raw.IndexOf(StreamPath) + StreamPath.Length).Split('?')[0];
            SyndicationFeed feed = Feed(Uri.UnescapeDataString(raw));
            if (feed == null)
            {
                Server.Reply(context, 404, "text/plain", "No feed");
                return;
            }
            var items = feed.Items.OrderByDescending(Date).ToList();
            int count = int.Parse(context.Request.QueryString["n"] ?? "20");
            int offset = int.Parse(context.Request.QueryString["c"] ?? "0");
            var page = items.Skip(offset).Take(count).Select(i => new
            {
                id = "tag:google.com,2005:reader/item/" + Hash(i.Id ?? (i.Links.Count > 0 ? i.Links[0].Uri.ToString() : i.Title.Text)),
                title = i.Title.Text,
                published = Date(i).ToUnixTimeSeconds(),
                summary = new { content = (i.Summary ?? i.Content as TextSyndicationContent)?.Text ?? "" },
                alternate = i.Links.Take(1).Select(l => new { href = l.Uri.ToString() }).DefaultIfEmpty(new { href = "" })
            });
            var answer = new Dictionary<string, object> { { "title", feed.Title.Text }, { "items", page } };
            // The continuation is the next offset in plain digits, which int.Parse reads back from
            // c; the real reader service gave an opaque string instead.
            if (offset + count < items.Count)
                answer["continuation"] = (offset + count).ToString();
            Json(context, answer);
        }

        private SyndicationFeed Feed(string url)
        {
            SyndicationFeed feed;
            lock (feeds)
                if (feeds.TryGetValue(url, out feed))
                    return feed;
            try
            {
                using (var xml = XmlReader.Create(url))
                    feed = SyndicationFeed.Load(xml);
            }
            catch (Exception)
            {
                return null;
            }
            // Each feed is loaded once and then kept, so later changes at its URL are never seen;
            // the real service fetched feeds again.
            lock (feeds)
                return feeds[url] = feed;
        }

        private static DateTimeOffset Date(SyndicationItem item)
        {
            return item.PublishDate != DateTimeOffset.MinValue ? item.PublishDate : item.LastUpdatedTime;
        }

        private static string Hash(string id)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(id)).Take(8).Select(b => b.ToString("x2")));
        }

        private string Token(HttpListenerContext context)
        {
            Cookie cookie = context.Request.Cookies["SID"];
            string token;
            lock (tokens)
                return cookie != null && tokens.TryGetValue(cookie.Value, out token) ? token : null;
        }

        private static System.Collections.Specialized.NameValueCollection Form(HttpListenerContext context)
        {
            using (var body = new StreamReader(context.Request.InputStream))
                return HttpUtility.ParseQueryString(body.ReadToEnd());
        }

        private void Json(HttpListenerContext context, object value)
        {
            Server.Reply(context, 200, "application/json", json.Serialize(value));
        }
    }
}
