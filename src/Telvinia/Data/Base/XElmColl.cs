/*
 * Collection of XML nodes with helpers that add child tags and test by name whether a direct tag
 * child exists.
 */
using Telvinia.Component;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class XElmColl : XCollbase<XElm>
    {
        public bool ContainsTag(string s)
        {
            // Only tag entries are cast to XTag, so comments and text are skipped; the name match
            // is exact and case-sensitive.
            return this.Any(p => p.isTag && (p as XTag).Name.Equals(s));
        }
        public XElm AddTag(string tag, string content)
        {
            return this.Add(new XTag(tag, content));
        }

        public XElm AddTag(string tag, int content)
        {
            // The number is stored as its ToString text, e.g. 42 becomes "42".
            return AddTag(tag, content.ToString());
        }

        public XTag AddTag(string tag)
        {
            return this.Add(new XTag(tag));
        }
    }
}
