/*
 * Fetches a feed's messages through GReader over the caller's RNetwork, using the nested Network
 * adapter. Each GetMessages call builds a fresh reader and logs in if credentials were given. It
 * then pages past offset messages and maps the next page to RMessage, turning each item id into a
 * Guid.
 */
using System;
using System.Text.RegularExpressions;
using GService;
using GService.Reader;
using HWorld;
using HWorld.Model;
using RSyndication;
using System.Linq;

namespace RSyndication.Google
{
  public class RGoogleChannel : RChannel
  {
    private readonly GNetwork network;
    /// <summary>
    /// Null when no credentials were passed, so GetMessages reads without logging in.
    /// </summary>
    private readonly GCredentials credentials;

    public RGoogleChannel(RNetwork network, RGoogleCredentials credentials = null)
    {
      this.network = new Network(network);
      if (credentials != null)
        this.credentials = new GCredentials(credentials.Email, credentials.Password);
    }

    public override RMessage[] GetMessages(string url, int offset = 0, int count = 20)
    {
      var reader = new GReader(network);
      GMessagePack mpack = null;

      const int max = 100;

      if (credentials != null)
        reader.Login(credentials);

      if (offset == 0)
      {
        mpack = reader.GetMessages(url, count);
      }
      else
      {
        // The first request skips up to 100 messages. Each continuation skips 100 more, and the
        // last skips the remainder: offset 250 gives 100, 100, then 249 % 100 + 1 = 50.
        mpack = reader.GetMessages(url, Math.Min(max, offset));

        for (var i = 1; i <= (offset - 1) / max; i++)
          mpack = reader.GetMessages(mpack, i == (offset - 1) / max ? (offset - 1) % max + 1 : max);

        // Continues after the skipped pages, so results begin right after the first offset items.
        mpack = reader.GetMessages(mpack, count);
      }

      var messages = mpack.Messages.Select(message => new RMessage(GetGoogleId(message.Id), message.Published, message.Title, message.Link, message.Content));
      return messages.ToArray();
    }

    private Guid GetGoogleId(string id)
    {
      // The 16 characters after "item/" are doubled to the 32-digit form Guid.Parse accepts. If
      // nothing matches, the value is empty and parsing throws.
      var shortid = Regex.Match(id, @"item/(?<id>[0-9a-z]{16})").Groups["id"].Value;
      var longid = shortid + shortid;

      return Guid.Parse(longid);
    }

    /// <summary>
    /// Forwards each GNetwork call unchanged to the wrapped RNetwork.
    /// </summary>
    class Network : GNetwork
    {
      private readonly RNetwork inner;

      public Network(RNetwork inner)
      {
        this.inner = inner;
      }

      public override HDocument GetDocument(string url)
      {
        return inner.GetDocument(url);
      }

      public override HDocument GetDocument(HForm form)
      {
        return inner.GetDocument(form);
      }

      public override string GetText(string url)
      {
        return inner.GetText(url);
      }

      public override object GetJson(string url)
      {
        return inner.GetJson(url);
      }

      public override object GetJson(HForm form)
      {
        return inner.GetJson(form);
      }
    }
  }
}
