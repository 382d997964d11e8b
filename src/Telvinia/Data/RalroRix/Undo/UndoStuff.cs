using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix.Undo
{
    /// <summary>
    /// Handles Insert of images (undo only here)
    /// </summary>
    internal class UndoInsertImage : UndoAction
    {
        private DocPosAbs start;
        private DocPosAbs end;
        private FieldImageIF image;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="start">start position of undo action</param>
        /// <param name="end">end position of undo action</param>
        /// <param name="image">the image itself</param>
        /// <param name="queued"></param>
        public UndoInsertImage(DocPosAbs start, DocPosAbs end, FieldImageIF image, bool queued) : base(queued) 
        {            
            this.start = DocPosFac.Create(start);
            this.end = DocPosFac.Create(end);
            this.image = image;
        }

        /// <summary>
        /// Removes the inserted image
        /// </summary>
        public override DocPosAbs Undo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.Remove( this.start, this.end);
            document.UndoStack.AcceptChanges = true;
            return this.start;
        }

        /// <summary>
        /// Re-inserts the image
        /// </summary>
        /// <returns></returns>
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;

            document.Insert(start, image);
            
            document.UndoStack.AcceptChanges = true;
            return this.end;
        }
    }

    /// <summary>
    /// Inserting newline undo/redo
    /// </summary>
    internal class UndoInsertNewLine : UndoAction
    {
        private int line;

        private int col;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="line">line to remove</param>
        /// <param name="col">column to remove</param>
        /// <param name="queued"></param>
        public UndoInsertNewLine(int line, int col, bool queued) : base(queued)
        {
            this.line = line;
            this.col = col;
        }

        /// <summary>
        /// Undoes the newline
        /// </summary>
        /// <returns></returns>
        public override DocPosAbs Undo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;

            document.ConcatLines(line, line + 1);

            document.UndoStack.AcceptChanges = true;
            return DocPosFac.Create( this.line, this.col);
        }

        /// <summary>
        /// Re-inserts the newline
        /// </summary>
        /// <returns></returns>
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;

            document.InsertNL(line, col);

            document.UndoStack.AcceptChanges = true;
            return DocPosFac.Create(this.line + 1, 0);
        }
   }

    /// <summary>
    /// concats two lines
    /// </summary>
    internal class UndoConcatLine : UndoAction
    {
        private int line;

        private int col;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="line">line to concat</param>
        /// <param name="col">column where the concat occured</param>
        /// <param name="queued"></param>
        public UndoConcatLine(int line, int col,bool queued) : base(queued)
        {
            this.line = line;
            this.col = col;
        }

        /// <summary>
        /// Undoes the concat
        /// </summary>
        public override DocPosAbs Undo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.InsertNL(line, col);
            document.UndoStack.AcceptChanges = true;
            return DocPosFac.Create( this.line, this.col);
        }

        /// <summary>
        /// Re-concats the lines
        /// </summary>
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.ConcatLines(line, line + 1);
            document.UndoStack.AcceptChanges = true;
            return DocPosFac.Create( this.line, this.col);
        }
    }

    /// <summary>
    /// Handles merging documents for undo/redo
    /// </summary>
    internal class UndoMerge : UndoAction
    {
        private DocPosAbs start;
        private DocPosAbs end;
        private DocumentIF doc;
        private List<GeneralSelection[]> splitsegs;

        /// <summary>
        /// Constructor
        /// </summary>
        public UndoMerge(DocPosAbs start, DocPosAbs end, DocumentIF doc, List<GeneralSelection[]> splitsegs, bool queued) : base(queued) 
        {
            this.doc = doc;
            this.start = DocPosFac.Create(start);
            this.end = DocPosFac.Create(end);
            this.splitsegs = splitsegs;
            
        }

        /// <summary>
        /// Undoes the merge action (merge)
        /// </summary>
        public override DocPosAbs Undo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.Remove(this.start, this.end);
            document.MergeSegments(this.splitsegs);
            document.UndoStack.AcceptChanges = true;
            return this.start;
        }

        /// <summary>
        /// Re-Inserts the merge action (merge)
        /// </summary>
        /// <returns></returns>
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.Merge(this.doc, this.start, false);
            document.UndoStack.AcceptChanges = true;
            return this.end;
        }
    }
       

    /// <summary>
    /// Handles removing content for undo/redo
    /// </summary>
    internal class UndoRemove : UndoAction
    {
        private DocPosAbs start;
        private DocPosAbs end;
        private DocumentIF doc;

        /// <summary>
        /// Constructor
        /// </summary>
        public UndoRemove(DocPosAbs start, DocPosAbs end, DocumentIF doc, bool queued) : base(queued) 
        {
            this.doc = doc;
            this.start = DocPosFac.Create(start);
            this.end = DocPosFac.Create(end);
        }

        /// <summary>
        /// Undoes the removal (merges the removed content back)
        /// </summary>
        public override DocPosAbs Undo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.Merge(this.doc, this.start, false);
            document.UndoStack.AcceptChanges = true;
            return this.end;
        }

        /// <summary>
        /// Removes the content again
        /// </summary>
        /// <returns></returns>
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.Remove(this.start, this.end);
            document.UndoStack.AcceptChanges = true;
            return this.start;
        }
    }

    /// <summary>
    /// Handles inserting formats for undo/redo
    /// </summary>
    internal class UndoInsertFormat : UndoAction
    {
        private GeneralSelection seg;
        private FormatInformation fmt;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lineseg">line portion involved</param>
        /// <param name="fmt">Format information required</param>
        public UndoInsertFormat(GeneralSelection lineseg, FormatInformation fmt, bool queued) : base(queued) 
        {
            this.seg = SelectionFactory.CreateFromOffsetAndLength(lineseg.Start, lineseg.Length, lineseg.ID);
            this.fmt = fmt.Clone();
        }

        /// <summary>
        /// Undoes the insertion of format
        /// </summary>
        public override DocPosAbs Undo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.RemoveFormat( this.seg);
            document.UndoStack.AcceptChanges = true;
            return null;
        }

        /// <summary>
        /// Re-Inserts the format part
        /// </summary>
        /// <returns></returns>
        public override DocPosAbs Redo(DocumentIF document)
        {
            document.UndoStack.AcceptChanges = false;
            document.Insert(seg, fmt); 
            document.UndoStack.AcceptChanges = true;
            return null;
        }
    }
}
