/*
 * Converts between plain strings and Text documents with the default font and colors; the raw
 * string round-trips unchanged, with no tag parsing.
 */
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    internal class TextParserText : TextParserBase
    {
        public TextParserText() : base(TEContentType.Text) { }
        public override DocumentIF RawToDoc(string data)
        {
            var res = new Document(TEContentType.Text, DefaultFont, DefaultBackColor, DefaultForeColor);
            ExDocumentIFTxt.Insert(res, 0, 0, data);
            return res;
        }

        public override string DocToRaw(DocumentIF doc)
        {
            return ExDocumentIFTxt.GetText(doc);
        }
    }
}
