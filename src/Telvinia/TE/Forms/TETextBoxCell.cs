/*
 * A grid cell that displays a formatted text document and edits it with TETextBoxEditingControl. A
 * parser chosen from the row's content type turns the formatted value into a document. The
 * document is then painted line by line with spell-check underlines, term marks, right-to-left
 * layout and a vertical guide line at the allowed width. While the cell is being edited, painting
 * only refreshes the editing control; InitializeEditingControl configures that control and hooks
 * its document events, and DetachEditingControl unhooks them. Each instance owns a Uniscribe
 * context for measuring and drawing text, freed in Dispose, and a bit in state lets the click that
 * enters the cell select it without starting an edit.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using Telvinia.Drawing.GDI;
using Telvinia.Drawing.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.TE.Forms
{
    public class TETextBoxCell : DataGridViewCell
    {
        /// <summary>
        /// Set by the constructor, the ReadOnly setter or Clone; decides the editing control's
        /// ReadOnly and its back color.
        /// </summary>
        public bool _readonly { get; private set; }

        public bool Multiline { get; set; } = true;

        /// <summary>
        /// Bit 0 records that the cell was entered with the mouse; OnEnter sets it, and
        /// OnMouseClick or OnLeave clear it.
        /// </summary>
        private byte state;
        private IntPtr context = Uniscribe.CreateContext();
        /// <summary>
        /// -1 means no limit; InitializeEditingControl passes the value on only when it is not -1.
        /// </summary>
        private int maxinputlength = -1;

        public TETextBoxCell() { }

        public TETextBoxCell(bool ro) =>
            this._readonly = ro;

        public int MaxInputLength
        {
            get { return maxinputlength; }
            // Values below -1 are raised to -1, so -5 becomes -1 and every negative setting means
            // no limit.
            set { maxinputlength = Math.Max(-1, value); }
        }
        public override Type FormattedValueType => typeof(string);

        public override Type EditType
        {
            get { return typeof(TETextBoxEditingControl); }
        }

        public override object DefaultNewRowValue
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Always reports false, so the grid never treats the cell as read-only; the stored flag
        /// takes effect only inside the editing control.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return false;
            }
            set
            {
                _readonly = value;
            }
        }
        /// <summary>
        /// True when either the cell's own flag or the whole grid is read-only; a cell with no grid
        /// uses its own flag alone.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                if (DataGridView != null)
                    return _readonly || DataGridView.ReadOnly;
                return _readonly;
            }
        }
        public bool RTL { get; set; }

        #region DocumentEventHandlers

        /// <summary>
        /// Any document or format change in the editing control marks it as changed, which also
        /// reports the current cell to the grid as dirty.
        /// </summary>
        void _DocumentChanged(DocEvArgs e) =>
            ((TETextBoxEditingControl)(this.DataGridView.EditingControl)).EditingControlValueChanged = true;
        void _FormatChanged(DocFmtEvArgs e) =>
            ((TETextBoxEditingControl)(this.DataGridView.EditingControl)).EditingControlValueChanged = true;

        #endregion
        /// <summary>
        /// Starts editing for letters and digits when neither Alt nor Control is held. F1 to F24
        /// are excluded, because several of their key codes become letters when cast to char.
        /// Numpad keys up to Divide, the OEM punctuation range and Space without Shift also start
        /// editing. Any other key falls back to the base decision.
        /// </summary>
        public override bool KeyEntersEditMode(KeyEventArgs e)
        {
            return
                (    (
                        (char.IsLetterOrDigit((char)e.KeyCode) && !((
                                (e.KeyCode >= Keys.F1) && (e.KeyCode <= Keys.F24))))
                    || (
                           ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.Divide)) 
                        || ((e.KeyCode >= Keys.OemSemicolon) && (e.KeyCode <= Keys.OemBackslash)) 
                        || (e.KeyCode == Keys.Space && !e.Shift)
                        )
                    ) 
                && !e.Alt && !e.Control
                ) || base.KeyEntersEditMode(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Freed after the base disposal and then zeroed, so a second Dispose does not free it
            // again.
            if (context != IntPtr.Zero) Uniscribe.FreeContext(context);
            context = IntPtr.Zero;
        }

        /// <summary>
        /// Measures the parsed document with the cell's font and text direction and adds 8 pixels
        /// to each dimension: a 120×32 document gives a 128×40 rectangle at the origin. A cell with
        /// no grid, a header row or a missing column gives an empty rectangle.
        /// </summary>
        protected override Rectangle GetContentBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            if (cellStyle == null)
                throw new ArgumentNullException("cellStyle");
            if (DataGridView == null || rowIndex < 0 || this.OwningColumn == null)
                return Rectangle.Empty;
            TextParserIF parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(TEContentType.Text);
            // When the column uses content types, the row's type chooses the parser; otherwise the
            // plain text parser is kept.
            if (((TETextBoxColumn)OwningColumn).UseContentType)
                parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(DataGridView, rowIndex));
            parser.DefaultFont = cellStyle.Font;
            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
            DocumentIF documentIf = parser.RawToDoc(this.GetValue(rowIndex).ToString());
            rectangle.Size = DocumentDraw.GetDocumentSize(context, graphics, cellStyle.Font, documentIf, this.RTL);
            rectangle.Width += 8;
            rectangle.Height += 8;
            return rectangle;
        }

        protected override Size GetPreferredSize(
          Graphics graphics,
          DataGridViewCellStyle cellStyle,
          int rowIndex,
          Size constraintSize)
        {
            // The constraint size is ignored; the preferred size is always the full content size.
            return GetContentBounds(graphics, cellStyle, rowIndex).Size;
        }

        /// <summary>
        /// The parser is set up after the font and back color, so its defaults follow the
        /// control's, and the value is parsed only once that parser is in place. The row's content
        /// type is read from the column named "contenttype", but only when the owning column uses
        /// content types.
        /// </summary>
        public override void InitializeEditingControl(
          int rowIndex,
          object initialFormattedValue,
          DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            TETextBoxEditingControl editingControl = this.DataGridView.EditingControl as TETextBoxEditingControl;
            TETextBoxColumn teColumn = this.OwningColumn as TETextBoxColumn;
            TEContentType contentType = TEContentType.Text;
            if (teColumn.UseContentType && this.DataGridView.Columns.Contains("contenttype"))
                contentType = this.DataGridView["contenttype", rowIndex].Value.toContentType();
            editingControl.ContentType = contentType;
            editingControl.Font = dataGridViewCellStyle.Font;
            // Read-only cells are edited on the system control color.
            editingControl.BackColor = !this._readonly ? dataGridViewCellStyle.BackColor : SystemColors.Control;
            editingControl.Parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(contentType);
            editingControl.Parser.DefaultFont = editingControl.Font;
            editingControl.Parser.DefaultBackColor = editingControl.BackColor;
            editingControl.Parser.DefaultForeColor = editingControl.ForeColor;
            editingControl.SelectionBackgroundColor = new SolidBrush(dataGridViewCellStyle.SelectionBackColor);
            editingControl.ReadOnly = this._readonly;
            editingControl.RightToLeft = this.RTL ? RightToLeft.Yes : RightToLeft.No;
            editingControl.Size = this.GetSize(rowIndex);
            editingControl.Parse(initialFormattedValue.ToString());
            if (this.maxinputlength != -1)
                editingControl.MaximumLength = maxinputlength;
            editingControl.Multiline = this.Multiline;
            editingControl.SpellCheck = this.SpellCheckGrid?.SpellCheck;
            // Paired with the unsubscription in DetachEditingControl; both act on the grid's
            // current editing control.
            editingControl.Document.evDocChg += _DocumentChanged;
            editingControl.Document.evFmtChg += _FormatChanged;
            // Length info is looked up by the row's length reference and passed on only when the
            // column checks lengths and holds an entry for that reference.
            if (teColumn.LengthCheck && teColumn.LengthInfo != null && teColumn.LengthInfo.ContainsKey(DataGridView.getLenRef(rowIndex)))
                editingControl.LengthInfo = teColumn.LengthInfo[DataGridView.getLenRef(rowIndex)];
        }

        public override void DetachEditingControl()
        {
            TETextBoxEditingControl editingControl = this.DataGridView.EditingControl as TETextBoxEditingControl;
            editingControl.Document.evDocChg -= _DocumentChanged;
            editingControl.Document.evFmtChg -= _FormatChanged;
            if (Type.GetType("Mono.Runtime") != null) // Mono's grid has no editing panel to hide (see PositionEditingControl): the control itself is hidden
                editingControl.Visible = false;
            base.DetachEditingControl();
        }

        public override void PositionEditingControl(
          bool setLocation,
          bool setSize,
          Rectangle cellBounds,
          Rectangle cellClip,
          DataGridViewCellStyle cellStyle,
          bool singleVerticalBorderAdded,
          bool singleHorizontalBorderAdded,
          bool isFirstDisplayedColumn,
          bool isFirstDisplayedRow)
        {
            if (Type.GetType("Mono.Runtime") != null) // Mono's grid has no editing panel (PositionEditingPanel throws there): the control takes the cell's place
            {
                base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
                return;
            }
            // The editing panel takes the cell's position, and the editing control sits at the
            // panel's origin and fills its size.
            Rectangle rect = this.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded,
                singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            rect.Offset(this.BorderWidths(this.DataGridView.AdvancedCellBorderStyle).Location);
            this.DataGridView.EditingControl.Location = new Point(0, 0);
            this.DataGridView.EditingControl.Size = new Size(rect.Width, rect.Height);
        }

        /// <summary>
        /// Copies the cell's own state (read-only flag, text direction, input limit, multiline) on
        /// top of the base clone, so a column template passes these settings to new cells.
        /// </summary>
        public override object Clone()
        {
            TETextBoxCell teTextBoxCell = (TETextBoxCell)base.Clone();
            teTextBoxCell._readonly = this._readonly;
            teTextBoxCell.ValueType = this.ValueType;
            teTextBoxCell.ErrorText = this.ErrorText;
            teTextBoxCell.ToolTipText = this.ToolTipText;
            teTextBoxCell.Tag = this.Tag;
            teTextBoxCell.RTL = this.RTL;
            teTextBoxCell.MaxInputLength = this.maxinputlength;
            teTextBoxCell.Multiline = this.Multiline;
            return teTextBoxCell;
        }

        /// <summary>
        /// Returns the plain text parser unless the column uses content types. If the "contenttype"
        /// cell is missing, a marker is put in front of the formatted value through the ref
        /// parameter, so the painted text shows it. Otherwise the row's parser is looked up,
        /// sleeping 10 ms after each failure, and the plain text parser stays if every attempt
        /// fails. The parser's default font and colors are then taken from cellStyle.
        /// </summary>
        public TextParserIF GetParser(int rowIndex, ref object formattedValue, DataGridViewCellStyle cellStyle)
        {
            TextParserIF textParserIf = Telvinia.Data.RalroRix.ExTEContentType.GetParser(TEContentType.Text);
            if (this.tecolumn != null && this.tecolumn.UseContentType)
            {
                if (!this.DataGridView.Columns.Contains("contenttype") || this.DataGridView["contenttype", rowIndex] == null)
                {
                    formattedValue = "[missing contenttype]" + formattedValue.ToString();
                }
                else
                {
                    // Attempt counter: the loop condition allows at most four lookups, ending
                    // early at the first success.
                    int num = 0;
                    bool flag = true;
                    do
                    {
                        try
                        {
                            DataGridViewRow dataGridViewRow = (DataGridViewRow)this.DataGridView.Rows[rowIndex].Clone();
                            textParserIf = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(this.DataGridView, rowIndex));
                            flag = false;
                        }
                        catch (Exception)
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    while (num++ < 3 & flag);
                }
            }
            textParserIf.DefaultFont = cellStyle.Font;
            textParserIf.DefaultBackColor = cellStyle.BackColor;
            textParserIf.DefaultForeColor = cellStyle.ForeColor;
            return textParserIf;
        }

        private TETextBoxColumn tecolumn { get { return this.OwningColumn as TETextBoxColumn; } }

        /// <summary>
        /// Reached through the owning column, so a cell with no column gives null, and so do
        /// SpellCheckGrid and SpellCheck below.
        /// </summary>
        public SpellCheckDataGridView sdgv { get { return OwningColumn?.DataGridView as SpellCheckDataGridView; } }

        public SpellCheckGrid SpellCheckGrid { get { return this.sdgv?.SpellCheck; } }

        public SpellCheckIF SpellCheck { get { return this.SpellCheckGrid?.SpellCheck; } }

        private bool isSel(DataGridViewElementStates cellState)
        {
            return (cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
        }

        private bool isSpellCheck { get { return this.DataGridView is SpellCheckDataGridView; } }

        private SpellCheckDataGridView asSpellCheck { get { return this.DataGridView as SpellCheckDataGridView; } }

        /// <summary>
        /// Returns the cell's spell results only when the spell grid covers this column. lc is the
        /// document's line count. When the stored results cover a different number of lines, for
        /// example 2 against a 3-line document after an edit, the cell is rechecked and the results
        /// are fetched again before painting.
        /// </summary>
        private SpellCollDoc getSpell(int rowi, int lc)
        {
            SpellCollDoc spellcol = null;
            if (
                (SpellCheckGrid != null) 
                && (SpellCheckGrid.Columns.Contains(this.tecolumn))
                ) spellcol = this.SpellCheckGrid.GetEntry(rowi, ColumnIndex);
            if (spellcol != null && lc != spellcol.Count)
            {
                asSpellCheck.SpellCheck.CheckCell(rowi, ColumnIndex);
                spellcol = this.SpellCheckGrid.GetEntry(rowi, ColumnIndex);
            }
            return spellcol;
        }

        /// <summary>
        /// Marks are requested only in the grid named "dgvTranslation" and only for data rows;
        /// otherwise null is returned.
        /// </summary>
        private MarksDoc GetTerm(int rowi)
        {
            if (!(this.DataGridView.Name != "dgvTranslation") && rowi >= 0)
                return this.asSpellCheck.getMarks(new RowCol(rowi, this.ColumnIndex));
            else return null;
        }

        protected override void Paint(Graphics gr, Rectangle clipBounds, Rectangle cllBnds, 
            int rowi, DataGridViewElementStates cellState, 
            object val, object fmtVal, string errorText, 
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, 
            DataGridViewPaintParts paintParts)
        {
            #region Exception Handling

            if (cellStyle == null)
                throw new ArgumentNullException("cellStyle");

            #endregion
            // The cell under the editing control gets only its border; the control redraws the
            // text itself. (Mono keeps the control, hidden, after the edit: see DetachEditingControl.)
            if (this.DataGridView.EditingControl != null && this.DataGridView.EditingControl.Visible)
                if (DataGridView.CurrentCellAddress.X == ColumnIndex)
                    if (DataGridView.CurrentCellAddress.Y == RowIndex)
                    {
                        DataGridView.EditingControl.Refresh();
                        this.PaintBorder(gr, clipBounds, cllBnds, cellStyle, advancedBorderStyle);
                        return;
                    }
            // The content area is the cell bounds minus the border widths.
            Rectangle structure = this.BorderWidths(advancedBorderStyle);
            Rectangle content = cllBnds;
            content.Offset(structure.X, structure.Y);
            content.Width -= structure.Width;
            content.Height -= structure.Height;
            this.PaintBorder(gr, clipBounds, cllBnds, cellStyle, advancedBorderStyle);
            bool selected = this.isSel(cellState);
            Color color = selected ? cellStyle.SelectionBackColor : cellStyle.BackColor;
            // Brushes are cached per color in a static table that all cells share, so repeated
            // paints reuse them.
            if (!TETextBoxCell.colToBrsh.ContainsKey(color))
                TETextBoxCell.colToBrsh.Add(color, new SolidBrush(color));
            gr.FillRectangle(TETextBoxCell.colToBrsh[color], content);
            if (this.DataGridView.CurrentCellAddress.X == ColumnIndex)
                if (this.DataGridView.CurrentCellAddress.Y == rowi)
                    ControlPaint.DrawFocusRectangle(gr, content, Color.Empty, color);
            // Header rows get only a border and background.
            if (rowi < 0)
                return;
            // fmtVal may carry a missing-content-type marker from GetParser by the time it is
            // parsed.
            DocumentIF document = this.GetParser(rowi, ref fmtVal, cellStyle).RawToDoc(fmtVal.ToString());
            if (this.isSpellCheck)
                document.SessionDocumentFormat = asSpellCheck.SessionDocFormats;
            Point point = content.Location;
            var term = this.GetTerm(rowi);
            SpellCollDoc spell = this.getSpell(rowi, document.LineCount);
            // Each line paint returns its height, which moves point down, and X goes back to the
            // left edge. Painting stops once point reaches the bottom of the content area. With
            // spell results, the loop ends at whichever is smaller, the line count or the result
            // count.
            if (spell != null && spell.Count > 0)
            {
                int lineIndex = 0;
                for (; lineIndex < document.LineCount && lineIndex < spell.Count; ++lineIndex)
                {
                    point.Y += DocumentDraw.PaintSpellCheckLine(
                        this.context, gr, content, 
                        cllBnds.Right, ref point, 
                        TETextBoxEditingControl.PADDING, 
                        document, 
                        lineIndex, this.RTL, selected, 
                        spell[lineIndex], term);
                    point.X = content.X;
                    if (point.Y >= content.Bottom)
                        break;
                }
            }
            else
            {
                for (int index = 0; index < document.LineCount; ++index)
                {
                    point.Y += DocumentDraw.PaintSpellCheckLine(
                        this.context, 
                        gr, 
                        content, 
                        cllBnds.Right, 
                        ref point, 
                        TETextBoxEditingControl.PADDING, 
                        document, 
                        index, this.RTL, selected, 
                        null, term);
                    point.X = content.X;
                    if (point.Y >= content.Bottom)
                        break;
                }
            }
            // The guide line and error icon are drawn last, on top of the text.
            this.PaintMaxLengthLine(rowi, gr, cllBnds);
            if (this.DataGridView.ShowCellErrors && paintParts.HasFlag(DataGridViewPaintParts.ErrorIcon))
                this.PaintErrorIcon(gr, clipBounds, cllBnds, errorText);
        }

        /// <summary>
        /// Draws a green vertical line MaxWidth pixels from the cell's left edge (not the content
        /// edge), but only when the column checks lengths and the row's reference has length info.
        /// A left edge of 200 and a MaxWidth of 150 draw the line at x = 350; zero or negative
        /// widths draw nothing.
        /// </summary>
        private void PaintMaxLengthLine(int rowi, Graphics gr, Rectangle cllBnds)
        {
            if (tecolumn != null && tecolumn.LengthCheck)
            {
                string reflength = tecolumn.DataGridView.getLenRef(rowi);
                if (!string.IsNullOrEmpty(reflength) && tecolumn.LengthInfo != null && tecolumn.LengthInfo.ContainsKey(reflength))
                {
                    var maxwidth = tecolumn.LengthInfo[reflength].MaxWidth;
                    if (maxwidth > 0)
                        gr.DrawLine(
                            Pens.Green,
                            cllBnds.Left + maxwidth,
                            cllBnds.Top,
                            cllBnds.Left + maxwidth,
                            cllBnds.Bottom);
                }
            }
        }

        /// <summary>
        /// A left click on the current cell starts editing unless the grid edits only
        /// programmatically. If that same click just entered the cell, bit 0 is set and the click
        /// only clears it, so the first click selects and a second click edits.
        /// </summary>
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (this.DataGridView == null)
                return;
            Point currentCellAddress = this.DataGridView.CurrentCellAddress;
            if (currentCellAddress.X == e.ColumnIndex && currentCellAddress.Y == e.RowIndex && e.Button == MouseButtons.Left)
            {
                if ((this.state & 1) != 0)
                {
                    // 254 clears bit 0 and keeps the other bits.
                    this.state = (byte)((int)(state & 254));
                    return;
                }
                if (this.DataGridView.EditMode != DataGridViewEditMode.EditProgrammatically)
                    this.DataGridView.BeginEdit(false);
            }
        }

        /// <summary>
        /// Only mouse entry sets the flag; keyboard entry leaves it clear, so the next click starts
        /// editing at once.
        /// </summary>
        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            if (this.DataGridView == null || !throughMouseClick)
                return;
            this.state |= 1;
        }

        protected override void OnLeave(int rowIndex, bool throughMouseClick)
        {
            if (this.DataGridView == null)
                return;
            this.state = (byte)((int)(state & 254));
        }

        /// <summary>
        /// Grows by one brush for each distinct color painted.
        /// </summary>
        private static readonly Dictionary<Color, SolidBrush> colToBrsh = new Dictionary<Color, SolidBrush>();
    }
}
