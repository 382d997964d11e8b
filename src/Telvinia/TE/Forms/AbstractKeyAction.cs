/*
 * Implements editing keys for the text box. Each action reads the caret and selection of the box's
 * text area, edits the document and returns whether it handled the key. The base class holds the
 * keys an action is bound to and leaves Run to subclasses. Enter splits the line at the caret, or
 * where a removed selection began. The two delete actions remove a selection, one column, or a
 * line break by joining lines. They decline when the box is read-only, or when images are kept and
 * the deletion would touch one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Telvinia.Drawing.GDI;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Forms
{
    #region Abstract KeyAction Class
    internal abstract class AbstractKeyAction : IKeyAction
    {
        /// <summary>
        /// The setter stores the array reference as given, with no check, so null or empty arrays
        /// are kept unchanged.
        /// </summary>
        private Keys[] _keys;

        public Keys[] Keys { 
            get 
            {
                return this._keys; 
            } 
            set 
            {
                this._keys = value;
            } 
        }

        /// <summary>
        /// Returns true when the key was handled. The subclasses here return false when they
        /// decline: read-only box, nothing to delete, or a kept image in the way.
        /// </summary>
        public abstract Boolean Run(TETextBox textbox);
    }
    #endregion

    #region Common KeyActions

    internal class EnterNewLine : AbstractKeyAction
    {
        public override Boolean Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            Int32 line = 0;
            Int32 column = area.Caret.Column;

            // In a read-only or single-line box nothing is inserted, and false reports the key as
            // unhandled.
            if (textbox.ReadOnly == true || textbox.Multiline == false)
            {
                return false;
            }

            // The selection start is read before RemoveSelection, because that is where the line
            // break goes once the selected text is gone.
            if (area.Doc.HasSelected == true)
            {
                line = area.Doc.SelectionStart.Line;
                column = area.Doc.SelectionStart.Column;
                area.RemoveSelection(false);
            } 
            else 
            {
                line = area.Caret.Line;
            }
            area.Doc.InsertNL(line, column);
            area.Caret.Position = new Point(0, line + 1);
            // Refreshes _TmpCaretPosition from the caret's new screen position, as the other caret
            // moves in this code do.
            area._TmpCaretPosition = area.Caret.ScreenPosition;
            return true;
        }
    }

    internal class DeleteCharBack : AbstractKeyAction
    {
        public override Boolean Run(TETextBox textbox)
        {
            if (textbox.ReadOnly == true)
            {
                return false;
            }
            TextArea area = textbox.TextArea;
            Int32 column = area.Caret.Column;
            Int32 line = area.Caret.Line;

            if (area.Doc.HasSelected == true)
            {
                // While images are kept, a selection that contains an image is not deleted at all,
                // not even its text.
                if (area.KeepImages == true && area.Doc.SelectionHasImage == true)
                {
                    return false;
                }
                DocPosAbs selpos = area.Doc.SelectionStart;
                area.RemoveSelection(false);
                // The caret moves to the former selection start, where the removed text began.
                area.Caret.Position = new Point(selpos.Column, selpos.Line);
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }
            // At the very start of the document there is nothing before the caret to delete.
            if (line == 0 && column == 0)
            {
                return false;
            } 
            if (column == 0)
            {
                // At column 0 the step left puts the caret at the end of the previous line, so
                // caret line and caret line + 1 are the two lines to join.
                new CaretStepLeft().Run(textbox);
                area.Doc.ConcatLines(area.Caret.Line, area.Caret.Line + 1);
            } else 
            {
                // Stepping left first makes the new caret the start of the removal range and the
                // saved position its end. With the caret at (2, 7) this removes (2, 6)-(2, 7). If
                // that column holds a kept image, false is returned after the caret has already
                // moved left.
                new CaretStepLeft().Run(textbox);
                if (ExDocumentIFImg.HasImageAt(area.Doc, area.Caret.Line, area.Caret.Column, 1) == true && area.KeepImages == true)
                {
                    return false;
                }
                area.Doc.Remove(DocPosFac.Create(area.Caret.Line, area.Caret.Column), DocPosFac.Create(line, column));
            }
            return true;
        }
    }

    internal class DeleteChar : AbstractKeyAction
    {
        public override Boolean Run(TETextBox textbox)
        {
            if (textbox.ReadOnly == true)
            {
                return false;
            }

            TextArea area = textbox.TextArea;
            Int32 column = area.Caret.Column;
            Int32 line = area.Caret.Line;

            if (area.Doc.HasSelected == true)
            {
                if (area.KeepImages == true && area.Doc.SelectionHasImage == true)
                {
                    return false;
                }
                DocPosAbs selpos = area.Doc.SelectionStart;
                area.RemoveSelection(false);
                area.Caret.Position = new Point(selpos.Column, selpos.Line);
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }
            // At the end of the last line there is nothing after the caret to delete.
            if (line == area.Doc.LineCount - 1 && column == ExDocumentIFLine.GetLineLength(area.Doc, line))
            {
                return false;
            }
            // At the end of any other line, the next line is joined onto this one and the caret
            // does not move.
            if (column == ExDocumentIFLine.GetLineLength(area.Doc, line))
            {
                area.Doc.ConcatLines(line, line + 1);
                return true;
            }
            if (ExDocumentIFImg.HasImageAt(area.Doc, line, column, 1) == true && area.KeepImages == true)
            {
                return false;
            }
            // Removes the single column after the caret; at (4, 2) the range is (4, 2)-(4, 3).
            area.Doc.Remove(DocPosFac.Create(line, column), DocPosFac.Create(line, column + 1));
            return true;
        }
    }


    #endregion
}
