using System;
using System.Linq;
using GService.Reader;
using RSyndication;
using RSyndication.Google;
using Xunit;

namespace BackEnd.Tests
{
    public class ChannelTests
    {
        /// <summary>
        /// Built once and shared by the Read-based tests: 300 items, so the largest window asked
        /// for (offset 250, count 5) still lies inside the feed.
        /// </summary>
        private static readonly string Feed = Feeds.Write(300);

        private static RMessage[] Read(string url, int offset, int count, RGoogleCredentials credentials = null)
        {
            return new RGoogleChannel(new ChannelExample.Network(Stand.Address), credentials).GetMessages(url, offset, count);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ReadsNewestMessages(bool signIn)
        {
            // Credentials are passed only in the signed-in case; a null credentials argument takes
            // the unsigned path.
            RMessage[] messages = Read(Feed, 0, 20, signIn ? new RGoogleCredentials(Stand.Email, Stand.Password) : null);

            Assert.Equal(Enumerable.Range(0, 20).Select(i => "Item " + i), messages.Select(m => m.Title));
            Assert.Equal(Feeds.Newest, messages[0].Published);
        }

        [Theory]
        [InlineData(50, 5)]
        [InlineData(150, 5)]
        [InlineData(200, 3)]
        [InlineData(250, 5)]
        public void SkipsToOffset(int offset, int count)
        {
            // Item i is the i-th newest, so a window starting at offset n must begin with "Item
            // n", e.g. offset 200 with count 3 gives Items 200 to 202.
            Assert.Equal(Enumerable.Range(offset, count).Select(i => "Item " + i), Read(Feed, offset, count).Select(m => m.Title));
        }

        [Fact]
        public void MessageIdIsItemIdWrittenTwice()
        {
            string url = Feeds.Write(1);
            string id = new GReader(new ReaderExample.Network(Stand.Address)).GetMessages(url, 1).Messages[0].Id;
            // The last 16 characters of the reader's id are repeated to make the 32 hex digits a
            // Guid needs, and the channel's id must equal that Guid.
            string hex = id.Substring(id.Length - 16);

            Assert.Equal(new Guid(hex + hex), Read(url, 0, 1)[0].Id);
        }
    }
}
