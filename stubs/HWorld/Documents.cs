// Stands in for the HWorld library (HTML documents, selector queries, forms, HTTP sessions).
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using HWorld.Model;

namespace HWorld
{
    public class HText : HNode
    {
        private readonly IText text;

        internal HText(IText text)
        {
            this.text = text;
        }

        public string Value
        {
            get { return text.Data; }
        }
    }

    public class HDocument
    {
        // AngleSharp's code-page provider throws for code page 0 on Mono.
        static HDocument()
        {
            Encoding.RegisterProvider(new Ansi());
        }

        private readonly IDocument document;
        private readonly Uri address;

        private HDocument(IDocument document, Uri address)
        {
            this.document = document;
            this.address = address;
        }

        public Uri Address
        {
            get { return address; }
        }

        internal IDocument Document
        {
            get { return document; }
        }

        public static HDocument Parse(string html, Uri address)
        {
            return new HDocument(new HtmlParser().ParseDocument(html), address);
        }

        private class Ansi : EncodingProvider
        {
            public override Encoding GetEncoding(int codepage)
            {
                return codepage == 0 ? Encoding.Default : null;
            }

            public override Encoding GetEncoding(string name)
            {
                return null;
            }
        }
    }

    public class HQuery
    {
        private readonly HDocument document;

        private HQuery(HDocument document)
        {
            this.document = document;
        }

        public static HQuery On(HDocument document)
        {
            return new HQuery(document);
        }

        public IEnumerable<HElement> Execute(string selector)
        {
            return document.Document.QuerySelectorAll(selector).Select(x => new HElement(x));
        }
    }

    public class HJson : DynamicObject
    {
        private readonly IDictionary<string, object> fields;

        private HJson(IDictionary<string, object> fields)
        {
            this.fields = fields;
        }

        public bool ContainsField(string name)
        {
            return fields.ContainsKey(name);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return fields.TryGetValue(binder.Name, out result);
        }

        internal static object Wrap(object value)
        {
            return value is object[] list ? list.Select(Wrap).ToArray() : value is IDictionary<string, object> map ? new HJson(map.ToDictionary(x => x.Key, x => Wrap(x.Value))) : value;
        }
    }

    public enum HFormMethod
    {
        Get,
        Post
    }

    public class HForm
    {
        private readonly HFormMethod method;
        private readonly IDictionary<string, string> fields = new Dictionary<string, string>();

        internal HForm(string action, HFormMethod method)
        {
            Action = action;
            this.method = method;
        }

        public string Action { get; set; }

        public HFormMethod Method
        {
            get { return method; }
        }

        public IDictionary<string, string> Fields
        {
            get { return fields; }
        }

        public string this[string name]
        {
            get { return Fields[name]; }
            set { Fields[name] = value; }
        }
    }

    public static class HFormFactory
    {
        public static IEnumerable<HForm> FindOn(HDocument document, string selector)
        {
            foreach (var element in document.Document.QuerySelectorAll(selector).OfType<IHtmlFormElement>())
            {
                var form = new HForm(new Uri(document.Address, element.GetAttribute("action") ?? "").AbsoluteUri, element.Method == "post" ? HFormMethod.Post : HFormMethod.Get);
                foreach (var field in element.QuerySelectorAll("input[name],select[name],textarea[name]"))
                {
                    form[field.GetAttribute("name")] = (field as IHtmlSelectElement)?.Value ?? field.GetAttribute("value") ?? field.TextContent;
                }
                yield return form;
            }
        }
    }

    public class HFormBuilder
    {
        private readonly HForm form;

        public HFormBuilder(string name, string action, HFormMethod method)
        {
            form = new HForm(action, method);
        }

        public void AddHidden(string name, string value)
        {
            form[name] = value;
        }

        public HForm Build()
        {
            return form;
        }
    }
}
