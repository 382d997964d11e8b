/*
 * XML writer that drops the whitespace stored on parsed nodes: the hooks for comments, text and
 * both ends of tags all return TagWSXml.EMPTY.
 */
namespace Telvinia.Data.Base
{
    public class XmlWriterWSCompact : XmlWriterAbs
    {
        public XmlWriterWSCompact(CharSinkIF cs, string sub, XMLConf conf) : base(cs, sub, conf)
        {
        }
        protected override TagWSXml getwsComTxt(XComTxt com)
        {
            return TagWSXml.EMPTY;
        }

        protected override TagWSXml getws1(XTag tag)
        {
            return TagWSXml.EMPTY;
        }
        protected override TagWSXml getws2(XTag tag)
        {
            return TagWSXml.EMPTY;
        }
    }
}
