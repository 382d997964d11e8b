/*
 * Shows, in a dockable panel, a virtual-mode grid of translation matches for the cell selected in
 * another window. Update receives notifications from other windows, records the active window and
 * the selected cell, and asks workerManager to start either index 0 (translation grid, searched in
 * the TM) or index 1 (terms grid, searched in the data source). hElapsed then runs UpdForDS or
 * UpdForTrm, which queue an asynchronous request. The worker functions query under a shared lock,
 * and the completion handlers replace matches, recompute rowHeights and set RowCount so the grid
 * pulls values through its virtual-mode events. matches and rowHeights are shared by these
 * handlers and must stay aligned row for row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;
using Telvinia.Drawing.Text;
using WeifenLuo.WinFormsUI.Docking;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Context panel that fills its grid from asynchronous lookups and never takes activation
    /// itself.
    /// </summary>
    public class WindowTranslationMemoryContext : Window
    {
        /// <summary>
        /// Last cells selected in the translation grid and in the terms grid; compared by reference
        /// so a repeated selection starts no new lookup unless forced.
        /// </summary>
        private DataGridViewCell DSCell, TermCell;
        private FontPair fp;
        private Window curWin;
        /// <summary>
        /// Current result rows; null until the first completion handler runs, replaced as a whole
        /// on each result.
        /// </summary>
        private List<SimTrnBase> matches;
        /// <summary>
        /// One height per entry in matches when automatic row height is on, otherwise empty so the
        /// grid keeps its default heights.
        /// </summary>
        private readonly List<int> rowHeights = new List<int>();
        private readonly object m_worklock = new object();
        /// <summary>
        /// Passed to the manager in the order WrkDS, WrkTrm, matching index 0 and 1 in hElapsed and
        /// enableStart.
        /// </summary>
        private readonly Updater<TrnReq, List<SimTrnBase>> WrkTrm, WrkDS;
        internal updaterManager<TrnReq, List<SimTrnBase>> workerManager;
        private CnPDataGridView dgv
        {
            get;
        }

        public WindowTranslationMemoryContext(SessionIF session)
            : base(session, "WindowTranslationMemoryContext")
        {
            // Initialize grid and control properties
            dgv = new CnPDataGridView();
            // In virtual mode the grid stores no values, so RowCount plus matches and rowHeights
            // are the only row state.
            dgv.VirtualMode = true;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.Dock = DockStyle.Fill;
            dgv.RowHeadersVisible = false;
            dgv.TabIndex = 0;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = SystemColors.Control;
            dgv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            dgv.DataError += Statics.HandleDataError;
            dgv.DoubleClick += HandleDoubleClick;
            dgv.CellFormatting += HandleCellFormatting;
            dgv.CellValueNeeded += dgvTranslationMemoryContext_CellValueNeeded;
            dgv.RowHeightInfoNeeded += dgvTranslationMemoryContext_RowHeightInfoNeeded;
            dgv.CellToolTipTextNeeded += HandleGridCellToolTipTextNeeded;

            this.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;

            this.Icon = Resources.Resources.IconWindowTerminology;

            // Sets the proper titles and icons
            this.TabText = "WindowTranslationMemoryContext";
            this.Text = "WindowTranslationMemoryContext";
            this.ClientSize = new Size(292, 271);
            // Create grid
            this.Controls.Add(this.dgv);

            // Each updater gets a worker function, a completion handler and an error handler; the
            // error handlers pass an empty list so the grid clears instead of keeping stale rows.
            WrkTrm = new Updater<TrnReq, List<SimTrnBase>>(hUpdTrm, hCompletionResultTrm, hErrTrm);
            WrkDS = new Updater<TrnReq, List<SimTrnBase>>(hUpdDS, hCompletionResultDS, hErrDS);
            // hElapsed runs the lookup for the selected index and enableStart decides whether it
            // may start.
            workerManager = new updaterManager<TrnReq, List<SimTrnBase>>(this, hElapsed, noDockPanel, enableStart, WrkDS, WrkTrm);
        }

        void HandleGridCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Rows outside matches can exist briefly while RowCount and matches are out of step,
            // so such cells get no tooltip.
            if (matches == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= dgv.RowCount || e.RowIndex >= matches.Count || dgv.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }

            // Only text columns, whose names start with "txt", get formatted tooltip text; all
            // others get an empty string.
            e.ToolTipText = dgv.Columns[e.ColumnIndex].Name.StartsWith("txt") ? ExDGV.getTxtTTFmt(dgv[e.ColumnIndex, e.RowIndex]) : "";
        }

        public override ContextTypes ContextTypes
        {
            get { return ContextTypes.None; }
        }

        public override bool CanActivate
        {
            get { return false; }
        }

        /// <summary>
        /// Updates the UI language
        /// </summary>
        protected override void UpdateLanguage()
        {
            // Updates the tab text and column headers
            SetTitle();
        }

        /// <summary>
        /// Column index selects the element of the match, so column order from SetCultureColumns
        /// must match the layout of a match; out-of-range cells are left empty.
        /// </summary>
        void dgvTranslationMemoryContext_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Prevent errors if rows are deleted after opening the editor
            if (e.RowIndex < matches.Count && e.ColumnIndex < matches[e.RowIndex].Length)
            {
                e.Value = matches[e.RowIndex][e.ColumnIndex];
            }
        }

        /// <summary>
        /// Without an entry for the row the grid keeps its default height.
        /// </summary>
        void dgvTranslationMemoryContext_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Prevent errors if rows are removed after adding
            if (e.RowIndex < rowHeights.Count)
            {
                e.Height = rowHeights[e.RowIndex];
            }
        }

        void HandleCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgv.Columns[e.ColumnIndex].Name == "prob")
            {
                // The value comes from CellValueNeeded, so it is the match element at the "prob"
                // column index.
                int percent = (int)dgv[e.ColumnIndex, e.RowIndex].Value;
                if (percent == 100)
                {
                    e.CellStyle.BackColor = Color.Green;
                }
                else if (percent < 100)
                {
                    // Below 100 the red stays full and green rises with the percentage: 80 gives
                    // (255, 204, 0), 50 gives (255, 127, 0), 0 gives pure red; values above 100
                    // keep the default color.
                    e.CellStyle.BackColor = Color.FromArgb(255, percent * 255 / 100, 0);
                }
                // Element 10 of the match, when true, grays the text of the probability cell.
                if ((bool)matches[e.RowIndex][10])
                {
                    e.CellStyle.ForeColor = Color.DarkGray;
                }
            }
            
        }

        // Sets the tab title and the grid layout for the active window.
        private void SetTitle()
        {
            // Column 1 is "prob"; the translation view shows it, names the TM in the title and
            // hides the whole grid when no TM is available.
            if (curWin is WindowTranslation)
            {
                dgv.Columns[1].Visible = true;
                TabText = ExLngTxts.ExlngDefTxt("WindowTranslationMemoryContext.WindowTranslationMemoryContext") + Resources.S.exFmt(" ({0})", hasTM ? TM.Name : "");
                dgv.Visible = hasTM;
            }
            else if (curWin is WindowTerminologyBase)
            {
                // The terminology view hides the probability column and always shows the grid; for
                // any other window the title and layout stay unchanged.
                dgv.Columns[1].Visible = false;
                TabText = ExLngTxts.ExlngDefTxt("WindowTranslation.WindowContextTranslation");
                dgv.Visible = true;
            }
        }

        /// <summary>
        /// Handles the doubleclick of a cell in the grid.
        /// Fills in the target field and all relevant information.
        /// </summary>
        private void HandleDoubleClick(object sender, EventArgs e)
        {
            // DoubleClick carries no location, so the hit test uses the current cursor position.
            Point p = dgv.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo info = dgv.HitTest(p.X, p.Y);
            // Only a double-click on the target text column sends the cell value and its content
            // type to other windows as a suggestion.
            if (info.Type == DataGridViewHitTestType.Cell)
            {
                // Retrieve cell information
                DataGridViewCell cell = dgv[info.ColumnIndex, info.RowIndex];
                // Only the target text column offers a suggestion
                if (dgv.Columns[info.ColumnIndex].Name.Equals(TgtCul.ColNameText)) Notify(WindowInfo.TargetSuggestion, cell.Value.ToString(), ExDGV.getCT(dgv, cell.RowIndex));
            }
        }

        /// <summary>
        /// Rebuilds all columns for the effective cultures; the order fixes the indexes used
        /// elsewhere, such as 1 for "prob" and 2 for the source culture image column.
        /// </summary>
        private void SetCultureColumns()
        {
            // The same font pair styles the text columns and measures rows in UpdateRowHeights.
            fp = Ini_.Cols.BuildIniFontPair(EffCuls);
            // Clear out columns and rows
            dgv.Rows.Clear();
            dgv.Columns.Clear();
            // Source culture columns
            ExtDGVColumnAdding.AddTMCCol(dgv, "method", "method", 40, DataGridViewTriState.NotSet, false);
            ExtDGVColumnAdding.AddTMCCol(dgv, "prob", "prob", 40, DataGridViewTriState.NotSet, true);
            //colSrcCtryNr
            ExtDGVColumnAdding.AddImgCol(dgv, "sourceculture");
            //colSrcCul
            ExtDGVColumnAdding.AddTeBoxCol(dgv, SrcCul, fp.Src);
            //colTgtCtryNr
            ExtDGVColumnAdding.AddImgCol(dgv, "targetculture");
            //colTgtCul
            ExtDGVColumnAdding.AddTeBoxCol(dgv, TgtCul, fp.Tgt);
            ExtDGVColumnAdding.AddTMCCol(dgv, "project", "project", 80, DataGridViewTriState.NotSet, true);
            ExtDGVColumnAdding.AddTMCCol(dgv, "contenttype", "contenttype", 40, DataGridViewTriState.NotSet, true);
            ExtDGVColumnAdding.AddTMCCol(dgv, "changedate", "changedate", 120, DataGridViewTriState.NotSet, true);
            ExtDGVColumnAdding.AddTMCCol(dgv, "changeid", "changeid", 40, DataGridViewTriState.NotSet, true);

            // Replaces the column header texts with localized ones.
            ExLngTxts.LocalizeControl(dgv, "TrnTMGrid");

        }

        #region Update For Diverses

        #region From DataSource CulTextBox
        private void UpdForDS()
        {
            // An undocked panel skips the lookup entirely.
            if (IsUndocked()) return;
            if (DSCell == null)
            {
                return;
            }
            // Only process if cell which triggered this action is part of the text translations table
            if (!hasDS || !hasTM ||
                DSCell.DataGridView == null || DSCell.DataGridView.Name != "dgvTranslation" || !Rights.CanReadTranslationMemory)
            {
                return;
            }
            // Clear out rows
            dgv.RowCount = 0;
            string stxt = ExDGV.getTxtRawFmt(DSCell, SrcCul);
            // The request carries the raw source text, the cell's content type and the effective
            // cultures.
            WrkDS.RunWorkerAsync(new TrnReq(stxt, ExDGV.getCT(DSCell), EffCuls));
        }

        private List<SimTrnBase> hUpdDS(TrnReq r, PrgSinkIF bw)
        {
            // Both worker functions lock the same object, so a TM search and a term search never
            // run at the same time.
            lock (workerManager)
            {
                return TM.GetSimilarTranslations(bw, r.stxt, r.ct, r.cp, Ini_.ContextWins.USECULONLY, DS_.Filename).Cast<SimTrnBase>().ToList();
            }
        }
        /// <summary>
        /// A failed lookup is shown as an empty result.
        /// </summary>
        private void hErrDS(Exception msg)
        {
            hCompletionResultDS(new List<SimTrnBase>());
        }

        private void hErrTrm(Exception msg)
        {
            hCompletionResultTrm(new List<SimTrnBase>());
        }
        private void hCompletionResultDS(List<SimTrnBase> result)
        {
            if (result != null)
            {
                int n = 0;
                matches = new List<SimTrnBase>();
                // n is compared before it is incremented, so entries for n = 0 to 6 are added and
                // the eighth result breaks the loop, keeping at most seven; each result is cast to
                // SimTrnTM.
                foreach (SimTrnTM t in result)
                {
                    if (n++ > 6) break;
                    matches.Add(t);
                }
                // for virtual mode...
                UpdateRowHeights();
                dgv.RowCount = matches.Count;
                dgv.Refresh();
            }
            // No current cell, so no result row appears selected.
            dgv.CurrentCell = null;
        }
        #endregion

        #region From Terminology Window
        /// <summary>
        /// Unlike the translation path, all term matches are kept without a limit.
        /// </summary>
        private void hCompletionResultTrm(List<SimTrnBase> result)
        {
            matches = result;
            // for virtual mode...
            UpdateRowHeights();
            dgv.RowCount = matches.Count;
            dgv.Refresh();
            // Column 2 is the source culture image column, so the first row gets focus without
            // selecting a text cell.
            dgv.CurrentCell = matches.Count > 0 ? dgv[2, 0] : null;
        }
        private void UpdForTrm()
        {
            if (IsUndocked()) return;
            // Rows are cleared before any check, so an invalid term selection empties the grid.
            dgv.RowCount = 0;
            if (TermCell == null)
            {
                return;
            }

            // Only update if applicable, data sources must exist and
            // the cell has to be part of the terminology table and a TM must be available
            if (!hasDS || TermCell.DataGridView == null ||
                TermCell.DataGridView.Name != "dgvTerms" || !Rights.CanReadTranslationMemory ||
                !Rights.CanReadTerminology)
            {
                return;
            }

            // The source term
            if (TermCell.DataGridView[0, TermCell.RowIndex].Value == null)
            {
                return;
            }
            // The source term is taken from column 0 of the selected terms row.
            string stxt = TermCell.DataGridView[0, TermCell.RowIndex].Value.ToString();
            // The term request carries only the text and the effective cultures, with no content
            // type.
            WrkTrm.RunWorkerAsync(new TrnReq(stxt, EffCuls));
        }

        private List<SimTrnBase> hUpdTrm(TrnReq args, PrgSinkIF bw)
        {
            lock (workerManager)
            {
                return DS_.GetTranslationsMatchingTerm(bw, args.stxt, args.cp).Cast<SimTrnBase>().ToList();
            }
        }
        #endregion
        #endregion

        

        /// <summary>
        /// Computes each row's height from the taller of its source and target text.
        /// </summary>
        private void UpdateRowHeights()
        {
            rowHeights.Clear();
            // With automatic heights off or no matches, rowHeights stays empty and default heights
            // apply.
            if (!UserSet.AutoRowHeight || matches.Count == 0)
            {
                // We show single line, so standard height is sufficient
                return;
            }
            // Only the first RowHeightLines lines are measured: with 3 and a five-line text, just
            // three lines set the height.
            int rows = UserSet.RowHeightLines;
            // A temporary control supplies a Graphics object for text measurement and is disposed
            // with it.
            using (Control c = new Control())
            using (Graphics g = c.CreateGraphics())
            {
                foreach (SimTrnBase csdata in matches)
                {
                    // Calculate the height needed to display the text of the row
                    // Only count the number of lines up to RowHeighLines to
                    // prevent some very large texts from getting a huge height
                    int h = 0;
                    string sstr = csdata.tp.Src;
                    string[] lines = sstr.Split('\n');
                    if (lines.Length > rows)
                    {
                        sstr = string.Join("\n", lines, 0, rows);
                    }
                    // + 2 because of internal padding
                    h = GDI.GetMultilineTextSize(g, fp.Src, sstr, 2).Height;
                    sstr = csdata.tp.Tgt;
                    lines = sstr.Split('\n');
                    if (lines.Length > rows)
                    {
                        sstr = string.Join("\n", lines, 0, rows);
                    }
                    h = Math.Max(h, GDI.GetMultilineTextSize(g, fp.Tgt, sstr, 2).Height);
                    // Eight pixels are added on top of the larger measured height.
                    rowHeights.Add(h + 8);
                }
            }
        }

        /// <summary>
        /// Runs the lookup for the index the manager was started with: 0 for the translation grid,
        /// 1 for the terms grid.
        /// </summary>
        private void hElapsed()
        {
            switch (workerManager.index)
            {
                case 0:
                    UpdForDS();
                    break;
                case 1:
                    UpdForTrm();
                    break;
            }
        }

        private void StartTMUpdateTimer()
        {
            workerManager.Start(0);
        }
        /// <summary>
        /// A lookup may start only while docked, and only when a TM exists for index 0 or
        /// terminology exists for index 1.
        /// </summary>
        private bool enableStart()
        {
            switch (workerManager.index)
            {
                case 0:
                    return IsDocked() && hasTM;
                case 1:
                    return IsDocked() && Trms.hasAnyTermi;
                default:
                    throw null;
            }
        }

        private void StartTermUpdateTimer()
        {
            workerManager.Start(1);
        }

        #region Update Function
        /// <summary>
        /// Keeps the current window and cells up to date and starts the lookup that matches the
        /// active window.
        /// </summary>
        public override void Update(string name, WindowInfo info, params object[] data)
        {
            // Handles update notifications from other windows.
            switch (info)
            {
                case WindowInfo.DataSourceOpened:
                case WindowInfo.OnEndOpeningDataSource:
                case WindowInfo.DataSourceClosed:
                    // Data source events always clear rows; columns and title are rebuilt only
                    // when a data source is present.
                    dgv.Rows.Clear();
                    if (hasDS)
                    {
                        SetCultureColumns();
                        SetTitle();
                    }
                    if (curWin is WindowTranslation && hasDS)
                    {
                        StartTMUpdateTimer();
                    }
                    else if (curWin is WindowTerminologyBase && hasDS)
                    {
                        StartTermUpdateTimer();
                    }
                    break;
                case WindowInfo.SourceCultureSaved:
                case WindowInfo.SourceCultureChanged:
                    if (curWin is WindowTerminologyBase)
                    {
                        SetTitle();
                        StartTermUpdateTimer();
                    }
                    break;
                case WindowInfo.TargetCultureSaved:
                    if (curWin is WindowTranslation)
                    {
                        SetTitle();
                        StartTMUpdateTimer();
                    }
                    break;
                case WindowInfo.CultureViewSaved:
                    if (curWin is WindowTranslation && hasDS)
                    {
                        StartTMUpdateTimer();
                    }
                    else if (curWin is WindowTerminologyBase && hasDS)
                    {
                        StartTermUpdateTimer();
                    }
                    break;
                case WindowInfo.SubWindowActivated:
                    // Null data means no window is active, so the current window is forgotten and
                    // nothing starts.
                    if (data == null)
                    {
                        curWin = null;
                        break;
                    }
                    curWin = data[0] as Window;
                    SetTitle();
                    if (curWin is WindowTranslation)
                    {
                        StartTMUpdateTimer();
                    }
                    else if (curWin is WindowTerminologyBase)
                    {
                        StartTermUpdateTimer();
                    }
                    else if (curWin is WindowTranslationMemory)
                    {
                        // The translation memory window itself gets no context rows.
                        dgv.Rows.Clear();
                    }
                    break;
                case WindowInfo.SourceCellSelected:
                    bool force = false;
                    // An optional third element forces a new lookup even when the same cell is
                    // selected again.
                    if (data.Length > 2) force = (bool)data[2];
                    DataGridViewCell dgvcx = data[1] as DataGridViewCell;
                    if (dgvcx == null)
                    {
                        dgv.Rows.Clear();
                        break;
                    }
                    // Only a selection differing from the stored cell, or a forced one, is stored;
                    // the lookup starts only if the matching window type is active.
                    if (dgvcx.DataGridView.Name == "dgvTranslation" && (dgvcx != DSCell || force))
                    {
                        DSCell = dgvcx;
                        if (curWin is WindowTranslation)
                        {
                            StartTMUpdateTimer();
                        }
                    }
                    else if (dgvcx.DataGridView.Name == "dgvTerms" && (dgvcx != TermCell || force))
                    {
                        TermCell = dgvcx;
                        if (curWin is WindowTerminologyBase)
                        {
                            StartTermUpdateTimer();
                        }
                    }
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Contract for a printable view: show a print dialog, print, and expose the print document
    /// used.
    /// </summary>
    public interface DGViewPrinterIF
    {
        DialogResult ShowPrintDialog();
        void Print();
        System.Drawing.Printing.PrintDocument Document { get; }
    }
}
