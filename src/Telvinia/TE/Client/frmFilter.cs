/*
 * Builds the filter dialog for a grid. A column combo lists the grid's visible, named columns, and
 * by the selected column's name one of four editors in a shared panel is shown: edit-state
 * checklist, colour flags, compression tags, or else text search. The caller must call Init after
 * construction and before showing; it fills the supported edit states, localizes, sets the start
 * text and selects the start column. The results are read through the properties or getFilterTM.
 * The text-search settings are stored whenever the form closes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The filter dialog of a grid: a column and, by its kind, the text to look for (match type, negation, case),
    /// the edit states, the compression states or the colour flags.
    /// </summary>
    public class frmFilter : Form
    {
        /// <summary>
        /// Only visible columns with non-empty header text. Its order matches the combo items one
        /// for one, which SelectedColumn relies on.
        /// </summary>
        readonly List<DataGridViewColumn> columns;
        readonly DataGridViewColumn startColumn;
        readonly string startText;
        readonly SessionIF session;

        readonly ComboBox cbxColumn = new ComboBox { Name = "cbxColumn", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        readonly Panel pnlOptions = new Panel { Dock = DockStyle.Fill };
        readonly ucTextSearch ucText = new ucTextSearch { Dock = DockStyle.Fill };
        readonly CheckedListBox clbEditStates = new CheckedListBox { Name = "clbEditStates", Dock = DockStyle.Fill, CheckOnClick = true };
        readonly ucFilterComprTags ucCompr = new ucFilterComprTags { Dock = DockStyle.Fill };
        readonly ucFilterFlagsGrp ucFlags = new ucFilterFlagsGrp(true, true, true, 6, 0, 3) { Dock = DockStyle.Fill };

        public frmFilter(DataGridViewColumnCollection cols, DataGridViewColumn col, string text, SessionIF s, string windowName)
        {
            columns = cols.Cast<DataGridViewColumn>().Where(c => c.Visible && c.HeaderText.exIsNotNullOrEmpty()).ToList();
            startColumn = col;
            startText = text;
            session = s;

            Name = "frmFilter";
            // The title key repeats the window name, e.g. "X" becomes "X.X".
            Text = ExLngTxts.ExlngDefTxt(windowName + "." + windowName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 300);

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            // All four editors fill the same panel; ShowOptions decides which one is visible.
            pnlOptions.Controls.AddRange(new Control[] { ucText, clbEditStates, ucCompr, ucFlags });
            Controls.Add(pnlOptions);
            // Order matters for docking: the bottom buttons and the top combo are laid out before
            // the Fill panel takes the middle.
            Controls.Add(cbxColumn);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Runs on every close, Cancel included.
            FormClosed += (o, e) => ucText.Store();
        }

        /// <summary>
        /// None of this runs in the constructor, so a dialog shown without Init has an empty combo
        /// and an empty edit-state list.
        /// </summary>
        public void Init()
        {
            ucText.init();
            // Only the edit states the task rights support are listed, in enum order.
            foreach (EditState es in System.Enum.GetValues(typeof(EditState)))
                if (session.TaskRights.IsSupportedEditState(es))
                    clbEditStates.Items.Add(es);
            ExLngTxts.LocalizeControl(this);
            ucText.Filter = startText; // after the texts, which name the text box too

            cbxColumn.Items.AddRange(columns.Select(c => (object)c.HeaderText).ToArray());
            // The handler is attached before SelectedIndex is set, so the selection triggers
            // ShowOptions. The explicit call covers an empty list, where the index stays at -1 and
            // no change event fires.
            cbxColumn.SelectedIndexChanged += (o, e) => ShowOptions();
            // A start column not in the list gives IndexOf -1, which Max turns into 0, the first
            // column. An empty list leaves no selection.
            cbxColumn.SelectedIndex = columns.Count == 0 ? -1 : System.Math.Max(0, columns.IndexOf(startColumn));
            ShowOptions();
        }

        /// <summary>
        /// Null while nothing is selected.
        /// </summary>
        private DataGridViewColumn SelectedColumn => cbxColumn.SelectedIndex < 0 ? null : columns[cbxColumn.SelectedIndex];

        /// <summary>only the input of the selected column's kind is shown</summary>
        private void ShowOptions()
        {
            string name = SelectedColumn?.Name ?? "";
            clbEditStates.Visible = name.isDtaEditState();
            ucFlags.Visible = name.isDtaFlags();
            ucCompr.Visible = name.isDtaCmprCnt();
            // Text search is the fallback when the column name matches none of the three special
            // kinds.
            ucText.Visible = !clbEditStates.Visible && !ucFlags.Visible && !ucCompr.Visible;
        }

        /// <summary>
        /// Null when no column is selected.
        /// </summary>
        public string FilterColumnName => SelectedColumn?.Name;
        public string FilterText => ucText.Filter;
        public FilterMatchType Matchtype => ucText.MatchType;
        public bool Negate => ucText.Negate;
        public bool Case => ucText.CaseSensitive;
        /// <summary>
        /// Only the checked items, in list order; empty when none is checked.
        /// </summary>
        public List<EditState> EditStates => clbEditStates.CheckedItems.Cast<EditState>().ToList();
        public ComprStateEnum ComprState => ucCompr.Val;
        public long ActiveMask => ucFlags.ActiveMask;
        public long InvertMask => ucFlags.InvertMask;

        /// <summary>The text filter of the translation memory grid.</summary>
        public FilterAbs<TUIF> getFilterTM()
        {
            // The last argument is true only when the selected column is a TETextBoxColumn; with
            // no column selected it is false.
            return new FilterTextTM(new FilterTextData(FilterColumnName, FilterText, Matchtype, Negate, Case), SelectedColumn is TETextBoxColumn);
        }
    }
}
