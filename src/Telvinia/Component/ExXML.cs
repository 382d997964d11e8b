/*
 * String extensions that build an XmlDocument, either by loading from the path the string names or
 * by parsing the string itself as XML markup.
 */
using System.Xml;

namespace Telvinia.Component
{
    public static class ExXML
    {
        public static XmlDocument FileToXMLDoc(this string s)
        {
            var x = new XmlDocument();
            x.Load(s);
            return x;
        }

        public static XmlDocument ContentXMLDoc(this string s)
        {
            var x = new XmlDocument();
            x.LoadXml(s);
            return x;
        }
    }
}
