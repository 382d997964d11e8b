/*
 * Shift-style selecting versions of the navigation moves, each built on the matching move class,
 * plus a select-all action. Each subclass first refuses the move at its edge and returns false,
 * because otherwise it returns true regardless of what base.Run reports. It then records the caret
 * and sets SelectionLocked to whether text is already selected. It runs the base move, whose first
 * step is ResetSelection, and then extends the selection from the old to the new position. Finally
 * it clears the lock. SelectWholeDoc builds its range directly from (0, 0) to the document end.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;


namespace Telvinia.TE.Forms
{
    // Sets caret to one character to the left
    class CaretMarkLeft : CaretStepLeft
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            // This check stands in for base.Run's result, which is ignored below.
            if (area.Caret.Line == 0 && area.Caret.Column == 0)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            // The lock is true only when a selection already exists. It covers the base move's
            // ResetSelection call and is cleared after ExtendSelection.
            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);

            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            // The selection spans from the pre-move position to the post-move position, e.g. (2,
            // 5) to (2, 4) for one step left.
            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    class CaretMarkWordLeft : CaretWordLeft
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            if (area.Caret.Line == 0 && area.Caret.Column == 0)
            {
                return false;
            }

            // The position is captured before the base move changes the caret.
            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);

            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            // A word move over an image extends the selection by just that one image column.
            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    // Sets caret to one character to the right
    class CaretMarkRight : CaretStepRight
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            // Using >= makes any caret column at or past the line length on the last line count as
            // the end.
            if (area.Caret.Line == area.Doc.LineCount - 1 && area.Caret.Column >= ExDocumentIFLine.GetLineLength(area.Doc, area.Caret.Line))
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);

            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    class CaretMarkWordRight : CaretWordRight
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;


            // This uses the same end test as the single-character right move.
            if (area.Caret.Line == area.Doc.LineCount - 1 && area.Caret.Column >= ExDocumentIFLine.GetLineLength(area.Doc, area.Caret.Line))
            {
                return false;
            }


            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);
            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    // Sets caret up one line
    class CaretMarkUp : CaretStepUp
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            if (area.Caret.Line == 0)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);
            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    // Sets caret down one line
    class CaretMarkDown : CaretStepDown
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            // The last line, or any line beyond it, is refused before the base move runs.
            if (area.Caret.Line >= area.Doc.LineCount - 1)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);
            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }


    // Sets caret to the first column of the current line
    class CaretMarkLineStart : CaretLineStart
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            // At column 0 the move is refused only when GetImages with 0 and 1 returns entries for
            // this line. Otherwise it continues and extends an empty range.
            var images = ExDocumentIFImg.GetImages(area.Doc, area.Caret.Line, 0, 1);
            if (images.Count != 0 && area.Caret.Column == 0 )
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);
            // newPos is built from column 0 directly, not read back from the caret.
            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, 0);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    // Sets caret to the last column of the current line
    class CaretMarkLineEnd : CaretLineEnd
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            int lineLength = ExDocumentIFLine.GetLineLength(area.Doc, area.Caret.Line);

            // An empty line is refused here as well, since it makes column 0 equal to the length.
            if (area.Caret.Column == lineLength)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;
            base.Run(textbox);

            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }


    // Sets caret to the first line first column of the whole document
    class CaretMarkDocStart : CaretDocStart
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            // A caret already at the document start is refused.
            if (area.Caret.Line == 0 && area.Caret.Column == 0)
            {
                return false;
            }
            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;
            base.Run(textbox);

            // The target is fixed at (0, 0), matching what the base move sets.
            DocPosAbs newPos = DocPosFac.Create(0, 0);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    // Sets caret to the last line last column of the whole document
    class CaretMarkDocEnd : CaretDocEnd
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            int line = area.Doc.LineCount - 1;
            int lineLength = ExDocumentIFLine.GetLineLength(area.Doc, line);

            if (area.Caret.Line == line && area.Caret.Column >= lineLength)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;
            base.Run(textbox);
            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }


    class CaretMarkPageUp : CaretPageUp
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            if (area.Caret.Line == 0)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);
            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    class CaretMarkPageDown : CaretPageDown
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            // Only the last line is refused.
            if (area.Caret.Line == area.Doc.LineCount - 1)
            {
                return false;
            }

            DocPosAbs oldPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.SelectionLocked = area.Doc.HasSelected;

            base.Run(textbox);

            DocPosAbs newPos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);

            area.ExtendSelection(oldPos, newPos);
            area.SelectionLocked = false;

            return true;
        }
    }

    class SelectWholeDoc : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            // Select whole document
            int line = 0;
            if ( area.Multiline )
            {
                line = area.Doc.LineCount - 1;
            }

            int column = ExDocumentIFLine.GetLineLength(area.Doc, line);
            // The caret moves to the end first, then the selection is reset, and then the range
            // from (0, 0) to that end is added.
            area.Caret.Position = new System.Drawing.Point(column, line);
            area.ResetSelection();
            area.ExtendSelection(DocPosFac.Create(0, 0), DocPosFac.Create(line, column));
            // The anchor takes both coordinates of the new caret point, so later vertical moves
            // start from the document end.
            area._TmpCaretPosition = new System.Drawing.Point(area.Caret.ScreenPosition.X, area.Caret.ScreenPosition.Y);

            return true;
        }
    }

}
