// Stands in for the HWorld library (HTML documents, selector queries, forms, HTTP sessions).
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Dom;

namespace HWorld.Model
{
    public class HNode
    {
        internal static HNode Wrap(INode node)
        {
            return node is IElement e ? new HElement(e) : node is IText t ? new HText(t) : (HNode)null;
        }
    }

    public class HElement : HNode
    {
        private readonly IElement element;

        internal HElement(IElement element)
        {
            this.element = element;
        }

        public IDictionary<string, string> Attributes
        {
            get { return element.Attributes.ToDictionary(x => x.Name, x => x.Value); }
        }

        public HElement Owner
        {
            get { return (HElement)Wrap(element.ParentElement); }
        }

        public IEnumerable<T> Descendants<T>() where T : HNode
        {
            return element.Descendants().Select(Wrap).OfType<T>();
        }
    }
}
