/*
 * Maps a content type to its text parser and uses that parser to turn raw strings into documents
 * and back; every call creates a new parser.
 */
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    public static class ExTEContentType
    {
        public static TextParserIF GetParser(this TEContentType ct)
        {
            switch (ct)
            {
                case TEContentType.WinCCFlex: return new TextParserWCF();
                case TEContentType.TIAV11: return new TextParserTIA();
                case TEContentType.FacTalk: return new TextParserFacTalk();
                case TEContentType.Text: return new TextParserText();
                // Any type without its own case is parsed as plain text.
                default: return new TextParserText();
            }
        }

        public static DocumentIF CreateDocument(this TEContentType ct, string s)
        {
            return ct.GetParser().RawToDoc(s);
        }

        public static string ImportTxt(this TEContentType ct, string ori, string newText)
        {
            var tp = ct.GetParser();
            var doc = tp.RawToDoc(ori);
            // The new text is inserted at 0, 0 of the cleared document, and whatever ClearText
            // leaves of the original is written back with the same parser.
            doc.ClearText();
            ExDocumentIFTxt.Insert(doc, 0, 0, newText);
            return tp.DocToRaw(doc);
        }
    }
}
