using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    internal class TextParserText : TextParserBase
    {
        public TextParserText() : base(TEContentType.TextOnly) { }
        public override DocumentIF RawToDoc(string data)
        {
            var res = new Document(TEContentType.TextOnly, DefaultFont, DefaultBackColor, DefaultForeColor);
            ExDocumentIFTxt.Insert(res, 0, 0, data);
            return res;
        }

        public override string DocToRaw(DocumentIF doc)
        {
            return ExDocumentIFTxt.GetText(doc);
        }
    }
}
