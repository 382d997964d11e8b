/*
 * Shows the current data source's context-information entries in a dockable document window, using
 * a virtual-mode grid. The grid keeps no values itself: cell values and row heights are read from
 * and written to a DataRowCacheCtx, which is built when a data source is loaded. The cache's
 * CacheChanged event is routed to hCtCacheChg, which resizes and repaints the grid whenever
 * entries change. Entries are added or removed from the grid's context menu, and files can be
 * imported through a file dialog, the Tools menu item or a file drop. Selected rows can be dragged
 * out as a list of ids. Update reacts to window notifications: it rebuilds the cache and columns
 * on load, commits or cancels edits, and saves and restores the current cell around PREP_AUTOTRANS
 * and POST_AUTOTRANS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Forms;
using Telvinia.TE.Ops;
using Telvinia.TE;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;

namespace Telvinia.TE.Client
{
    public class WindowContextInformation : UIForms.TE.Window
    {
        /// <summary>
        /// Data format name under which dragged rows are offered, as a List&lt;int&gt; of their
        /// "id" cell values; a drop target must ask for this same name to read them.
        /// </summary>
        public const string DRAG_CONTEXTINFO = "INTERNAL_CONTEXTINFO";

        /// <summary>
        /// File count above which an import first asks for confirmation: 31 found files prompt, 30
        /// import directly.
        /// </summary>
        private const int MAXIMPORTFILES = 30;

        private readonly DataGridView dgvContextInformation;
        /// <summary>
        /// Set only in Update when a data source supporting context information is loaded, and set
        /// to null otherwise; the grid value and height handlers read through it.
        /// </summary>
        private DataRowCacheCtx cacheCtx;
        /// <summary>
        /// Drag threshold around the last row-header mouse-down; Rectangle.Empty means no drag is
        /// armed.
        /// </summary>
        private Rectangle dragrect_ = Rectangle.Empty;
        /// <summary>
        /// Cell saved by PREP_AUTOTRANS and reselected by POST_AUTOTRANS.
        /// </summary>
        private DataGridViewCell curcellpos_;
        private readonly ToolStripMenuItem mnuContextInfo;
        private readonly ToolStripMenuItem mnuContextInfoImport;

        public WindowContextInformation(SessionIF session) : base(session, "WindowContextInformation")
        {
            SuspendLayout();

            this.dgvContextInformation = new Telvinia.TE.Forms.CnPDataGridView();
               this.dgvContextInformation.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
               this.dgvContextInformation.RowHeadersVisible = true;
               this.dgvContextInformation.AutoSizeRowsMode =
               DataGridViewAutoSizeRowsMode.AllCells;
               this.dgvContextInformation.DefaultCellStyle.WrapMode =
            DataGridViewTriState.True;
               this.dgvContextInformation.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvContextInformation.Dock = DockStyle.Fill;
            this.dgvContextInformation.Name = "dgvContextInformation";
            this.dgvContextInformation.TabIndex = 0;
            this.Controls.Add(this.dgvContextInformation);

            this.dgvContextInformation.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#CBDCE1");
            // Columns are created by CreateColumns once a data source is loaded, not from a data
            // source binding.
            this.dgvContextInformation.AutoGenerateColumns = false;
            this.dgvContextInformation.AllowUserToAddRows = false;
            this.dgvContextInformation.AllowUserToDeleteRows = false;
            this.dgvContextInformation.ShowCellToolTips = false;
            // In virtual mode, values and row heights come from the CellValueNeeded/Pushed and
            // RowHeightInfo handlers below.
            this.dgvContextInformation.VirtualMode = true;
            // Accepts file drops; which drops are actually taken is decided in DragEnter and
            // DragDrop.
            this.dgvContextInformation.AllowDrop = true;

            this.dgvContextInformation.DataError +=
                Statics.HandleDataError;
            this.dgvContextInformation.CellValueNeeded +=
                this.HandleGridContextInfoCellValueNeeded;
            this.dgvContextInformation.CellValuePushed +=
                this.HandleGridContextInfoCellValuePushed;
            this.dgvContextInformation.RowHeightInfoNeeded +=
                this.HandleGridContextInfoRowHeightInfoNeeded;
            this.dgvContextInformation.RowHeightInfoPushed +=
                this.HandleGridContextInfoRowHeightInfoPushed;
            this.dgvContextInformation.CurrentCellChanged +=
                this.HandleGridContextInfoCurrentCellChanged;
            this.dgvContextInformation.MouseDown += this.HandleGridContextInfoMouseDown;
            this.dgvContextInformation.MouseMove += this.HandleGridContextInfoMouseMove;
            this.dgvContextInformation.DragDrop += this.HandleGridContextInfoDragDrop;
            this.dgvContextInformation.DragOver += this.HandleGridContextInfoDragOver;
            this.dgvContextInformation.DragEnter += this.HandleGridContextInfoDragEnter;

            this.CreateContextInfoContextMenu();

            this.DockAreas = DockAreas.Document;
            this.TabText = "Context Information";
            this.Text = "Context Information";
            this.ResumeLayout(false);

            this.mnuContextInfo = new ToolStripMenuItem("Context Information");
            this.mnuContextInfo.Name = "mnuContextInfo";

            this.mnuContextInfoImport = new ToolStripMenuItem("Import Files...");
            this.mnuContextInfoImport.Name = "mnuContextInfoImport";
            this.mnuContextInfoImport.Click += this.HandleContextInfoImportClick;

            this.mnuContextInfo.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mnuContextInfoImport
            });


            // Stays disabled until Update loads a data source that supports context information.
            this.mnuContextInfo.Enabled = false;
            LanguageTexts.DefaultTexts.LocalizeToolstripItem(this.mnuContextInfo,
                "WindowContextInformation");

            this.CloseButton = false;
        }

        #region Overrides

        public override bool CanActivate
        {
            get { return true; }
        }

        public override ContextTypes ContextTypes
        {
            get { return ContextTypes.NoneTranslatable; }
        }

        /// <summary>
        /// Equals the cache's filtered row count, because hCtCacheChg and Update copy that count
        /// into the grid.
        /// </summary>
        public override int RecordCount
        {
            get { return this.dgvContextInformation.RowCount; }
        }

        public override int TotalRecords
        {
            get { return dgvContextInformation.RowCount; }
        }

        protected override void UpdateLanguage()
        {
            LanguageTexts.DefaultTexts.LocalizeToolstripItem(this.mnuContextInfo,
                "WindowContextInformation");
            // Each header is looked up by its DataPropertyName, e.g. the title column uses
            // "ContextInformationGrid.title".
            foreach (DataGridViewColumn c in this.dgvContextInformation.Columns)
            {
                string token = $"ContextInformationGrid.{c.DataPropertyName}";
                c.HeaderText = ExLngTxts.ExlngDefTxt(token);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs on each CacheChanged of the cache. It resizes the grid to the filtered row count,
        /// requests fresh heights for every row, repaints, and tells other windows that the record
        /// counts changed.
        /// </summary>
        private void hCtCacheChg()
        {
            this.dgvContextInformation.SuspendLayout();
             this.dgvContextInformation.RowCount = this.cacheCtx.RowCntFiltered;
            // set all row heights
            if (this.dgvContextInformation.RowCount != 0)
            {
                // Passing row 0 with true updates row 0 and every row after it, so
                // RowHeightInfoNeeded fires for all rows; with no rows there is nothing to update.
                this.dgvContextInformation.UpdateRowHeightInfo(0, true);
            }

            this.dgvContextInformation.Invalidate();
             this.dgvContextInformation.ResumeLayout();
            this.Notify(WindowInfo.RECORD_COUNTS_CHANGED);
        }

        private void HandleContextInfoImportClick(object sender, EventArgs e)
        {
            // A null result means the dialog produced no selection, so nothing is imported.
            var files = UIForms.ExFileDialog.I.ShowOpenMulti(this.Session_);
            if (files == null)
            {
                return;
            }

            this.ImportFiles(files);
        }

        private void HandleGridContextInfoDragEnter(object sender, DragEventArgs e)
        {
            // Only file drops give a Copy effect; internal DRAG_CONTEXTINFO drags and any other
            // data get None, so DragDrop is not raised for them.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop)
                ? DragDropEffects.Copy
                : DragDropEffects.None;
        }

        /// <summary>
        /// The effect chosen in DragEnter is kept for the whole drag.
        /// </summary>
        private void HandleGridContextInfoDragOver(object sender, DragEventArgs e)
        {
        }

        private void HandleGridContextInfoDragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            this.ImportFiles(files);
        }

        /// <summary>
        /// Runs in two phases, each behind a modal progress dialog. AsyncSearchFiles first collects
        /// the files to import into FileList, and cancelling there stops the import. After the
        /// count check, AsyncStoreFiles stores that list into the data source's context
        /// information.
        /// </summary>
        private void ImportFiles(ICollection<string> files)
        {
            var asf = new AsyncSearchFiles(files);
            var d = new PGWDialogwKey(asf, "WindowContextInformation.SearchFiles");
            d.DoWorkerAndWait();
            if (d.Cancelled)
            {
                return;
            }

            if (asf.FileList.Count > MAXIMPORTFILES &&
                !ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("Import",
                    "WindowContextInformation.AskImportFiles",
                    asf.FileList.Count))
            {
                return;
            }

            var ctxinfo = this.DS_.GetContextInformation();

            this.dgvContextInformation.SuspendLayout();

            // Detached while storing so that stored entries do not resync the grid one by one; it
            // is reattached afterwards and hCtCacheChg is called once.
            this.cacheCtx.CacheChanged -= this.hCtCacheChg;
            new PGWDialogwKey(
                    new AsyncStoreFiles(ctxinfo, asf.FileList),
                    "WindowContextInformation.ImportFiles")
                .DoWorkerAndWait();
            this.cacheCtx.CacheChanged += this.hCtCacheChg;

            this.hCtCacheChg();

            this.dgvContextInformation.ResumeLayout();
        }

        private void HandleGridContextInfoMouseMove(object sender, MouseEventArgs e)
        {
            // Only a drag with the left button held can start a row drag.
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
            {
                return;
            }

            // Empty means the press was not on a row header, so moving the mouse starts no drag.
            if (this.dragrect_ == Rectangle.Empty)
            {
                return;
            }

            // The drag starts once the pointer leaves the threshold rectangle. Each selected row
            // contributes its "id" cell, which must hold an int for the cast to succeed.
            if (this.dragrect_.Contains(e.Location) == false)
            {
                var ids = new List<int>();
                foreach (DataGridViewRow r in this.dgvContextInformation.SelectedRows)
                {
                    ids.Add((int)r.Cells["id"].Value);
                }

                var dragdata = new DataObject();
                dragdata.SetData(DRAG_CONTEXTINFO, ids);

                // Link is the only effect offered, so a target has to accept Link for the drop to
                // happen.
                this.dgvContextInformation.DoDragDrop(dragdata, DragDropEffects.Link);
            }
        }

        private void HandleGridContextInfoMouseDown(object sender, MouseEventArgs e)
        {
            // Only a press on a row header arms a drag; any other press clears it, so dragging
            // inside cells keeps its normal selection behaviour.
            if (this.dgvContextInformation.HitTest(e.X, e.Y).Type !=
                DataGridViewHitTestType.RowHeader)
            {
                this.dragrect_ = Rectangle.Empty;
                return;
            }

            // The rectangle is centred on the press point, e.g. a 4x4 DragSize at (100,50) gives
            // (98,48,4,4).
            Size dragSize = SystemInformation.DragSize;

            this.dragrect_ = new Rectangle(
                e.X - dragSize.Width / 2,
                e.Y - dragSize.Height / 2,
                dragSize.Width,
                dragSize.Height);
        }

        /// <summary>
        /// Builds the grid's right-click menu: clipboard commands, a separator, then add and remove
        /// entry. The last argument of each item is its name, which localization uses.
        /// </summary>
        private void CreateContextInfoContextMenu()
        {
            var cm = new ContextMenuStrip();
            cm.Name = "contextinfoMenu";

            cm.AddTSMI("&Cut", Resources.Resources.ImageCut16x16, this.Cut, "Cut");
            cm.AddTSMI("&Copy", Resources.Resources.ImageCopy16x16, this.Copy, "Copy");
            cm.AddTSMI("&Paste", Resources.Resources.ImagePaste16x16, this.Paste, "Paste");

            cm.AddTSS("SepAddEntry");

            cm.AddTSMI("Add &Entry", this.HandleAddEntryItemClick, "AddEntry");
            cm.AddTSMI("Remove &Entry", this.HandleRemoveEntryItemClick, "RemoveEntry");

            cm.Opened += this.HandleGridContextInfoContextMenuOpened;

            this.dgvContextInformation.ContextMenuStrip = cm;
        }

        /// <summary>
        /// Texts are localized every time the menu opens, so a language change shows up without
        /// rebuilding the menu.
        /// </summary>
        private void HandleGridContextInfoContextMenuOpened(object sender, EventArgs e)
        {
            var cms = this.dgvContextInformation.ContextMenuStrip;
            LanguageTexts.DefaultTexts.LocalizeToolstrip(cms, cms.Name);
        }

        /// <summary>
        /// Creates a new content entry and stores it in the data source. The new row is taken to be
        /// the last grid row, RowCount - 1; its height is refreshed and it becomes current, keeping
        /// the current column or using column 0 if no cell was current.
        /// </summary>
        private void HandleAddEntryItemClick()
        {
            ContentStream cs = this.DS_.GetContextInformation().CreateContent();
            this.DS_.GetContextInformation().StoreContent(cs);
            // set row height
            this.dgvContextInformation.UpdateRowHeightInfo(
                this.dgvContextInformation.RowCount - 1, false);

            this.dgvContextInformation.CurrentCell =
                this.dgvContextInformation[
                    this.dgvContextInformation.CurrentCell?.ColumnIndex ?? 0,
                    this.dgvContextInformation.RowCount - 1];
        }

        /// <summary>
        /// Deletes the entry in the current row. Each reference key whose list contains the entry's
        /// id is found. Confirmation is asked only once, at the first match, and declining removes
        /// nothing. Each matching reference is removed and announced, and then the content itself
        /// is removed. An entry with no references is removed without asking.
        /// </summary>
        private void HandleRemoveEntryItemClick()
        {
            if (this.dgvContextInformation.CurrentCell == null)
            {
                return;
            }

            // The "id" column is read-only and typed int, which this cast relies on.
            int ctxid = (int)this.dgvContextInformation.CurrentRow.Cells["id"].Value;
            CtxInfoAbs cia = this.DS_.GetContextInformation();
            bool ask = false;
            foreach (KeyValuePair<int, List<int>> kvp in cia.GetContentReferences())
            {
                if (kvp.Value.Contains(ctxid))
                {
                    if (ask == false)
                    {
                        ask = true;
                        if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("TODO", "WindowContextInformation.AskDeleteRefs"))
                        {
                            return;
                        }
                    }

                    cia.RemoveContentReference(kvp.Key, ctxid);
                    this.Notify(WindowInfo.CONTEXTINFORMATION_REF_CHANGED, ctxid, null);
                }
            }

            cia.RemoveContent(ctxid);
        }

        /// <summary>
        /// A notification is sent when a cell becomes current, and also when the grid has been
        /// emptied. A null current cell in a grid that still has rows is not reported.
        /// </summary>
        private void HandleGridContextInfoCurrentCellChanged(object sender, EventArgs e)
        {
            if (this.dgvContextInformation.CurrentCell != null)
            {
                this.Notify(
                    WindowInfo.CONTEXTINFORMATION_CURRENT_CELL_CHANGED,
                    this.dgvContextInformation.CurrentCellAddress,
                    this.dgvContextInformation.CurrentCell);
                return;
            }

            if (this.dgvContextInformation.RowCount == 0)
            {
                this.Notify(
                    WindowInfo.CONTEXTINFORMATION_CURRENT_CELL_CHANGED,
                    this.dgvContextInformation.CurrentCellAddress,
                    this.dgvContextInformation.CurrentCell);
            }
        }

        /// <summary>
        /// Rebuilds the columns only when a data source exists. A column's position is passed
        /// straight as the index into the cache row by the value handlers, so reordering these
        /// columns changes which row field each one shows and edits.
        /// </summary>
        private void CreateColumns()
        {
            if (this.hasDS == false)
            {
                return;
            }

            this.dgvContextInformation.Columns.Clear();

            DataGridViewColumn c;

            // Read-only key column; dragging and removing rows read their id from here.
            c = new
                TETextBoxColumn("id", "ID", false, false);
            c.ReadOnly = true;
            c.HeaderText = ExLngTxts.ExlngDefTxt("ContextInformationGrid.id");
            c.DataPropertyName = "id";
            c.ValueType = typeof(int);
            this.dgvContextInformation.Columns.Add(c);

            c = new TETextBoxColumn("datatype", "Type", false, false);
            c.DataPropertyName = "datatype";
            c.ValueType = typeof(string);
            c.HeaderText = ExLngTxts.ExlngDefTxt("ContextInformationGrid.datatype");
            ((TETextBoxColumn)c).Multiline = false;
            ((TETextBoxColumn)c).MaxInputLength = 255;
            this.dgvContextInformation.Columns.Add(c);

            c = new TETextBoxColumn("title", "Title", false, false);
            c.DataPropertyName = "title";
            c.HeaderText = ExLngTxts.ExlngDefTxt("ContextInformationGrid.title");
            c.ValueType = typeof(string);
            ((TETextBoxColumn)c).Multiline = false;
            ((TETextBoxColumn)c).MaxInputLength = 255;
            this.dgvContextInformation.Columns.Add(c);

            c = new TETextBoxColumn("description", "Description", false, false);
            c.DataPropertyName = "description";
            c.HeaderText = ExLngTxts.ExlngDefTxt("ContextInformationGrid.description");
            c.ValueType = typeof(string);
            this.dgvContextInformation.Columns.Add(c);

            // Read-only flag column whose name starts with an underscore; it is filled from the
            // cache row like the others.
            c = new DataGridViewCheckBoxColumn(false);
            c.Name = "_hascontent";
            c.HeaderText = string.Format(ExLngTxts.ExlngDefTxt("ContextInformationGrid._hascontent"));
            c.ReadOnly = true;
            c.DataPropertyName = "_hascontent";
            c.ValueType = typeof(bool);
            this.dgvContextInformation.Columns.Add(c);
        }

        private void HandleGridContextInfoRowHeightInfoPushed(object sender,
            DataGridViewRowHeightInfoPushedEventArgs e)
        {
            // Grid row numbers index the filtered row list, so the height is stored on the cache
            // row that the grid row shows.
            this.cacheCtx.SetRowHeight(this.cacheCtx.RowsFiltered[e.RowIndex], e.Height);
            e.Handled = true;
        }

        private void HandleGridContextInfoRowHeightInfoNeeded(object sender,
            DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Rows past the filtered count keep the grid's default height.
            if (e.RowIndex >= this.cacheCtx.RowCntFiltered)
            {
                return;
            }

            e.Height = this.cacheCtx.GetRowHeight(this.cacheCtx.getRowFiltered(e.RowIndex));
        }

        /// <summary>
        /// Writes an edited value into the cache row. A value equal to the old one is ignored, so
        /// no change notification is sent; otherwise other windows get the old and new values.
        /// </summary>
        private void HandleGridContextInfoCellValuePushed(object sender,
            DataGridViewCellValueEventArgs e)
        {
            CtxRow r = this.cacheCtx.getRowFiltered(e.RowIndex);
            object oldvalue = r[e.ColumnIndex];

            if (oldvalue.Equals(e.Value))
            {
                return;
            }

            r[e.ColumnIndex] = e.Value;
            this.Notify(WindowInfo.CONTEXTINFORMATION_REF_CHANGED, oldvalue, e.Value);
        }

        private void HandleGridContextInfoCellValueNeeded(object sender,
            DataGridViewCellValueEventArgs e)
        {
            // Rows past the filtered count are left without a value.
            if (e.RowIndex >= this.cacheCtx.RowCntFiltered)
            {
                return;
            }

            e.Value = this.cacheCtx.getRowFiltered(e.RowIndex)[e.ColumnIndex];
        }

        #endregion

        /// <summary>
        /// Puts the context-information menu under a Tools menu: the item goes at position 0 and a
        /// separator goes at -1.
        /// </summary>
        public override Dictionary<ToolStripItem, List<MenuItemEntry>> GetMenu()
        {
            var dctmi = new Dictionary<ToolStripItem, List<MenuItemEntry>>();
            var l = new List<MenuItemEntry>();

            ToolStripItem ftsi =
                new ToolStripMenuItem(ExLngTxts.ExlngDefTxt(@"frmMain.mnuTools"));
            ftsi.Name = "mnuTools";


            l.Add(new MenuItemEntry(0, this.mnuContextInfo,
                new MenuEntry(false, false, false, false, false)));
            l.Add(new MenuItemEntry(-1, new ToolStripSeparator() {Name = "anyname012345"},
                MenuEntry.All));

            dctmi.Add(ftsi, l);
            return dctmi;
        }

        public override void UpdateMenuStates()
        {
            // The menu is enabled only while a data source is loaded and a cache exists, matching
            // the state Update sets on load.
            bool f = (this.hasDS && this.cacheCtx != null);
            this.mnuContextInfo.Enabled = f;
        }

        /// <summary>
        /// Builds the expanded view. Context information is attached only when the data source
        /// supports it; otherwise the control is returned without it.
        /// </summary>
        public override ExpandControl GetExpandControl()
        {
            var esc = new ExpandedStreamCell();

            if (this.hasDS && this.DS_.SupportsContextInformation)
            {
                esc.ContextInformation = this.DS_.GetContextInformation();
            }

            esc.Name = "ExpandedStreamCell";
            esc.Dock = DockStyle.Fill;
            ExLngTxts.LocalizeControl(esc);
            return esc;
        }

        public override void Update(string name, WindowInfo info, params object[] data)
        {
            switch (info)
            {
                case WindowInfo.DS_NEW_LOADED:
                case WindowInfo.OnEndOpeningDataSource:
                    // Without a data source, or with one lacking context information, the grid is
                    // emptied, the cache is dropped, and the grid and menu are disabled.
                    if (this.hasDS == false || this.DS_.SupportsContextInformation == false)
                    {
                        this.dgvContextInformation.Rows.Clear();
                        this.cacheCtx = null;
                        this.mnuContextInfo.Enabled = false;
                        this.dgvContextInformation.Enabled = false;
                        return;
                    }

                    this.dgvContextInformation.SuspendLayout();
                    this.dgvContextInformation.DefaultCellStyle.Font =
                        this.Ini_.Cols.BuildIniFont(this.SrcCul);
                    this.dgvContextInformation.Enabled = true;

                    this.mnuContextInfo.Enabled = true;

                    // Load Context Information
                    this.cacheCtx = new DataRowCacheCtx
                        (this.DS_.GetContextInformation().GetAllContent());
                    this.CreateColumns();

                    this.dgvContextInformation.RowCount =
                        this.cacheCtx.RowCntFiltered;
                    // From here on, every cache change resyncs the grid through hCtCacheChg.
                    this.cacheCtx.CacheChanged += this.hCtCacheChg;

                    this.dgvContextInformation.ResumeLayout();
                    break;

                case WindowInfo.SAVINGDATA:
                    // Ends any open edit so the value is pushed to the cache through
                    // CellValuePushed before the data is saved.
                    this.dgvContextInformation.EndEdit();
                    break;

                case WindowInfo.REFRESH:
                    this.dgvContextInformation.Invalidate();
                    break;

                case WindowInfo.PREP_AUTOTRANS:
                    // The open edit is discarded and the current cell cleared, after remembering
                    // it in curcellpos_.
                    this.dgvContextInformation.CancelEdit();
                    this.curcellpos_ = this.dgvContextInformation.CurrentCell;
                    this.dgvContextInformation.CurrentCell = null;
                    break;

                case WindowInfo.POST_AUTOTRANS:
                    try
                    {
                        // The saved cell may no longer be valid in the grid; any exception is
                        // ignored, and the grid is left without a current cell.
                        this.dgvContextInformation.CurrentCell = this.curcellpos_;
                    }
                    catch (Exception)
                    {
                    }

                    break;
            }
        }
    }
}
