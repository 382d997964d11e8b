/*
 * Drives search and replace on a data grid from a tool window whose tab pages each hold one search
 * panel: find, replace and, in the PJL program style, a code point search. Assigning Grid hooks
 * the grid's current cell, rebuilds the column lists offered in each panel's column combo and
 * enables the tabs that have columns. A button press records the search and replace terms in the
 * shared histories, then raises SearchStateChanged with the column indices, options and engine of
 * the active panel. Closing by the user only hides the window and raises SearchClosed, so one
 * instance can be reused by assigning Grid again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Telvinia.TE.Components.Search;
using Telvinia.Resources;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.UIForms.TE
{
    public partial class frmSearch : Form
    {
        /// <summary>
        /// Upper bound for the search history; UpdateFindHistory drops the oldest entries beyond
        /// it.
        /// </summary>
        public const int SearchHISTMAX = 22;
        /// <summary>
        /// Visible grid columns whose names pass isDtaTrn; offered on the find and code point
        /// panels.
        /// </summary>
        private readonly List<DataGridViewColumn> readcols = new List<DataGridViewColumn>();
        /// <summary>
        /// The subset of readcols that are TETextBoxColumn with a writable cell template; offered
        /// on the replace panel.
        /// </summary>
        private readonly List<DataGridViewColumn> writeCols = new List<DataGridViewColumn>();
        /// <summary>
        /// Placeholder entry that is never part of the grid; getSelectedColumnIndices expands it to
        /// every other listed column.
        /// </summary>
        private readonly DataGridViewColumn allCols = new DataGridViewColumn() { HeaderText = "Alle" };

        private frmSearch(string searchtext, List<string> searchhistory,
            List<string> replacehistory)
        {
            // Subscribed before frmSearch_FormClosing, so the grid is unhooked even when that
            // handler then cancels the close.
            FormClosing += (o, e) => Grid = null;
            Load += (o, e) =>
                {
                    // The code point tab is removed here, after construction, so AllWins still
                    // holds three panels; updateTabs touches AllWins[2] only in the PJL style.
                    if (LicData.I.ProgramStyle != EnumPrgStyle.PJL)
                    {
                        tbCContent.Controls.Remove(tbPCodepoints);
                    }
                };
            // _grid is still null, so the setter returns at once and touches no controls before
            // InitializeComponent.
            Grid = null;

            InitializeComponent();
            ExLngTxts.LocalizeControl(this);
            AllWins = creAllSearchControl();
            // AllWins follows tab page order, so index 0 is the find panel and 1 the replace
            // panel; these assignments override the Modus values set in InitializeComponent.
            AllWins[0].Modus = ModusSearch.Search;
            AllWins[1].Modus = ModusSearch.Replace;
            setHandler();
            SearchHistory = searchhistory;
            ReplaceHistory = replacehistory;
            tbCContent.SelectedIndexChanged += handleTabChanged;
            FormClosing += frmSearch_FormClosing;
            VisibleChanged += frmSearch_VisibleChanged;
            tbCContent.SelectedIndex = 0;
            tbCContent.AutoSize = true;
            tbCContent.SizeMode = TabSizeMode.Normal;
            // Sets tbLast before the first tab change, so updateSettings has a source.
            tbLast = activeSearchCtl;
            activeSearchCtl.Settings = new Searchsettings()
            {
                Collapsed = false,
                Column = null,
                SearchForw = true,
                CurrentSearchText = searchtext,
                Options = new SearchExtraSettings()
            };
        }

        /// <summary>
        /// Form.Close reports CloseReason.UserClosing, so Escape also ends in frmSearch_FormClosing
        /// and only hides the window.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only the ucReplace panels receive the engines; the code point panel builds its own
        /// engine for each search.
        /// </summary>
        public void setSearchEngines(SearchEngines ses)
        {
            AllWinFnds.exForEach(p => p.SEs = ses);
        }

        public void SetSearchText(string s)
        {
            foreach (var win in AllWins)
            {
                if (win.BrabevioFind != null)
                {
                    win.BrabevioFind.Text = s;
                }
            }

            if (activeSearchCtl.BrabevioFind != null)
            {
                activeSearchCtl.BrabevioFind.Text = s;
            }
        }

        public List<string> SearchHistory { get; }
        public List<string> ReplaceHistory { get; }
        private TabPage activeTab => tbCContent.SelectedTab;

        private ISearchWin activeSearchCtl => findSearchControl(activeTab);

        /// <summary>
        /// Returns the first direct child of the page that implements ISearchWin, or null when the
        /// page holds none.
        /// </summary>
        private ISearchWin findSearchControl(TabPage page)
        {
            foreach (var c in page.Controls)
            {
                if (c is ISearchWin)
                {
                    return (c as ISearchWin);
                }
            }

            return null;
        }

        /// <summary>
        /// Collects one panel per tab page in page order, drops pages without a panel and resizes
        /// the window whenever a panel reports a size change.
        /// </summary>
        private List<ISearchWin> creAllSearchControl()
        {
            var ret = new List<ISearchWin>();
            foreach (var t in tbCContent.Controls)
            {
                var tbP = t as TabPage;
                ret.Add(findSearchControl(tbP));
            }

            while (ret.Contains(null))
            {
                ret.Remove(null);
            }

            ret.exForEach(p => p.evSizeChg += () => adjustSize());
            return ret;
        }

        public event SearchStateEventHandler SearchStateChanged;

        public event EventHandler SearchClosed;

        public DataGridView Grid
        {
            get { return _grid; }
            // Order matters: the old grid is unhooked before the swap, then lists, tabs and the
            // column selection are rebuilt for the new grid, or emptied for null.
            set
            {
                if (_grid == value)
                {
                    return;
                }

                if (_grid != null)
                {
                    Grid.CurrentCellChanged -= hCellChg;
                }

                _grid = value;
                if (value != null)
                {
                    Grid.CurrentCellChanged += hCellChg;
                }

                updateColumns();
                updateTabs();
                hCellChg(this, EventArgs.Empty);
                // Controls[0] is tbCContent, the only control added to the form.
                this.Controls[0].Enabled = true;
            }
        }

        public Searchsettings settings;
        protected DataGridView _grid;

        private ISearchWin tbLast = null;

        public const int Xoffs = 8;
        public const int Yoffs = 26;

        private void adjustSize(object o, EventArgs e)
        {
            adjustSize();
        }

        /// <summary>
        /// Fits the tab page to the active panel and the tab control around it, e.g. a 560 x 245
        /// panel gives a tab control of 568 x 271.
        /// </summary>
        private void adjustSize()
        {
            if (!(activeSearchCtl is UserControl))
            {
                return;
            }

            var uc = activeSearchCtl as UserControl;
            uc.Parent.Size = uc.Size;
            tbCContent.Size = new System.Drawing.Size(uc.Width + Xoffs,
                uc.Height + Yoffs);
        }

        private void updateTextFields()
        {
            foreach (var win in AllWins)
            {
                updateTextFields(win);
            }
        }

        /// <summary>
        /// Replace text can only be typed while a column is selected; panels without a column combo
        /// keep it disabled.
        /// </summary>
        private void updateTextFields(ISearchWin win)
        {
            if (win.BrabevioReplace != null && win.BrabevioColumns != null)
            {
                win.BrabevioReplace.Enabled = win.BrabevioColumns.SelectedItem != null;
            }
            else if (win.BrabevioReplace != null)
            {
                win.BrabevioReplace.Enabled = false;
            }
        }

        private void updateTabs()
        {
            // A tab is usable only when its column list has entries; if the replace tab is showing
            // but has no writable columns, the view falls back to the find tab.
            tbPReplace.Enabled = (AllWins[1] as ucReplace).BrabevioColumns.Items.Count > 0;
            tbPFind.Enabled = (AllWins[0] as ucReplace).BrabevioColumns.Items.Count > 0;
            if (LicData.I.ProgramStyle == EnumPrgStyle.PJL)
            {
                tbPCodepoints.Enabled = (AllWins[2] as ucSearchCodepage).BrabevioColumns.Items.Count > 0;
            }

            if (tbCContent.SelectedIndex == 1 && !tbPReplace.Enabled && tbPFind.Enabled)
            {
                tbCContent.SelectedIndex = 0;
            }
        }

        private List<ISearchWin> AllWins { get; }

        private List<ucReplace> AllWinFnds =>
            AllWins.Where(p => p is ucReplace).Select(p => p as ucReplace).ToList();

        /// <summary>
        /// Chains to the private constructor, so InitializeComponent and the panel setup run before
        /// the engines and handlers here are attached.
        /// </summary>
        public frmSearch(SearchStateEventHandler se, TEMessageBoxIF fb) : this("",
            new List<string>(), new List<string>())
        {
            setSearchEngines(new SearchEngines(fb));
            SearchStateChanged += se;
            tbCContent.SelectedIndexChanged += adjustSize;
            VisibleChanged += adjustSize;
            ExLngTxts.LocalizeControl(this);
        }

        /// <summary>
        /// Example: three visible columns, two of them writable text columns, give three read
        /// entries plus Alle and two write entries plus Alle; a single column never gets Alle.
        /// </summary>
        private void updateColumns()
        {
            writeCols.Clear();
            readcols.Clear();

            if (Grid != null)
            {
                foreach (DataGridViewColumn c in Grid.Columns)
                {
                    if (c.Visible && c.Name.isDtaTrn())
                    {
                        readcols.Add(c);
                        if ((c is TETextBoxColumn) &&
                            !(c.CellTemplate as TETextBoxCell).IsReadOnly)
                        {
                            writeCols.Add(c);
                        }
                    }
                }
            }

            if (readcols.Count > 1)
            {
                readcols.Add(allCols);
            }

            if (writeCols.Count > 1)
            {
                writeCols.Add(allCols);
            }

            foreach (var f in AllWins)
            {
                if (f.BrabevioColumns != null)
                {
                    // Clearing the selection before the items keeps a stale column from staying
                    // selected after the list is rebuilt.
                    f.BrabevioColumns.SelectedItem = null;
                    f.BrabevioColumns.Items.Clear();
                    if (f is ucReplace && (f as ucReplace).Modus == ModusSearch.Replace)
                    {
                        f.BrabevioColumns.Items.AddRange(writeCols.ToArray());
                    }
                    else
                    {
                        f.BrabevioColumns.Items.AddRange(readcols.ToArray());
                    }
                }
            }

            updateActiveColumn();
        }

        private DataGridViewColumn getColObjectFromBrabevio()
        {
            DataGridViewColumn ret = null;
            if (tbLast != null && tbLast.BrabevioColumns != null &&
                tbLast.BrabevioColumns.SelectedItem != null)
            {
                ret = tbLast.BrabevioColumns.SelectedItem as DataGridViewColumn;
            }

            return ret;
        }

        /// <summary>
        /// The grid's current cell column takes precedence over the column chosen on the previously
        /// active panel; with neither, each panel selects its first entry, and a panel whose list
        /// lacks the column, such as a read-only one on the replace panel, has its selection
        /// cleared.
        /// </summary>
        private void updateActiveColumn()
        {
            DataGridViewColumn aCol = getColObjectFromBrabevio();

            if (Grid != null && Grid.CurrentCell != null)
            {
                aCol = Grid.CurrentCell.OwningColumn;
            }

            foreach (var f in AllWins)
            {
                if (f.BrabevioColumns != null)
                {
                    if (aCol == null)
                    {
                        if (f.BrabevioColumns.Items.Count > 0)
                        {
                            f.BrabevioColumns.SelectedIndex = 0;
                        }
                    }
                    else if (f.BrabevioColumns.Items.Contains(aCol))
                    {
                        f.BrabevioColumns.SelectedItem = aCol ?? f.BrabevioColumns.Items[0];
                    }
                    else
                    {
                        f.BrabevioColumns.SelectedItem = null;
                    }
                }
            }
        }

        public void ActivateFnd()
        {
            tbCContent.SelectedIndex = 0;
        }

        public void ActivateRep()
        {
            tbCContent.SelectedIndex = 1;
        }

        /// <summary>
        /// updateSettings must run before tbLast moves, so the settings of the tab being left are
        /// copied to every panel.
        /// </summary>
        private void handleTabChanged(object o, EventArgs e)
        {
            updateSettings();

            setHistoriesToActiveTab();

            tbLast = activeSearchCtl;
        }

        /// <summary>
        /// Refills the find and replace combos of the active panel from the shared histories,
        /// replacing any items already there.
        /// </summary>
        private void setHistoriesToActiveTab()
        {
            if (activeSearchCtl == null || activeSearchCtl.BrabevioFind == null)
            {
                return;
            }

            activeSearchCtl.BrabevioFind.Items.Clear();
            activeSearchCtl.BrabevioFind.Items.AddRange(SearchHistory.ToArray());
            if (activeSearchCtl.BrabevioReplace != null)
            {
                activeSearchCtl.BrabevioReplace.Items.Clear();
                activeSearchCtl.BrabevioReplace.Items.AddRange(ReplaceHistory.ToArray());
            }
        }

        private void frmSearch_Load(object sender, EventArgs e)
        {
        }

        private void ucSearch_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the history most recent first without duplicates: history b, a, c and search text
        /// a become a, b, c; if the text is already first nothing changes and the combo is not
        /// refilled.
        /// </summary>
        private void UpdateFindHistory()
        {
            if (activeSearchCtl.BrabevioFind == null)
            {
                return;
            }

            var sFind = activeSearchCtl.BrabevioFind.Text;
            if (SearchHistory.FirstOrDefault() != sFind)
            {
                if (SearchHistory.Contains(sFind))
                {
                    SearchHistory.Remove(sFind);
                }

                SearchHistory.Insert(0, sFind);
                while (SearchHistory.Count > SearchHISTMAX)
                {
                    SearchHistory.RemoveAt(SearchHistory.Count - 1);
                }

                setHistoriesToActiveTab();
            }
        }

        /// <summary>
        /// Called only from the replace button handlers; moves the replace text to the front of
        /// ReplaceHistory, removing an earlier copy first.
        /// </summary>
        private void UpdateReplaceHistory()
        {
            string sRep = activeSearchCtl.BrabevioReplace.Text;
            if (ReplaceHistory.Contains(sRep))
            {
                ReplaceHistory.Remove(sRep);
            }

            while (ReplaceHistory.Count >= SearchHISTMAX)
            {
                ReplaceHistory.RemoveAt(ReplaceHistory.Count - 1);
            }

            ReplaceHistory.Insert(0, sRep);
        }

        /// <summary>
        /// Every panel's buttons route to the same handlers, which read the state of whichever
        /// panel is active when clicked.
        /// </summary>
        private void setHandler()
        {
            foreach (var w in AllWins)
            {
                if (w.BtnRepAll != null)
                {
                    w.BtnRepAll.Click += btnReplaceAll_Click;
                }

                if (w.BtnRep != null)
                {
                    w.BtnRep.Click += btnReplace_Click;
                }

                if (w.BtnFnd != null)
                {
                    w.BtnFnd.Click += btnFind_Click;
                }

                if (w.BtnClose != null)
                {
                    w.BtnClose.Click += btnClose_Click;
                }
            }
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            UpdateFindHistory();
            UpdateReplaceHistory();
            OnSearchStateChanged(SearchAction.ReplaceAll);
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            UpdateFindHistory();
            UpdateReplaceHistory();
            OnSearchStateChanged(SearchAction.Replace);
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            UpdateFindHistory();
            OnSearchStateChanged(SearchAction.Find);
        }

        /// <summary>
        /// Sends SearchAction.Close first so listeners can end the current search before the window
        /// is hidden.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            OnSearchStateChanged(SearchAction.Close);
            Hide();
            OnSearchClosed();
        }

        private void frmSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as an application shutdown, are not cancelled and close
            // the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                btnClose_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns grid column indices: empty when there is no column combo, no grid or no
        /// selection; with the Alle entry selected, columns listed at indices 2 and 5 give 2 and 5;
        /// otherwise just the selected column's index.
        /// </summary>
        private int[] getSelectedColumnIndices()
        {
            int[] rets;
            if (activeSearchCtl.BrabevioColumns == null || Grid == null)
            {
                rets = new int[0];
            }
            else
            {
                List<int> ret = new List<int>();
                var cCol = activeSearchCtl.BrabevioColumns.SelectedItem as DataGridViewColumn;
                if (cCol == null)
                {
                    return new int[0];
                }

                // Only the placeholder entry stands for all listed columns.
                var isAll = cCol.Equals(allCols);
                var colList = activeSearchCtl.BrabevioColumns.Items.Cast<DataGridViewColumn>()
                    .Where(p => !p.Equals(allCols)).ToList();
                if (isAll)
                {
                    ret.AddRange(colList.Select(p => p.Index));
                }
                else
                {
                    foreach (var c in
                        colList)
                    {
                        if (c.Equals(cCol))
                        {
                            ret.Add(c.Index);
                            break;
                        }
                    }
                }

                rets = ret.ToArray();
            }

            return rets;
        }

        /// <summary>
        /// Builds the event arguments from the active panel; text panels pass their own engine and
        /// combo texts, while the code point panel builds a SearchEngineCodePage from the
        /// characters of its text.
        /// </summary>
        private void OnSearchStateChanged(SearchAction act)
        {
            var args =
                new SearchEventArgs(act, activeSearchCtl.Invert, activeSearchCtl.SearchForw,
                    getSelectedColumnIndices(), activeSearchCtl.Opts,
                    activeSearchCtl.SearchChanged);
            if (activeSearchCtl is ucReplace)
            {
                args.Engine = activeSearchCtl.Engine;
                args.SearchText = activeSearchCtl.BrabevioFind.Text;
                if (activeSearchCtl.BrabevioReplace != null)
                {
                    args.ReplaceText = activeSearchCtl.BrabevioReplace.Text;
                }
            }
            else if (activeSearchCtl is ucSearchCodepage)
            {
                args.SearchText = activeSearchCtl.TxtFnd;
                // With empty code point text no event is raised at all; the warning is shown only
                // for real actions, so closing stays silent.
                if (args.SearchText.exIsNullOrEmpty())
                {
                    if (act != SearchAction.Close)
                    {
                        ExTEMessageBoxIF.ActiveUIFB.ShowWarning("info.SearchEmpty");
                    }

                    return;
                }

                args.Engine = new SearchEngineCodePage(ExTEMessageBoxIF.ActiveUIFB,
                    args.SearchText.ToArray());
            }
            else
            {
                // Any other panel type implementing ISearchWin reaches this throw.
                throw new Exception();
            }

            var handler = SearchStateChanged;
            handler?.Invoke(this, args);
        }

        private void OnSearchClosed()
        {
            var handler = SearchClosed;
            handler?.Invoke(this, EventArgs.Empty);
        }

        private void frmSearch_VisibleChanged(object sender, EventArgs e)
        {
            // On each show, focus goes to the find combo of the active panel and the window is
            // resized to that panel.
            if (Visible)
            {
                Focus();
                tbCContent.TabIndex = 0;
                if (activeSearchCtl != null && activeSearchCtl.BrabevioFind != null)
                {
                    activeSearchCtl.BrabevioFind.Select();
                }

                adjustSize();
            }
        }

        /// <summary>
        /// If tbLast is null, the current value of the settings field, possibly null, is pushed to
        /// every panel.
        /// </summary>
        private void updateSettings()
        {
            if (tbLast != null)
            {
                settings = tbLast.Settings;
            }

            foreach (var ctl in AllWins)
            {
                if (ctl != null)
                {
                    ctl.Settings = settings;
                }
            }
        }

        /// <summary>
        /// Runs on every current cell change of the grid and once after each Grid assignment,
        /// keeping the column selection, replace field and buttons in step with the grid.
        /// </summary>
        private void hCellChg(object o, EventArgs e)
        {
            updateActiveColumn();
            updateTextFields();

            ucReplace.updateButtons();
            ucSearch.updateButtons();
        }
    }
}
