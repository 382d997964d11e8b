/*
 * Caret-movement key actions on the text box's TextArea. Each one clears the selection, then moves
 * Caret.Position by a character, word, line, page, line edge or document edge. Each then stores a
 * screen point in _TmpCaretPosition. Vertical and page moves start from that stored point and
 * replace only its Y, so a run of up or down presses keeps the same horizontal pixel even through
 * shorter lines. Word moves use the Uniscribe break helpers on LineCache, but treat each image
 * position in the line as a separate one-column step. Some moves return false at a document or
 * line edge where no move is made.
 */
using System;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Drawing.Text;

namespace Telvinia.TE.Forms
{
    // Sets caret to one character to the left
    class CaretStepLeft : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();

            // Inside the line PrevColumn supplies the new column.
            if (area.Caret.Column > 0)
            {
                area.Caret.Column = area.PrevColumn();
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }
            else if (area.Caret.Line - 1 >= 0)
            {
                area.Caret.Position = new System.Drawing.Point(ExDocumentIFLine.GetLineLength(area.Doc, area.Caret.Line - 1), area.Caret.Line - 1);
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }
            else
            {
                // At the very start of the document nothing moves, though the selection has
                // already been cleared.
                return false;
            }
        }
    }

    class CaretWordLeft : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            DocPosAbs pos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);
            // imageOffsetPixel counts images lying before the search column. It goes up by one per
            // image and is subtracted before the break lookup, then added back after it.
            int imageOffsetPixel = 0;
            bool moved = false;
            int originalColumn = 0;


            area.ResetSelection();

            // The selection is reset even when the move is then refused here.
            if (area.Caret.Line == 0 && area.Caret.Column == 0)
            {
                return false;
            }

            // Starting at column 0, the search begins at the end of the previous line. The
            // first-line case was rejected above, so Line cannot go below 0.
            if (pos.Column == 0)
            {
                pos.Line--;
                pos.Column = ExDocumentIFLine.GetLineLength(area.Doc, pos.Line);
            }
            var lineLength = ExDocumentIFLine.GetLineLength(area.Doc, pos.Line);
            var imgagePositions = ExDocumentIFImg.GetImagePositions(area.Doc, pos.Line);
            imgagePositions.Reverse();

            // An image directly left of pos moves it one column left and ends the move. Images
            // further left are only counted.
            foreach (var curImagePos in imgagePositions)
            {
                if (curImagePos.Column == pos.Column - 1)
                {
                    pos.Column--;
                    moved = true;
                }
                else if (curImagePos.Column < pos.Column)
                {
                    imageOffsetPixel++;
                }
            }

            // When an image sat just before the caret, stepping over it is the whole move, so an
            // image acts as one word.
            if (moved)
            {
                area.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
                area._TmpCaretPosition = area.Caret.ScreenPosition;

                return true;
            }
            // originalColumn is kept so the second pass can find the images that the break search
            // jumped over.
            originalColumn = pos.Column;

            if (pos.Column != 0)
            {

                // The break lookup is given the column minus the counted images, e.g. column 10
                // with 2 earlier images searches from 8.
                pos.Column = USPWrappers.UniscribeGetPrevBreak(area.LineCache[pos.Line], pos.Column - imageOffsetPixel);
            }
            else
            {
                // pos.Column can be 0 here only after wrapping to an empty previous line, since
                // skipping an image already returned above.
                area.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }

            pos.Column += imageOffsetPixel;

            // Example: images at 1 and 6, originalColumn 10, count 2. The search from 8 gives
            // break 3, and adding the count gives 5. The image at 6 lies in [5, 10), so the result
            // is 4. The image at 1 is below 4 and is not counted.
            foreach (var curImagePos in imgagePositions)
            {
                if (curImagePos.Column < originalColumn && curImagePos.Column >= pos.Column)
                {
                    pos.Column--;
                }
            }

            area.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
            area._TmpCaretPosition = area.Caret.ScreenPosition;

            return true;
        }
    }

    // Sets caret to one character to the right
    class CaretStepRight : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();

            // Inside the line NextColumn supplies the new column.
            if (area.Caret.Column < ExDocumentIFLine.GetLineLength(area.Doc, area.Caret.Line))
            {
                area.Caret.Column = area.NextColumn();
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }
            else if (area.Multiline && area.Caret.Line < (area.Doc.LineCount - 1))
            {
                // At a line end in a multiline area the caret wraps to column 0 of the next line.
                // A single-line area stops there and returns false.
                area.Caret.Position = new System.Drawing.Point(0, area.Caret.Line + 1);
                area._TmpCaretPosition = area.Caret.ScreenPosition;
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    class CaretWordRight : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            DocPosAbs pos = DocPosFac.Create(area.Caret.Line, area.Caret.Column);
            int lineLength = ExDocumentIFLine.GetLineLength(area.Doc, pos.Line);
            int imageOffsetPixel = 0;
            bool moved = false;
            int originalColumn = 0;

            area.ResetSelection();

            // At the end of the last line there is nothing further right, so false is returned
            // after the selection is cleared.
            if (pos.Line == area.Doc.LineCount - 1 && pos.Column == lineLength)
            {
                return false;
            }

            // From a line end the search goes on at column 0 of the next line. The last-line case
            // is handled above, so Line stays in range.
            if (pos.Column == lineLength)
            {
                pos.Line++;
                pos.Column = 0;
            }

            var imgagePositions = ExDocumentIFImg.GetImagePositions(area.Doc, pos.Line);

            // An image exactly at pos is stepped over as one word. Images before pos only add to
            // the count.
            foreach (var curImagePos in imgagePositions)
            {
                if (curImagePos.Column == pos.Column)
                {
                    pos.Column++;
                    moved = true;
                }
                else if (curImagePos.Column < pos.Column)
                {
                    imageOffsetPixel++;
                }
            }

            if (moved)
            {
                area.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
                area._TmpCaretPosition = area.Caret.ScreenPosition;

                return true;
            }

            originalColumn = pos.Column;


            // As in the left move, the break is looked up without the counted images, and the
            // count is then added back.
            pos.Column = USPWrappers.UniscribeGetNextBreak(area.LineCache[pos.Line], pos.Column - imageOffsetPixel);
            pos.Column += imageOffsetPixel;

            // Example: images at 2 and 7, caret at 5, count 1. Searching from 4 gives a break at
            // 8, which becomes 9. The image at 7 lies in (5, 9), so the result is 10.
            foreach (var curImagePos in imgagePositions)
            {
                if (curImagePos.Column > originalColumn && curImagePos.Column < pos.Column)
                {
                    pos.Column++;
                }
            }


            area.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
            area._TmpCaretPosition = area.Caret.ScreenPosition;

            return true;
        }
    }

    // Sets caret up one line
    class CaretStepUp : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            area.ResetSelection();

            if (area.Caret.Line > 0)
            {
                // The stored anchor is used instead of the caret's own screen point, so the X from
                // the first vertical move carries over.
                System.Drawing.Point point = area._TmpCaretPosition;
                DocPosAbs tmp = DocPosFac.Create(area.Caret.Line - 1, area.Caret.Column);

                // The point moves up by the height of the line being entered.
                point.Y -= area.GetAbsLineSize(tmp.Line).Height;
                tmp.Column = area.GetPositionFromPoint(point).Column;
                // A hit-test column of -1 becomes column 0.
                if (tmp.Column == -1)
                {
                    tmp.Column = 0;
                }


                area.Caret.Position = new System.Drawing.Point(tmp.Column, tmp.Line);
                // Only Y is refreshed. X keeps its earlier value, so moving through a short line
                // and back returns to the wider column.
                area._TmpCaretPosition = new System.Drawing.Point(area._TmpCaretPosition.X, area.Caret.ScreenPosition.Y);

                return true;
            }
            else
            {
                return false;
            }

        }
    }

    // Sets caret down one line
    class CaretStepDown : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();

            if (area.Multiline && area.Caret.Line < (area.Doc.LineCount - 1))
            {
                System.Drawing.Point point = area._TmpCaretPosition;
                DocPosAbs tmp = DocPosFac.Create(area.Caret.Line + 1, area.Caret.Column);


                // Unlike the up move, this adds the height of the current line, not of the line
                // below.
                point.Y += area.GetAbsLineSize(area.Caret.Line).Height;
                tmp.Column = area.GetPositionFromPoint(point).Column;
                if (tmp.Column == -1)
                {
                    tmp.Column = 0;
                }


                area.Caret.Position = new System.Drawing.Point(tmp.Column, tmp.Line);
                area._TmpCaretPosition = new System.Drawing.Point(area._TmpCaretPosition.X, area.Caret.ScreenPosition.Y);

                return true;
            }
            else
            {
                return false;
            }
        }
    }

    // Moves caret down by one page height, or to the last line if beyond the document
    class CaretPageDown : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();

            // A single-line area has no pages, so the move is refused.
            if (!area.Multiline)
            {
                return false;
            }

            var point = area._TmpCaretPosition;
            // The anchor is pushed down by the area's full height, and the hit test picks the
            // column at the same X.
            point.Y += area.Bounds.Height;

            DocPosAbs tmp = area.GetPositionFromPoint(point);

            // A point past the document gives EmptyPosition, and the caret then goes to column 0
            // of the last line, not to its end.
            area.Caret.Position = tmp.Equals(EmptyPosition.Instance) ? new System.Drawing.Point(0, area.Doc.LineCount - 1) : new System.Drawing.Point(tmp.Column, tmp.Line);
            area._TmpCaretPosition = new System.Drawing.Point(area._TmpCaretPosition.X, area.Caret.ScreenPosition.Y);

            return true;
        }
    }

    // Moves caret up by one page height, or to the document start if beyond the document
    class CaretPageUp : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();


            var point = area._TmpCaretPosition;
            // There is no Multiline check here, and Run always returns true.
            point.Y -= area.Bounds.Height;

            DocPosAbs tmp = area.GetPositionFromPoint(point);

            // A point above the document gives EmptyPosition, and the caret goes to (0, 0).
            area.Caret.Position = tmp.Equals(EmptyPosition.Instance) ? new System.Drawing.Point(0, 0) : new System.Drawing.Point(tmp.Column, tmp.Line);
            area._TmpCaretPosition = new System.Drawing.Point(area._TmpCaretPosition.X, area.Caret.ScreenPosition.Y);


            return true;
        }
    }

    // Sets caret to the first column of the current line
    class CaretLineStart : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();

            // Returns true and refreshes the anchor even when the caret is already at column 0.
            if (area.Caret.Column != 0)
            {
                area.Caret.Column = 0;
            }

            area._TmpCaretPosition = area.Caret.ScreenPosition;

            return true;
        }
    }

    // Sets caret to the last column of the current line
    class CaretLineEnd : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            int lineLength = ExDocumentIFLine.GetLineLength(area.Doc, area.Caret.Line);

            area.ResetSelection();

            // An empty line returns false, with the selection already cleared.
            if (lineLength == 0)
            {
                return false;
            }

            if (area.Caret.Column != lineLength)
            {

                // The caret column is set to the line length, which is the position after the last
                // character.
                area.Caret.Column = lineLength;
            }

            area._TmpCaretPosition = area.Caret.ScreenPosition;

            return true;
        }
    }

    // Sets caret to the first line first column of the whole document
    class CaretDocStart : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;

            area.ResetSelection();

            area.Caret.Position = new System.Drawing.Point(0, 0);
            // The anchor is set straight to (Padding, Padding) rather than read from the caret's
            // ScreenPosition.
            area._TmpCaretPosition = new System.Drawing.Point(area.Padding, area.Padding);

            return true;
        }
    }

    // Sets caret to the last line last column of the whole document
    class CaretDocEnd : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            TextArea area = textbox.TextArea;
            int line = area.Doc.LineCount - 1;
            int lineLength = ExDocumentIFLine.GetLineLength(area.Doc, line);

            // In a single-line area the caret line becomes 0, while the column still comes from
            // lineLength computed for the last line.
            if (!area.Multiline)
            {
                line = 0;
            }

            area.ResetSelection();

            area.Caret.Position = new System.Drawing.Point(lineLength, line);
            area._TmpCaretPosition = area.Caret.ScreenPosition;

            return true;
        }
    }

}
