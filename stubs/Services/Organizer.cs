// Stand-in for the ROrganizer service (SOAP 1.1 at /rorganizer/server.php).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;

namespace Services
{
    public class Organizer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "urn:rorganizer";
        private readonly Dictionary<string, string> users = new Dictionary<string, string>();
        private readonly Dictionary<string, Link> links = new Dictionary<string, Link>();
        private readonly List<Link> proposals = new List<Link>();

        public bool Handle(HttpListenerContext context)
        {
            if (context.Request.Url.AbsolutePath != "/rorganizer/server.php")
                return false;

            XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
            XElement body;
            lock (links)
            {
                try
                {
                    body = new XElement(Ns + (call.Name.LocalName + "Response"), Call(call.Name.LocalName, call));
                }
                catch (Exception e)
                {
                    body = new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", e.Message));
                }
            }

            XElement envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body));
            Server.Reply(context, body.Name == Soap + "Fault" ? 500 : 200, "text/xml", envelope.ToString(SaveOptions.DisableFormatting));
            return true;
        }

        private object Call(string name, XElement call)
        {
            string user = Value(call, "user");
            string password;
            bool known = user != null && users.TryGetValue(user, out password) && password == Value(call, "password");
            XElement info = call.Elements().Last();
            XName result = Ns + (name + "Result");

            if (name == "CreateUser")
            {
                bool created = Recaptcha.Verify(Value(call, "challenge"), Value(call, "code")) && !users.ContainsKey(user);
                if (created)
                    users[user] = Value(call, "password");
                return new XElement(result, created);
            }

            Link link;
            if (name == "Lookup")
            {
                links.TryGetValue(Value(info, "Hash"), out link);
                if (link == null || link.Time <= XmlConvert.ToDateTime(Value(info, "Timestamp"), XmlDateTimeSerializationMode.Utc))
                    return new XElement(result, new XAttribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil", true));
                return new XElement(result, new XElement(Ns + "Link", link.Url), new XElement(Ns + "Timestamp", link.Time));
            }

            if (name == "Commit")
            {
                if (known)
                {
                    Link commit = new Link { Hash = Value(info, "Hash"), Url = Value(info, "Link"), User = user, Time = DateTime.UtcNow };
                    if (!links.TryGetValue(commit.Hash, out link) || link.User == user)
                        links[commit.Hash] = commit;
                    else
                        proposals.Add(commit);
                }
                return new XElement(result, new XElement(Ns + "Success", known));
            }

            if (!known)
                throw new UnauthorizedAccessException("Wrong user name or password");

            IEnumerable<Link> mine = proposals.Where(x => links[x.Hash].User == user);
            if (name == "GetProposals")
                return new XElement(result, mine.Select(x => new XElement(Ns + "ProposalInfo",
                    new XElement(Ns + "Added", x.Time), new XElement(Ns + "Hash", x.Hash), new XElement(Ns + "Link", x.Url), new XElement(Ns + "User", x.User))));

            Link accepted = mine.First(x => x.User == Value(info, "User") && x.Hash == Value(info, "Hash") && x.Url == Value(info, "Link"));
            proposals.Remove(accepted);
            links[accepted.Hash] = new Link { Hash = accepted.Hash, Url = accepted.Url, User = user, Time = DateTime.UtcNow };
            return null;
        }

        private static string Value(XElement parent, string name)
        {
            return (string)parent.Element(Ns + name);
        }

        private class Link
        {
            public string Hash;
            public string Url;
            public string User;
            public DateTime Time;
        }
    }
}
