using System;

namespace GService.Reader
{
    /// @hidecontent
    /// <summary>
    /// Represents a message
    /// </summary>
    public class GMessage
    {
        private readonly string id;
        private readonly string title;
        private readonly string content;
        private readonly string link;
        private readonly DateTime published;

        /// <summary>
        /// Only code inside this assembly builds messages; all values are fixed after construction
        /// and stored without any check.
        /// </summary>
        internal GMessage(string id, string title, string content, string link, DateTime published)
        {
            this.id = id;
            this.title = title;
            this.content = content;
            this.link = link;
            this.published = published;
        }

        /// <summary>
        /// The message's ID.
        /// </summary>
        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// The message's title.
        /// </summary>
        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// The message's content.
        /// </summary>
        public string Content
        {
            get { return content; }
        }

        /// <summary>
        /// A client-helpful Uri for the message.
        /// </summary>
        public string Link
        {
            // Kept as a plain string rather than a Uri, so it is never checked to be a well-formed
            // address.
            get { return link; }
        }

        /// <summary>
        /// The time and date at which the message was published.
        /// </summary>
        public DateTime Published
        {
            // Whatever DateTime value was supplied at construction is returned unchanged, so its
            // Kind is not normalised here.
            get { return published; }
        }
    }
}
