/*
 * XML writer that replays the whitespace XmlStacker recorded. Comments and text return their ws,
 * while tags return ws for the opening part and WSClosing for the closing part.
 */
namespace Telvinia.Data.Base
{
    internal class XmlWriterWSRestore : XmlWriterAbs
    {
        public XmlWriterWSRestore(CharSinkIF cs, string sub, XMLConf c) : base(cs, sub, c)
        {
        }
        protected override TagWSXml getwsComTxt(XComTxt com)
        {
            return com.ws;
        }

        protected override TagWSXml getws1(XTag tag)
        {
            return tag.ws;
        }
        protected override TagWSXml getws2(XTag tag)
        {
            // Stays null unless XmlStacker assigned closing whitespace to this tag.
            return tag.WSClosing;
        }
    }


}
