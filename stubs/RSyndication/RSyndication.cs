// Stand-in for the RSyndication host library that loads channels and hands them its network: only what RGoogleChannel uses.
using System;
using HWorld;

namespace RSyndication
{
    public abstract class RChannel
    {
        public abstract RMessage[] GetMessages(string url, int offset = 0, int count = 20);
    }

    public class RMessage
    {
        private readonly Guid id;
        private readonly DateTime published;
        private readonly string title;
        private readonly string link;
        private readonly string content;

        public RMessage(Guid id, DateTime published, string title, string link, string content)
        {
            this.id = id;
            this.published = published;
            this.title = title;
            this.link = link;
            this.content = content;
        }

        public Guid Id
        {
            get { return id; }
        }

        public DateTime Published
        {
            get { return published; }
        }

        public string Title
        {
            get { return title; }
        }

        public string Link
        {
            get { return link; }
        }

        public string Content
        {
            get { return content; }
        }
    }

    public abstract class RNetwork
    {
        public abstract HDocument GetDocument(string url);

        public abstract HDocument GetDocument(HForm form);

        public abstract string GetText(string url);

        public abstract object GetJson(string url);

        public abstract object GetJson(HForm form);
    }
}
