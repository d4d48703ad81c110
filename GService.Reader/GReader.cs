/*
 * Wraps a remote feed-reader web API in a client that signs in, lists and adds subscriptions, and
 * pages through feed items. Every request goes through the injected GNetwork. Login works on the
 * HTML sign-in form, while the other calls fetch JSON or text from API URLs that carry a
 * millisecond timestamp from GetCurrentTimeTick as ck. The public GetMessages overloads build the
 * stream URL and pass the JSON to a private overload that maps it into a GMessagePack, whose
 * continuation drives the next page request.
 */
using HWorld;
using HWorld.Model;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GService.Reader
{
    public class GReader
    {
        private readonly GNetwork network;

        /// <summary>
        /// Set only by Login and never reset to false.
        /// </summary>
        private bool isLogged = false;

        public GReader(GNetwork network)
        {
            this.network = network;
        }
        
        public bool IsLogged
        {
            get
            {
                return isLogged;
            }
        }

        public void Login(GCredentials credentials)
        {
            const string url = "https://www.google.com/accounts/ServiceLogin?service=reader&hl=en";

            HDocument document = network.GetDocument(url);

            // FirstOrDefault yields null when the selector matches nothing on the page.
            HForm form = HFormFactory.FindOn(document, "#gaia_loginform")
                                     .FirstOrDefault();

            // A page without the login form means the session is already signed in.
            if (form == null)
            {
                isLogged = true;
                return;
            }

            form["Email"] = credentials.Email;
            form["Passwd"] = credentials.Password;

            // Posts the filled form; the returned page shows whether sign-in succeeded.
            HDocument afterLogin = network.GetDocument(form);

            // ui check logined

            form = HFormFactory.FindOn(afterLogin, "#gaia_loginform")
                               .FirstOrDefault();

            // The form still being present after posting is read as rejected credentials; isLogged
            // keeps its previous value.
            if (form != null)
            {
                throw new GException("The username or password you entered is incorrect.");
            }
            else
            {
                isLogged = true;
            }
        }

        public GSubscription[] GetSubscriptions()
        {
            long ticks = GetCurrentTimeTick();
            string url = string.Format("https://www.google.com/reader/api/0/subscription/list?output=json&ck={0}&client=scroll&hl=en", ticks);

            var subscriptions = new System.Collections.Generic.List<GSubscription>();

            dynamic json = network.GetJson(url);
            foreach (var subscribe in json.subscriptions)
            {
                subscriptions.Add(new GSubscription(subscribe.title, subscribe.id.Substring(5)));
            }

            return subscriptions.ToArray();
        }

        public void AddSubscription(string url)
        {
            // A fresh token is requested for each add and posted as the T field.
            string token = GetCurrentToken();
            long ticks = GetCurrentTimeTick();

            const string baseUrl = "https://www.google.com/reader/api/0/subscription/quickadd?ck={0}&client=scroll&hl=en";
            string addUrl = string.Format(baseUrl, ticks);

            var form = new HFormBuilder("google", addUrl, HFormMethod.Post);
            form.AddHidden("quickadd", url);
            form.AddHidden("T", token);

            var json = network.GetJson(form.Build());

            // A response without streamId counts as failure.
            if (!json.ContainsField("streamId"))
            {
                throw new GException("Subscription cannot be added.");
            }
        }

        public GMessagePack GetMessages(string subscription, int count = 20)
        {
            // Escaping lets the feed URL, slashes included, sit inside the stream path.
            string link = Uri.EscapeDataString(subscription);
            long ticks = GetCurrentTimeTick();

            string baseUrl = "https://www.google.com/reader/api/0/stream/contents/feed/{0}?r=n&n={1}&ck={2}&client=scroll&hl=en";
            string getUrl = string.Format(baseUrl, link, count, ticks);

            var json = network.GetJson(getUrl);
            return GetMessages(subscription, json);
        }

        public GMessagePack GetMessages(GMessagePack previous, int count = 20)
        {
            // An empty continuation marks the last page, so an empty pack is returned without a
            // request, keeping the offset and subscription.
            if (string.IsNullOrEmpty(previous.Continuation))
            {
                return new GMessagePack(previous.Offset, string.Empty, new GMessage[] { }, previous.Subscription);
            }

            string link = Uri.EscapeDataString(previous.Subscription.Link);
            long ticks = GetCurrentTimeTick();

            string baseUrl = "https://www.google.com/reader/api/0/stream/contents/feed/{0}?r=n&n={1}&ck={2}&c={3}&client=scroll&hl=en";
            string getUrl = string.Format(baseUrl, link, count, ticks, previous.Continuation);

            var json = network.GetJson(getUrl);
            // The offset is passed through unchanged; nothing here advances it.
            return GetMessages(previous.Subscription.Link, json, offset: previous.Offset);
        }

        private GMessagePack GetMessages(string subscription, dynamic json, int offset = 0)
        {
            dynamic subscriptionTitle = json.title;

            // The last page has no continuation field, and the empty string makes the paging
            // overload stop.
            dynamic continuation = json.ContainsField("continuation") ? json.continuation : string.Empty;

            var messages = new System.Collections.Generic.List<GMessage>();
            foreach (dynamic entry in json.items)
            {
                dynamic messageId = entry.id;
                dynamic messageTitle = entry.title;
                // The summary is preferred over the full content; an item with neither fails at
                // runtime.
                dynamic messageContent = entry.ContainsField("summary") ? entry.summary.content : entry.content.content;
                // published is seconds since 1970-01-01, so 86400 gives 1970-01-02 00:00.
                dynamic messageDatetime = DateTime.Parse("1970-01-01") + TimeSpan.FromSeconds(entry.published);
                // Only the first alternate link is used, and an item with none fails.
                dynamic messageLink = entry.alternate[0].href;

                messages.Add(new GMessage(messageId, messageTitle, messageContent, messageLink, messageDatetime));
            }

            return new GMessagePack(offset, continuation, messages.ToArray(), new GSubscription(subscriptionTitle, subscription));
        }

        private string GetCurrentToken()
        {
            long ticks = GetCurrentTimeTick();

            string baseUrl = "https://www.google.com/reader/api/0/token?ck={0}&client=scroll&hl=en";
            string tokenUrl = string.Format(baseUrl, ticks);

            return network.GetText(tokenUrl);
        }

        private long GetCurrentTimeTick()
        {
            // Milliseconds from 1970-01-01 to the local clock, rounded; 1.5 seconds past that
            // moment gives 1500.
            return Convert.ToInt64(Math.Round(DateTime.Now.Subtract(DateTime.Parse("1970-01-01")).TotalMilliseconds));
        }
    }
}
