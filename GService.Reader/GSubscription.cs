/*
 * Holds a title and a link, set once in the constructor and exposed through get-only properties.
 */
namespace GService.Reader
{
    public class GSubscription
    {
        private readonly string title;
        private readonly string link;

        public GSubscription(string title, string link)
        {
            this.title = title;
            this.link = link;
        }

        public string Title
        {
            get { return title; }
        }

        public string Link
        {
            get { return link; }
        }
    }
}
