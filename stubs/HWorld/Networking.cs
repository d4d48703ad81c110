// Stands in for the HWorld library (HTML documents, selector queries, forms, HTTP sessions).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace HWorld.Networking
{
    public class HNetworkChannel
    {
        private readonly IWebProxy proxy;

        public HNetworkChannel(IWebProxy proxy)
        {
            this.proxy = proxy;
        }

        internal IWebProxy Proxy
        {
            get { return proxy; }
        }
    }

    public class HNetworkSession
    {
        private readonly CookieContainer cookies;
        private readonly HNetworkChannel channel;
        private readonly string userAgent;

        public HNetworkSession(CookieContainer cookies, HNetworkChannel channel, string userAgent = null)
        {
            this.cookies = cookies ?? new CookieContainer();
            this.channel = channel;
            this.userAgent = userAgent;
        }

        public HNetworkData Get(string url, bool autoRedirect = true, string referrer = null)
        {
            var request = Create(url);
            request.AllowAutoRedirect = autoRedirect;
            request.Referer = referrer;
            return new HNetworkData(request);
        }

        public HNetworkData Submit(HForm form)
        {
            var query = string.Join("&", form.Fields.Select(x => WebUtility.UrlEncode(x.Key) + "=" + WebUtility.UrlEncode(x.Value)));
            if (form.Method == HFormMethod.Get)
            {
                return Get(form.Action.Split('?')[0] + "?" + query);
            }
            var request = Create(form.Action);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (var writer = new StreamWriter(request.GetRequestStream()))
            {
                writer.Write(query);
            }
            return new HNetworkData(request);
        }

        private HttpWebRequest Create(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            request.UserAgent = userAgent;
            request.Proxy = channel?.Proxy ?? request.Proxy;
            return request;
        }
    }

    public class HNetworkData : IDisposable
    {
        private readonly byte[] body;
        private readonly Encoding encoding;
        private readonly Uri address;

        internal HNetworkData(WebRequest request)
        {
            using (var response = request.GetResponse())
            {
                var memory = new MemoryStream();
                response.GetResponseStream().CopyTo(memory);
                body = memory.ToArray();
                address = response.ResponseUri;
                encoding = Encoding.GetEncoding(Regex.Match(response.ContentType + ";charset=utf-8", "charset=\"?([\\w-]+)").Groups[1].Value);
            }
        }

        public Uri Address
        {
            get { return address; }
        }

        public string GetText()
        {
            return encoding.GetString(body);
        }

        public byte[] GetBytes(int max)
        {
            return body.Take(max).ToArray();
        }

        public HDocument GetDocument()
        {
            return HDocument.Parse(GetText(), Address);
        }

        public dynamic GetJson()
        {
            return HJson.Wrap(new JavaScriptSerializer().DeserializeObject(GetText()));
        }

        public void Dispose()
        {
        }
    }
}
