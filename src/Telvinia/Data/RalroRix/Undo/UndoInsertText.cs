/*
 * Records one text insertion for the undo stack. Undo removes the range from start to end and
 * returns start as the new position, and Redo inserts the same text again at start and returns
 * end.
 */
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix.Undo
{
    class UndoInsertText : UndoAction
    {
        private DocPosAbs start { get; }
        private DocPosAbs end { get; }
        private string text { get; }
        public UndoInsertText(DocPosAbs start, DocPosAbs end, string text, bool queued) : base(queued)
        {
            this.start = DocPosFac.Create(start);
            this.end = DocPosFac.Create(end);
            this.text = text;
        }

        public override DocPosAbs Undo(DocumentIF document)
        {
            // Recording is turned off around the edit so that UndoStack.Push ignores it and the
            // redo stack is not emptied by the undo itself.
            document.UndoStack.AcceptChanges = false;
            document.Remove(start, end);
            document.UndoStack.AcceptChanges = true;
            return start;
        }
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            ExDocumentIFTxt.Insert(document, start, text);
            document.UndoStack.AcceptChanges = true;
            return end;
        }
    }
}
