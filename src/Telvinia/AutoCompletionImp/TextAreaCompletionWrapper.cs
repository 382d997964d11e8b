/*
 * Connects a grid cell editor's TextArea to WrapperBase. The Control setter moves the event
 * handlers from the old area to the new one. Caret events are split into text changes and pure
 * caret moves by comparing the text with the last one seen, focus events set or clear the Focus
 * reason, and keys go to the clipboard handlers or to the popup. The overrides turn integer
 * offsets into line and column through the document's W_NLCR methods, and back again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.AutoCompletion;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Forms;

namespace Telvinia.AutoCompletionImp
{
    /// <summary>
    /// Completion for the text area of the grid's cell editor; active only in cells of the given columns
    /// </summary>
    public class TextAreaCompletionWrapper : WrapperBase
    {
        /// <summary>
        /// Completion works only in cells whose owning column is one of these.
        /// </summary>
        private readonly DataGridViewColumn[] _columns;
        private TextArea _area;
        /// <summary>
        /// The text at the last notification, used to tell edits apart from pure caret moves.
        /// </summary>
        private String _lastText;

        public TextAreaCompletionWrapper(Form form, ITextProvider textProvider, IIconProvider iconProvider, DataGridViewColumn[] columns)
            : base(iconProvider, textProvider)
        {
            _columns = columns;
            // The popup is owned by the form, so it stays above it.
            complWin.Owner = form;
        }

        public override Control Control
        {
            get { return _area; }
            set
            {
                // Detaches the old area and hides the popup, so that area's events no longer reach
                // it.
                if (_area != null)
                {
                    _area.Caret.PositionChanged -= hCaret;
                    _area.GotFocus -= hGotFocus;
                    _area.LostFocus -= hLostFocus;
                    _area.KeyDown -= hKeyDown;
                    complWin.Hide();
                }
                // A value that is not a TextArea leaves _area null, with no handlers attached.
                _area = value as TextArea;
                if (_area != null)
                {
                    _area.Caret.PositionChanged += hCaret;
                    _area.GotFocus += hGotFocus;
                    _area.LostFocus += hLostFocus;
                    _area.KeyDown += hKeyDown;
                }
            }
        }

        #region events of the text area
        private Boolean inColumns()
        {
            // Walks up the parents to the hosting editing control; with no such control, or with
            // no current cell, the result is false.
            for (Control c = _area; c != null; c = c.Parent)
                if (c is IDataGridViewEditingControl ec)
                    return ec.EditingControlDataGridView?.CurrentCell != null && _columns.Contains(ec.EditingControlDataGridView.CurrentCell.OwningColumn);
            return false;
        }

        /// <summary>
        /// Caret events are the only edit hook here: typing a letter moves the caret and changes
        /// the text, so it counts as a text change, while a bare move only reports a caret change.
        /// </summary>
        private void hCaret()
        {
            if (!inColumns())
                return;
            String txt = getText();
            if (txt == _lastText)
            {
                onCaretChanged();
                return;
            }
            _lastText = txt;
            onTextChanged(this, new TextChangedEventArgs());
        }

        private void hGotFocus(Object sender, EventArgs e)
        {
            // Refreshes the text on focus, so the first caret event afterwards is not taken as an
            // edit.
            _lastText = getText();
            State.Reset(SF.Focus);
            onContextChanged();
        }

        private void hLostFocus(Object sender, EventArgs e)
        {
            // Losing focus adds the Focus reason.
            State.Set(SF.Focus);
        }

        private void hKeyDown(Object sender, KeyEventArgs e)
        {
            // Ctrl+C, X and V go to the clipboard handlers and never to the popup; any other key
            // the popup uses is also kept from the text area.
            if (e.Control && e.KeyCode == Keys.C) onCopyEv();
            else if (e.Control && e.KeyCode == Keys.X) onCutEv();
            else if (e.Control && e.KeyCode == Keys.V) onPasteEv();
            else if (complWin.HandleKey(e.KeyCode))
                e.Handled = e.SuppressKeyPress = true;
        }
        #endregion

        #region WrapperBase
        public override Int32 getCaretPositionInt()
        {
            // Turns line and column into a text offset; setCaretPositionInt does the reverse, and
            // Point takes the column as X and the line as Y.
            return _area.Doc.GetTextOffsetW_NLCR(DocPosFac.Create(_area.Caret.Line, _area.Caret.Column));
        }

        public override Point getCaretPositionPt()
        {
            return _area.GetPointFromLineColumn(_area.Caret.Line, _area.Caret.Column);
        }

        public override Rectangle getCaretPosScreen()
        {
            // One pixel wide and one line tall in screen coordinates; the popup is placed at its
            // Bottom.
            return new Rectangle(_area.PointToScreen(getCaretPositionPt()), new Size(1, _area.GetLineSize(_area.Caret.Line).Height));
        }

        public override void setCaretPositionInt(Int32 newPosition)
        {
            DocPosAbs pos = _area.Doc.OffsetToTextPositionW_NLCR(newPosition);
            _area.Caret.Position = new Point(pos.Column, pos.Line);
        }

        public override void removeText(Int32 start, Int32 length)
        {
            // Passes the end offset, not the length: start 4 with length 2 becomes (4, 6).
            _area.Doc.RemoveW_NLCR(start, start + length);
        }

        public override void insertText(Int32 start, String text)
        {
            _area.Doc.InsertW_NLCR(start, text);
        }

        public override String getLine(Int32 i)
        {
            return _area.Doc.GetLine(i);
        }

        public override String getText()
        {
            return _area.Doc.GetText();
        }
        #endregion
    }
}
