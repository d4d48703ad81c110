using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GService;
using GService.Reader;
using Xunit;

namespace BackEnd.Tests
{
    internal static class Feeds
    {
        /// <summary>
        /// Item i is published i hours before this time, so tests can predict both the order of
        /// items and each item's date.
        /// </summary>
        public static readonly DateTime Newest = new DateTime(2012, 6, 1, 12, 0, 0);

        // An RSS file titled "Feed" whose item i is "Item i", published i hours before Newest; returns its file:// URL.
        public static string Write(int count)
        {
            var rss = new StringBuilder("<rss version=\"2.0\"><channel><title>Feed</title><link>http://feed.example/</link><description>Feed</description>");
            for (int i = 0; i < count; i++)
                rss.AppendFormat("<item><title>Item {0}</title><link>http://feed.example/{0}</link><description>Text {0}</description><pubDate>{1:r}</pubDate></item>", i, Newest.AddHours(-i));
            string path = Path.Combine(Stand.NewFolder(), "feed.xml");
            File.WriteAllText(path, rss.Append("</channel></rss>").ToString());
            return new Uri(path).AbsoluteUri;
        }
    }

    public class ReaderTests
    {
        /// <summary>
        /// Defaults to the right password; LoginWithWrongPasswordThrows passes another one.
        /// </summary>
        private static GReader NewReader(string password = Stand.Password)
        {
            var reader = new GReader(new ReaderExample.Network(Stand.Address));
            reader.Login(new GCredentials(Stand.Email, password));
            return reader;
        }

        [Fact]
        public void LoginSignsIn()
        {
            Assert.True(NewReader().IsLogged);
        }

        [Fact]
        public void LoginWithWrongPasswordThrows()
        {
            Assert.Throws<GException>(() => NewReader("wrong"));
        }

        [Fact]
        public void AddedFeedIsListed()
        {
            string url = Feeds.Write(3);
            GReader reader = NewReader();
            reader.AddSubscription(url);
            Assert.Contains(reader.GetSubscriptions(), s => s.Link == url && s.Title == "Feed");
        }

        [Fact]
        public void AddingUnreadableFeedThrows()
        {
            // none.xml is never written, so the subscription points at a missing file.
            Assert.Throws<GException>(() => NewReader().AddSubscription(new Uri(Path.Combine(Stand.NewFolder(), "none.xml")).AbsoluteUri));
        }

        [Fact]
        public void ReadsEveryItemOnceNewestFirstPageByPage()
        {
            GReader reader = NewReader();
            GMessagePack pack = reader.GetMessages(Feeds.Write(25), 10);
            var messages = new List<GMessage>(pack.Messages);
            // The 100-message cap stops the loop even if HasMoreMessages keeps returning true.
            while (pack.HasMoreMessages() && messages.Count < 100)
            {
                // Each next page is requested by passing the previous pack, with 10 items per
                // page.
                pack = reader.GetMessages(pack, 10);
                messages.AddRange(pack.Messages);
            }

            Assert.Equal(Enumerable.Range(0, 25).Select(i => "Item " + i), messages.Select(m => m.Title));
            Assert.Equal(Enumerable.Range(0, 25).Select(i => Feeds.Newest.AddHours(-i)), messages.Select(m => m.Published));
            // Every one of the 25 items must have a distinct id.
            Assert.Equal(25, messages.Select(m => m.Id).Distinct().Count());
            // Asking again after the last pack returns no messages.
            Assert.Empty(reader.GetMessages(pack, 10).Messages);
        }
    }
}
