// Stand-in for IMDb title pages (/title/ttID/), rendered from titles.xml in the layout ImdbGateway reads.
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Services
{
    public class Imdb
    {
        private const string Page = "<html><head><title>{1}</title></head><body><div class=\"general\">"
            + "<div class=\"info\"><div class=\"starbar-meta\"><b>{2}/10</b></div></div>"
            + "<div class=\"info\"><h5>Release Date:</h5><div class=\"info-content\">{3} <a href=\"/title/tt{0}/releaseinfo\">more</a></div></div>"
            + "<div class=\"info\"><h5>Genre:</h5><div class=\"info-content\">{4}</div></div>"
            + "<div class=\"info\"><h5>Tagline:</h5><div class=\"info-content\">{5} <a href=\"/title/tt{0}/taglines\">more</a></div></div>"
            + "<div class=\"info\"><h5>Plot:</h5><div class=\"info-content\">{6} <a href=\"/title/tt{0}/plotsummary\">more</a></div></div>"
            + "<div class=\"info\"><h5>Plot Keywords:</h5><div class=\"info-content\">{7}</div></div></div></body></html>";

        private readonly XElement titles = XElement.Load(typeof(Imdb).Assembly.GetManifestResourceStream("Services.titles.xml"));

        public bool Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (!path.StartsWith("/title/tt"))
                return false;

            XElement title = titles.Elements().FirstOrDefault(x => (string)x.Attribute("id") == path.Substring(9).TrimEnd('/'));
            if (title == null)
                Server.Reply(context, 404, "text/html", "<html><head><title>404 Error</title></head><body>Not found</body></html>");
            else
                Server.Reply(context, 200, "text/html", string.Format(Page, (string)title.Attribute("id"), (string)title.Attribute("name"), (string)title.Attribute("rating"),
                    (string)title.Attribute("released"), Links(title, "genres", "/Sections/Genres/"), (string)title.Attribute("tagline"), (string)title.Attribute("plot"), Links(title, "keywords", "/keyword/")));
            return true;
        }

        private static string Links(XElement title, string name, string root)
        {
            return string.Join(" | ", ((string)title.Attribute(name)).Split('|').Select(x => "<a href=\"" + root + x + "/\">" + x + "</a>"));
        }
    }
}
