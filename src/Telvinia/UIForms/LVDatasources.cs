/*
 * Wraps a details-mode ListView whose rows are LVIDS items, each either an already imported file
 * (Old, from ImportedFileInfo) or a newly added one (New, carrying a DSFileIF). Callers build rows
 * with CreateLVIOld or CreateLVINew, add them with Add, report progress through hPrg and attach
 * results with SetDS. UpdIcon derives each status icon from the culture pair that CulsG returns,
 * so CulsG must be assigned first.
 */
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.DataSource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class LVDatasources : UserControl
    {
        private IContainer components;
        private ListView lstFiles;
        private ColumnHeader colFile;
        private ColumnHeader colType;
        private ColumnHeader colNoTexts;

        public LVDatasources()
        {
            InitializeComponent();

            lstFiles.Columns[0].Text = ExLngTxts.ExlngDefTxt("frmImportFile.dgvColFile");
            lstFiles.Columns[1].Text = ExLngTxts.ExlngDefTxt("frmImportFile.dgvColType");
            lstFiles.Columns[2].Text = ExLngTxts.ExlngDefTxt("frmImportFile.dgvColNoTexts");

            // The order of images fixes the ImageIndex values used below: 0 check mark, 1 warning,
            // 2 error, 3 the recurring symbol that rows start with.
            var imgList = new ImageList
            {
                ColorDepth = ColorDepth.Depth8Bit,
                ImageSize = new Size(16, 16),
                TransparentColor = Color.Transparent
            };
            imgList.Images.Add(Resources.Misc.check_mark_3_32_green);
            imgList.Images.Add(Resources.Misc.warning_6_32_orange);
            imgList.Images.Add(Resources.Misc.error_6_32_red);
            imgList.Images.Add(Resources.Misc.recurring_appointment_32_gray);
            lstFiles.SmallImageList = imgList;

            // ItemSelectionChanged fires on both selecting and deselecting, so evSelChg
            // subscribers receive the item in either case.
            lstFiles.ItemSelectionChanged += (o, e) => { evSelChg?.Invoke(e.Item); };

        }

        #region PUBLIC


        public List<string> OldFileNamesSel => Selection.Where(p => p.Old).Select(p => p.IFI.FileName).ToList();

        public void RemLI(ListViewItem item) => lstFiles.Items.Remove(item);

        public void UpdLI(ListViewItem item) => UpdLI(item.Index);

        /// <summary>
        /// Repaints only that row's rectangle rather than the whole list.
        /// </summary>
        public void UpdLI(int i) => lstFiles.Invalidate(lstFiles.GetItemRect(i));

        // All old data sources

        public List<ImportedFileInfo> OldDataSourcesAll => allLVI.Where(p => p.Old).Select(p => p.IFI).ToList();

        public List<ImportedFileInfo> OldDataSourcesSel => Selection.Where(p => p.Old).Select(p => p.IFI).ToList();

        public List<DSFileIF> NewDataSourcesAll => allLVI.Where(p => p.New).Select(p => p.DS).ToList();

        public List<DSFileIF> NewDataSourcesAllLoaded => allLVI.Where(p => p.NewLoaded).Select(p => p.DS).ToList();

        public List<DSFileIF> NewDataSourcesSel => Selection.Where(p => p.New).Select(p => p.DS).ToList();


        public List<string> OldFileNamesAll => OldDataSourcesAll.Select(p => p.FileName).ToList();


        public ListViewItem Add(ListViewItem i) => lstFiles.Items.Add(i);

        /// <summary>
        /// Removes rows from the highest index down so that each removal does not shift the indices
        /// still waiting; for example [1, 4] removes 4, then 1. The caller's list is sorted in
        /// place, and each row's rem runs before the row leaves the ListView.
        /// </summary>
        public void Rem(List<int> inds)
        {
            inds.Sort();
            inds.Reverse();
            foreach (var i in inds)
            {
                this[i].rem();
                lstFiles.Items.RemoveAt(i);
            }
        }

        public bool HasNew => NewDataSourcesAll.Count > 0;

        public bool AnyCalculating => allLVI.Any(p => p.NewPending);

        public int SelCnt => lstFiles.SelectedItems.Count;

        public bool HasSel => SelCnt > 0;

        /// <summary>
        /// Returns int.MinValue, not -1, when nothing is selected.
        /// </summary>
        public int FirstInd => HasSel ? lstFiles.SelectedIndices[0] : int.MinValue;

        public event Action<ListViewItem> evSelChg;

        public List<int> SelInds => lstFiles.SelectedIndices.Cast<int>().ToList();

        #endregion

        #region ?

        public void SetDS(int n, DSFileIF ds) => this[n].SetDS(ds);

        public void UpdIcon(int n, int i) => lstFiles.Items[n].ImageIndex = i;

        public void UpdIcon(int n)
        {
            var state = EXDSIF.getDSCulState(this[n].DS, Culs);
            // Priority order: Item1 gives 3; otherwise Item4 or Item5 gives 2; otherwise Item2 or
            // Item3 gives 1; otherwise 0. For example, Item1, Item4 and Item5 false with Item3
            // true gives 1.
            var i = state.Item1 ? 3 : (state.Item4 || state.Item5 ? 2 : (state.Item2 || state.Item3 ? 1 : 0));
            UpdIcon(n, i);
        }

        public void UpdIcons()
        {
            for (int i = 0; i < Count; i++)
                UpdIcon(i);
        }

        #endregion
        #region GET/SET

        public Func<CulPair> CulsG { get; internal set; }

        /// <summary>
        /// Invokes CulsG on every read, so it throws if CulsG is unset and always reflects the
        /// current pair.
        /// </summary>
        public CulPair Culs => CulsG();

        /// <summary>
        /// Uses as, so a row that is not an LVIDS yields null here.
        /// </summary>
        public LVIDS this[int i] => lstFiles.Items[i] as LVIDS;

        public int Count => lstFiles.Items.Count;

        public bool Empty => Count < 1;

        /// <summary>
        /// Casts every row, so it throws if any row added through Add is not an LVIDS.
        /// </summary>
        public IEnumerable<LVIDS> allLVI => lstFiles.Items.Cast<LVIDS>();

        public IEnumerable<LVIDS> Selection => lstFiles.SelectedIndices.Cast<int>().Select(p => this[p]);

        #endregion
        #region INT

        internal void hPrg(int n, int v)
        {
            // The row is repainted only when setPrg returns true.
            if (this[n].setPrg(v))
                UpdLI(n);
        }

        internal LVIDS CreateLVIOld(string fn, ImportedFileInfo ifi)
        {
            var itm = new LVIDS(ifi)
            {
                ImageIndex = 3,
                Text = fn, ToolTipText = fn,
                ForeColor = Color.Gray
            };
            itm.SubItems.AddRange(new[] { ifi.TypeFull, ifi.TextCount.ToString() });
            return itm;
        }

        internal LVIDS CreateLVINew(string fn)
        {
            var itm = new LVIDS()
            {
                ImageIndex = 3,
                Text = fn,
                ToolTipText = fn
            };
            // Placeholder type text shown while the new file is still being analysed.
            itm.SubItems.AddRange(new[] { @"Analyzing...", "", "" });
            return itm;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstFiles = new System.Windows.Forms.ListView();
            this.colFile = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colNoTexts = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstFiles
            // 
            this.lstFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFile,
            this.colType,
            this.colNoTexts});
            this.lstFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFiles.FullRowSelect = true;
            this.lstFiles.GridLines = true;
            this.lstFiles.HideSelection = false;
            this.lstFiles.Location = new System.Drawing.Point(0, 0);
            this.lstFiles.Margin = new System.Windows.Forms.Padding(0);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.ShowItemToolTips = true;
            this.lstFiles.Size = new System.Drawing.Size(769, 615);
            this.lstFiles.TabIndex = 0;
            this.lstFiles.UseCompatibleStateImageBehavior = false;
            this.lstFiles.View = System.Windows.Forms.View.Details;
            // 
            // colFile
            // 
            this.colFile.Text = "File";
            this.colFile.Width = 652;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 139;
            // 
            // colNoTexts
            // 
            this.colNoTexts.Text = "No. of texts";
            this.colNoTexts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colNoTexts.Width = 83;
            // 
            // LVDatasources
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstFiles);
            this.Name = "LVDatasources";
            this.Size = new System.Drawing.Size(769, 615);
            this.ResumeLayout(false);

        }
    }
}
