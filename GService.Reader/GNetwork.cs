/*
 * Abstract network layer that fetches a URL or submits a form and returns a parsed document, raw
 * text or dynamic JSON.
 */
using HWorld;

namespace GService
{
    public abstract class GNetwork
    {
        public abstract HDocument GetDocument(string url);

        public abstract HDocument GetDocument(HForm form);

        public abstract string GetText(string url);

        public abstract dynamic GetJson(string url);

        public abstract dynamic GetJson(HForm form);
    }
}
