using Telvinia.Str;
using System.Xml;

namespace Telvinia.Data.Base {
    /// <summary>
    /// Checks if string is XML conform.
    /// </summary>
    public class StrCheckWinCCFlexXMLConformance : StrCheck {
        //input is a string containing a xml file content or an empty document
        public bool Check(string s/*input*/) {
            if (!StringOpsXML.StartsWithTextTag(s)) return true;
            XmlTextReader xtr = new XmlTextReader(s/*input*/, XmlNodeType.Element, null/*ctext*/);
            try {
                while (xtr.Read()) ;
            } catch (XmlException) { return false; }
            return (true);
        }
    }
}
