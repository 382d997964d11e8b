using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    public static class ExDocumentIFLine
    {
        public static int GetLineStart(this DocumentIF doc, int line)
        {
            return doc.GetTextOffsetWONLCR(DocPosFac.Create(line, 0));
        }

        /// <summary>
        /// length of line including one image char
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static int GetLineLength(this DocumentIF doc, int line)
        {
            return doc.Lines.GetLengthWONLCR(line) + doc.GetImages(line).Count;
        }
    }
}
