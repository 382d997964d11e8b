/*
 * The text box the grid places over a TETextBoxCell while it is edited. It links the grid's
 * editing protocol to the document-based text box: formatted values are parsed in and read back as
 * text, document changes mark the cell dirty, and cell styles set font, colors and padding. Its
 * back color switches to a highlight when highlighting is on and the grid's session formats report
 * an exceeded line. Session formats are taken from the grid when the grid is assigned.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using Telvinia.TE.Components;
using Telvinia.TE.Components.Search;

namespace Telvinia.TE.Forms
{
    public class TETextBoxEditingControl :
        TETextBox,
        IDataGridViewEditingControl,
        ITETextBoxEditingControl
    {
        /// <summary>
        /// Padding in pixels inside the control; the cell uses the same value when painting lines,
        /// so edited and painted text line up.
        /// </summary>
        public const int PADDING = 2;
        public const int PADDINGm2p4 = PADDING * 4;

        private bool _useHighLight = false;

        public override Data.RalroRix.IDocumentCallbacks SessionDocFormats
        {
            get
            {
                return base.SessionDocFormats;
            }

            set
            {
                base.SessionDocFormats = value;
            }
        }

        public int EditedLine
        {
            get
            {
                return this.TextArea.Caret.Line;
            }
        }

        /// <summary>
        /// Changing the highlight setting recomputes the displayed color at once.
        /// </summary>
        public bool UseHighLight { get { return this._useHighLight; } set { this._useHighLight = value; this._setBaseBackColor(); } }

        /// <summary>
        /// Writes go to the stored default color, not straight to the base; _setBaseBackColor then
        /// picks the displayed color.
        /// </summary>
        public override Color BackColor { get { return base.BackColor; } set { this.DefaultBackColor = value; this._setBaseBackColor(); } }

        private Color DefaultBackColor
        {
            get
            {
                // Until a color is stored, this falls back to the color currently displayed.
                return this._defBackColor == Color.Empty ? this.BackColor : this._defBackColor;
            }
            set
            {
                this._defBackColor = value;
            }
        }

        private void _setBaseBackColor()
        { 
            // The highlight applies only when highlighting is on, the grid's session formats
            // report an exceeded line, and a default color has been stored. The grid cast is
            // reached only when UseHighLight is true, and then the grid must be a
            // SpellCheckDataGridView.
            base.BackColor =
                this.UseHighLight && ((SpellCheckDataGridView)this.EditingControlDataGridView).SessionDocFormats.showLineExceeded() && this._defBackColor != Color.Empty? this.HighlightBackColor :
                this.DefaultBackColor;
        }

        private Color _defBackColor = Color.Empty;

        private Color _errorBackColor = Color.Empty;

        /// <summary>
        /// Inside a SpellCheckDataGridView the grid's errorColor is returned and the stored value
        /// is ignored; the setter still recomputes the displayed color.
        /// </summary>
        public Color HighlightBackColor { get
            {
                if (this.EditingControlDataGridView is SpellCheckDataGridView)
                    return ((SpellCheckDataGridView)this.EditingControlDataGridView).errorColor;
                else
                    return this._errorBackColor; } set { this._errorBackColor = value; this._setBaseBackColor(); } }

        private DataGridView datagridview;

        /// <summary>
        /// Erstellt eine Instanz der TETextBox
        /// </summary>
        public TETextBoxEditingControl()
        {
            base.RemoveKeyAction(Keys.Tab);
            base.RemoveKeyAction(Keys.Return);
            // The combined flags equal Keys.Return | Keys.Shift, so Shift+Return inserts a new
            // line, while plain Tab and Return are left without a text box action.
            base.SetKeyAction(Keys.LButton | Keys.MButton | Keys.Back | Keys.Shift, new EnterNewLine());
            this.KeepImages = true;
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return this.datagridview;
            }
            set
            {
                this.datagridview = value;
                // Session formats follow the grid and are cleared for any other grid type.
                if (value != null && value is SpellCheckDataGridView)
                    this.SessionDocFormats = ((SpellCheckDataGridView)this.datagridview).SessionDocFormats;
                else
                    this.SessionDocFormats = null;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                // A null result from the document is reported as an empty string.
                return this.GetData() ?? "";
            }
            set
            {
                if (System.Type.GetType("Mono.Runtime") == null || value.ToString() != this.GetData()) // Mono's grid sets the cell's text again after PrepareEditingControlForEdit: the same text keeps the document and caret
                    this.Parse(value.ToString());
            }
        }

        public int EditingControlRowIndex { get; set; }

        private bool changed = false;
        private bool locked = false;

        /// <summary>
        /// While locked, assignments are ignored; otherwise every assignment of true reports
        /// the current cell as dirty.
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return this.changed;
            }
            set
            {
                if (!this.locked)
                {
                    this.changed = value;
                    if (value)
                        this.datagridview.NotifyCurrentCellDirty(true);
                }
            }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return Cursors.Default;
            }
        }

        /// <summary>
        /// locked keeps the style changes from marking the cell dirty, and ReadOnly is cleared
        /// around them and restored afterwards. In a SpellCheckDataGridView the back color comes from
        /// the row's default or alternating color, otherwise from the style passed in, or is the system
        /// control color when the control is read-only.
        /// </summary>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.locked = true;
            bool ro = this.ReadOnly;
            this.ReadOnly = false;
            base.Font = dataGridViewCellStyle.Font;
            this.BackColor = ro ? SystemColors.Control : (this.EditingControlDataGridView is SpellCheckDataGridView ? ((SpellCheckDataGridView)this.EditingControlDataGridView).getDefaultCellBgColor(this.EditingControlRowIndex) : dataGridViewCellStyle.BackColor);
            base.ForeColor = dataGridViewCellStyle.ForeColor;
            base.Padding = PADDING;
            this.ReadOnly = ro;
            this.locked = false;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Keys go to the control only when the grid does not want them.
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.GetData() ?? "";
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                this.SelectAll();
            else
                this.Select(this.Document.SelectionStart, this.Document.SelectionEnd);
            int linecount = this.Document.LineCount - 1;
            int pos = this.Document.GetLineLength(linecount);
            this.CaretPosition = DocPosFac.Create(linecount, pos);
        }
        protected override void WndProc(ref Message m)
        {
            // Mono's grid keeps the focus and sends the keys it gets while editing (the one that began the edit too: WM_KEYDOWN,
            // WM_CHAR) to this control's window: the text area takes them, and the focus, which Mono's own editing controls take
            if ((m.Msg == 0x0100 || m.Msg == 0x0102) && System.Type.GetType("Mono.Runtime") != null)
            {
                m.HWnd = this.TextArea.Handle;
                this.TextArea.WindowTarget.OnMessage(ref m);
                this.TextArea.Focus();
                return;
            }
            base.WndProc(ref m);
        }
        bool ITETextBoxEditingControl.Focus()
        {
            return this.Focus();
        }
    }
}
