/*
 * Shows, for the cell selected in the translation grid, the items compressed together with it, in
 * a read-only virtual-mode grid that can be docked or floated. Update receives selection and
 * window changes, stores the selected cell and calls manager.CancelAndStart. The manager was given
 * hElapsed as a callback, which leads to UpdateCompressInfo; that reads the row id and hands it to
 * the worker. hWrk fetches a ComprTbl, hFin stores it in cache and sets RowCount, and the grid
 * then pulls each value through hDGVValNeed. The context menu uncompresses one item or all of
 * them, notifies other windows of the changed rows, and reloads the list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Telvinia.UIForms.TE;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms;
using Telvinia.Resources;
using Telvinia.TE.Forms;

namespace Telvinia.TE.Client
{
    public class WindowCompressionInfo : Window
    {
        /// <summary>
        /// Last table returned by the worker, indexed by grid row in hDGVValNeed and the menu
        /// handlers; a null result leaves the previous table in place.
        /// </summary>
        private ComprTbl cache;
        /// <summary>
        /// Last selected cell from the translation grid; it stays null until a Select update
        /// supplies one, and both UpdateCompressInfo and the menu handlers check it.
        /// </summary>
        private DataGridViewCell cell;

        private readonly CnPDataGridView dgvCompressionInfo;
        private Window curWin;

        private readonly ContextMenuStrip ctxMenu;
        private readonly Updater<int, ComprTbl> worker;
        private readonly updaterManager<int, ComprTbl> manager;

        /// <summary>
        /// Calls the supplied factory on every access, so it returns whatever window the factory
        /// yields at that moment.
        /// </summary>
        public WindowTranslation wt => wtg();

        /// <summary>
        /// Returns a WindowTranslation object.
        /// </summary>
        private Func<WindowTranslation> wtg { get; }

        /// <summary>
        /// Heights read by the RowHeightInfoNeeded handler; a row whose index is beyond this list
        /// keeps the grid's default height.
        /// </summary>
        private readonly List<int> rowHeights = new List<int>();

        public WindowCompressionInfo(SessionIF session, Func<WindowTranslation> wtg)
        :base(session, "WindowCompressionInfo")
        {
            this.wtg = wtg;

            // In virtual mode with no data source, the grid stores no cell values; hDGVValNeed
            // supplies each value on demand from cache.
            dgvCompressionInfo = new CnPDataGridView() {VirtualMode = true,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                ColumnHeadersHeightSizeMode
                = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                ReadOnly = true,
                Dock = DockStyle.Fill,
                RowHeadersVisible = false,
                TabIndex = 0, CausesValidation = false};

            dgvCompressionInfo.AlternatingRowsDefaultCellStyle.BackColor
            = SystemColors.Control;

            dgvCompressionInfo.DefaultCellStyle.WrapMode
            = DataGridViewTriState.False;

            dgvCompressionInfo.CellValueNeeded += hDGVValNeed;
            dgvCompressionInfo.CellFormatting
            += hDGVFormat;

            dgvCompressionInfo.RowHeightInfoNeeded +=
                dgvCompressionInfo_RowHeightInfoNeeded;

            dgvCompressionInfo.MouseClick += dgvCompressionDetail_MouseClick;

            DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;

            base.TabText = nameof(WindowCompressionInfo);
            Text
            = nameof(WindowCompressionInfo);
            ClientSize = new Size(292, 271);
            Controls.Add(dgvCompressionInfo);

            ctxMenu = new ContextMenuStrip
            {
                Name = "ContextMenuCompressionDetail"
            };

            var m1 = new ToolStripMenuItem("Exclude text from compression")
            {
                Name = "mnuContextMenuExcludeEntry"
            };

            m1.Click += mi1_Click;
            ctxMenu.Items.Add(m1);

            var m2 = new ToolStripMenuItem("Uncompress all texts")
            {
                Name = "mnuContextMenuExcludeAllEntries"
            };

            m2.Click += mi2_Click;
            ctxMenu.Items.Add(m2);

            Telvinia.Resources.LanguageTexts.DefaultTexts.LocalizeToolstrip(ctxMenu, Name);


            // hWrk turns a row id into a table, hFin receives that table, and hErr receives an
            // exception thrown during the work.
            worker = new Updater<int, ComprTbl>(hWrk, hFin, hErr);

            // Update's CancelAndStart calls go through this manager, which also receives the
            // docking state and hElapsed as its callback.
            manager = new updaterManager<int, ComprTbl>(this, hElapsed,
            noDockPanel, IsDocked, worker);
        }

        #region Events

        public override bool CanActivate => false;

        public override ContextTypes ContextTypes => ContextTypes.None;

        protected override void UpdateLanguage(
        )
        {
        }

        private void dgvCompressionInfo_RowHeightInfoNeeded(
        object sender, DataGridViewRowHeightInfoNeededEventArgs e
        )
        {
            if (e.RowIndex < rowHeights.Count) {
                e.Height = rowHeights[e.RowIndex];
            }
        }

        private void dgvCompressionDetail_MouseClick(object sender,
        MouseEventArgs e
        )
        {
            if (e.Button != MouseButtons.Right) {
                return;
            }

            // Only right-clicks that land on a data cell open the menu; clicks on headers or empty
            // space are ignored.
            DataGridView.HitTestInfo hit = dgvCompressionInfo.HitTest(e.X, e.Y);

            if (hit.Type != DataGridViewHitTestType.Cell) {
                return;
            }

            // Making the clicked cell current lets mi1_Click and mi2_Click read the clicked row
            // from CurrentCellAddress.Y.
            dgvCompressionInfo.CurrentCell
            = dgvCompressionInfo[hit.ColumnIndex, hit.RowIndex];

            // Row 0 cannot be excluded on its own. For example, with 3 rows, right-clicking row 0
            // disables only "Exclude", while any other row enables both items. With one row or
            // none, both items are disabled.
            if (dgvCompressionInfo.RowCount > 1) {
                ctxMenu.Items[0].Enabled = hit.RowIndex != 0;
                ctxMenu.Items[1].Enabled = true;
            }
            else {
                ctxMenu.Items[0].Enabled = false;
                ctxMenu.Items[1].Enabled = false;
            }

            ctxMenu.Show(dgvCompressionInfo, new Point(e.X, e.Y));
        }

        private void mi1_Click(object sender, EventArgs e)
        {
            // Uncompressing is refused while other clients are connected, and a localized message
            // is shown by its key instead.
            if (ExDSDBIF.hasConnectedClients(DB_)) {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("WindowCompressionInfo.OtherUsersConnected");
                return;
            }

            int trnID = cache[dgvCompressionInfo.CurrentCellAddress.Y].getTrnIDInt();

            // Cache-changed handling in the translation window is switched off while the database
            // rewrites rows, then switched back on before other windows are told about the changed
            // rows.
            wt.SuspendCacheChanged = true;
            List<DataRow> rows = DB_.UncompressItem(trnID);

            wt.SuspendCacheChanged = false;
            Notify(WindowInfo.UpdateTranslationRows,
            rows
            );

            // Reloads the list for the same selected cell so that the excluded item disappears.
            if (cell != null) {
                UpdateCompressInfo();
            }
        }

        private void mi2_Click(object sender, EventArgs e)
        {
            if (ExDSDBIF.hasConnectedClients(DB_)) {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("WindowCompressionInfo.OtherUsersConnected");
                return;
            }

            int trnID = cache[dgvCompressionInfo.CurrentCellAddress.Y].getTrnIDInt();
            wt.SuspendCacheChanged = true;

            // Unlike UncompressItem, this uncompresses every item grouped with trnID, and the
            // changed rows are passed on in the same way.
            List<DataRow> rows = DB_.UncompressItems(trnID);

            wt.SuspendCacheChanged = false;
            Notify(WindowInfo.UpdateTranslationRows,
            rows
            );

            if (cell != null) {
                UpdateCompressInfo();
            }
        }

        private void hDGVFormat(object sender,
        DataGridViewCellFormattingEventArgs e)
        {
            if (dgvCompressionInfo.Columns[e.ColumnIndex].Name == "Font") {
                // A null value in the Font column is shown as an empty string.
                e.Value = e.Value?.ToString() ?? "";
            }
        }

        private void hDGVValNeed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Guards against the grid asking for a row before any table has loaded or after a
            // smaller one replaced it.
            if (cache == null || e.RowIndex >= cache.RowCnt) {
                return; //Empty Row. Should never happen
            }

            ComprRow row = cache[e.RowIndex];

            // Misc values sit in one container stored in the table's last column. For example, if
            // cache.Cols has 5 entries, grid columns 0–3 are read by name from the row, and
            // columns 4 and above come from getMsc().
            if (e.ColumnIndex > cache.Cols.Count - 2) //Misc-cols are on the last column
            {
                e.Value = row.getMsc()
                .getVal(dgvCompressionInfo.Columns[e.ColumnIndex]
                .Name); //Misc-columns
            }
            else {
                e.Value = row[dgvCompressionInfo.Columns[e.ColumnIndex].Name];
                //Standard-columns
            }
        }

        #endregion Events

        #region Gui-Create

        /// <summary>
        /// Creates a single column
        /// </summary>
        /// <param name="cdef">Column definition</param>
        private void CreateGridCol(ColDef cdef)
        {
            string cname = cdef.Name;

            // Header columns are added by a shared helper and take no culture-specific font.
            if (cdef.isTblHead) {
                ExtDGVColumnAdding.AddDefWinCompr(dgvCompressionInfo, cname, cdef);
                return;
            }

            // Definitions that are neither header columns nor translation columns recognized by
            // isDtaTrn add no column.
            if (cdef.isTblTrn && StringOpsDta.isDtaTrn(cname)) {
                Cul cul = ExCol.getColCul(cname);

                var trnCol = new TETextBoxColumn(cname, cdef.Display, true, true)
                {
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                    Visible = DS_.CulCol.IsVisible(cul), ValueType = cdef.Typ,
                    FillWeight = 40
                };

                // The target culture takes its own configured font; every other culture takes a
                // source font built relative to the target culture.
                trnCol.DefaultCellStyle.Font
                = !cul.Equals(TgtCul)
                ? Ini_.Cols.BuildIniFontSource(cul, TgtCul)
                //special cases the added tgt language
                : Ini_.Cols.BuildIniFont(TgtCul);

                dgvCompressionInfo.Columns.Add(trnCol);
            }
        }

        private void CreateGridColumns()
        {
            if (DS_ == null) {
                return;
            }

            // Columns are built in this order: concatenated definitions, then the source-file
            // column, then misc definitions, and the headers are localized last. This keeps the
            // misc columns at the end, where hDGVValNeed's index test expects them.
            dgvCompressionInfo.Columns.Clear();
            ColDefGrp coldefs = DS_.GetTranslationColumns();

            foreach (ColDef cdef in coldefs.conc) {
                CreateGridCol(cdef);
            }

            ExtDGVColumnAdding.AddTxtColSourcFile(dgvCompressionInfo);

            foreach (ColDef cdef in coldefs.Misc) {
                CreateGridCol(cdef);
            }

            ExLngTxts.LocalizeControl(dgvCompressionInfo, "TrnTMGrid");
        }

        #endregion

        #region Thread

        private void hElapsed()
        {
            UpdateCompressInfo();
        }

        private void UpdateCompressInfo()
        {
            if (cell == null) {
                return;
            }

            // No loading happens while the window is hidden or its dock state is unknown.
            if (DockState == WeifenLuo.WinFormsUI.Docking.DockState.Hidden
            || DockState == WeifenLuo.WinFormsUI.Docking.DockState.Unknown) {
                return;
            }

            // Loads only when a data source is open and the stored cell belongs to the grid named
            // "dgvTranslation".
            if (!hasDS || cell?.DataGridView?.Name != "dgvTranslation") {
                //if there is no DataSource loaded do not try to fill window
                return;
            }

            // The "id" cell of the selected row is cast straight to int and used as the worker's
            // argument.
            var ID = (int)cell.DataGridView["id", cell.RowIndex].Value;
            dgvCompressionInfo.Rows.Clear();

            worker.RunWorkerAsync(ID);
        }

        private ComprTbl hWrk(int id, PrgSinkIF bw)
        {
            try {
                // A DataSourceException becomes a null result, so hFin keeps the old cache; any
                // other exception is rethrown to the worker.
                return DB_?.GetCompressedItems(id);
            }
            catch (DataSourceException) {
                return null;
            }
            catch (Exception) {
                throw;
            }
        }

        private void hErr(Exception msg)
        {
            dgvCompressionInfo.Rows.Clear();

            // The error text is shown as a single row with the message in its third cell.
            dgvCompressionInfo.Rows.Add(0, null, msg.Message);
        }

        private void hFin(ComprTbl dt)
        {
            if (dt != null) {
                cache = dt;
                // Setting RowCount and refreshing makes the grid request the visible values
                // through hDGVValNeed.
                dgvCompressionInfo.RowCount = cache.RowCnt;
                dgvCompressionInfo.Refresh();
            }
        }

        #endregion

        #region Override

        public override void Update(string name, WindowInfo info,
        params object[] data
        )
        {
            switch (info) {
                case WindowInfo.Init:
                case WindowInfo.UpdateColumns:
                case WindowInfo.OnEndOpeningDataSource:
                    // The grid is reset on every one of these events, but columns are rebuilt only
                    // when a data source is loaded.
                    dgvCompressionInfo.Rows.Clear();
                    dgvCompressionInfo.RowCount = 0;

                    if (hasDS)
                    {
                        CreateGridColumns();
                    }

                    break;

                case WindowInfo.Select: {
                    var updCell = false;

                    // An optional third data item forces a reload even when the same cell is
                    // selected again.
                    if (data.Length > 2) {
                        updCell = (bool)data[2];
                    }

                    //if ActiveDocument is not a Translation the cell param will be null
                    var c = data[1] as DataGridViewCell;

                    if (c == null) {
                        dgvCompressionInfo.Rows.Clear();
                        break;
                    }

                    // Because && binds tighter than ||, this stops for a cell outside the
                    // translation grid, or for the same cell when no reload was forced.
                    if (c.DataGridView.Name != "dgvTranslation" || c == cell
                    && !updCell) {
                        break;
                    }

                    cell = c;
                    manager.CancelAndStart();
                    break;
                }
                case WindowInfo.ShowWindow:
                    // A ShowWindow with no data clears curWin. A translation window triggers a
                    // reload, and any other window empties the list.
                    if (data == null) {
                        curWin = null;
                        break;
                    }

                    curWin = data[0] as Window;

                    if (curWin is WindowTranslation) {
                        manager.CancelAndStart();
                    }
                    else {
                        dgvCompressionInfo.Rows.Clear();
                    }

                    break;
            }
        }

        #endregion
    }
}
