/*
 * Extensions that return the current selection as a Document and that append text or an image at
 * the end of the last line.
 */
using Telvinia.Data;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    public static class ExDoc
    {
        public static DocumentIF exGetSelectionAsDoc(this DocumentIF d)
        {
            var start = d.SelectionStart;
            var end = d.SelectionEnd;
            // The as-cast yields null when GetSelection returns something other than a Document.
            return d.GetSelection( start, end) as Document; 
        }

        public static DocPosAbs InsertAtEnd(this DocumentIF doc, string txt)
        {
            int lastLine = doc.LineCount; // means count
            // The column is the last line's length with each image counted as one column, so the
            // text lands after any trailing images.
            int lastlineLength = doc.GetLineLength( lastLine-1);
            return doc.Insert( lastLine - 1, lastlineLength, txt);
        }

        public static void InsertAtEnd(this DocumentIF doc, FieldImageIF img)
        {
            int lastLine = doc.LineCount; // means count
            int lastlineLength = doc.GetLineLength(lastLine - 1);
            doc.Insert(lastLine - 1, lastlineLength, img);
        }
    }
}
