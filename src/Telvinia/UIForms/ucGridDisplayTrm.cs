/*
 * Runs the grid in virtual mode: it stores no cell values but asks cols for each shown cell of
 * ItemsFlt. update is the one path that rebuilds ItemsFlt from raw, the filter and the active
 * comparer of cmps, then resets the row count. Setting Columns, ItemsRaw or the filter, and
 * clicking a header, all run it. Rows appear only once Columns is set, since CellValueNeeded reads
 * cols.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A titled read-only grid of terms with the columns of a ColDscColl. ItemsRaw are all terms; ItemsFlt those
    /// passing the filter, in the order of the column last clicked (each click on it goes to its next comparer).
    /// evActRow: the current row changed; it waits while tmActRow is held.
    /// </summary>
    public class ucGridDisplayTrm : ucFillPanel
    {
        private readonly DataGridView dgv;
        private readonly DGVCompGrid<TrmIF> cmps = new DGVCompGrid<TrmIF>();
        private ColDscColl<TrmIF> cols;
        private List<TrmIF> raw = new List<TrmIF>();
        private TrmFilterIF filter;

        public ucGridDisplayTrm(string title) : base(false)
        {
            tmActRow = new TokenedEvent(() => evActRow?.Invoke());
            dgv = new DataGridView()
            {
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                Margin = Style.Sizes.pad3,
            };
            // Called for every cell drawn; the row index points into ItemsFlt, which stays in step
            // because update resets RowCount whenever ItemsFlt is replaced.
            dgv.CellValueNeeded += (o, e) => e.Value = cols.List[e.ColumnIndex].getDspVal(ItemsFlt[e.RowIndex]);
            // Any header click, sortable column or not, goes to cmps.Activate; update then
            // re-sorts the filtered list with the comparer now active.
            dgv.ColumnHeaderMouseClick += (o, e) => { cmps.Activate(cols.List[e.ColumnIndex]); update(); };
            dgv.CurrentCellChanged += (o, e) => tmActRow.Raise();
            var lbl = new ucLabelSecHead(title);
            lo.Fill(dgv, new Size(Style.Sizes.widePrt.Width, lbl.exHgtMgn() + Style.Sizes.lbPrt.Height), lbl, dgv);
        }

        public TokenedEvent tmActRow { get; }
        public event Action evActRow;

        [Browsable(false)]
        public ColDscColl<TrmIF> Columns
        {
            get => cols;
            set
            {
                cols = value;
                dgv.Columns.Clear();
                foreach (var c in cols.List)
                {
                    // Image columns get a null NullValue so a term without an image shows an empty
                    // cell rather than the grid's default missing-image icon.
                    DataGridViewColumn dc = c is ColDscImg<TrmIF> ? new DataGridViewImageColumn() { DefaultCellStyle = { NullValue = null } } : new DataGridViewTextBoxColumn();
                    dc.Name = c.ColumnID;
                    dc.HeaderText = c.ColumnHead;
                    dc.FillWeight = c.Weight;
                    // Programmatic mode keeps the grid from sorting on its own; the order comes
                    // only from cmps in update.
                    dc.SortMode = c.isSortable ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                    dgv.Columns.Add(dc);
                }
                // cmps must learn the new columns before update sorts with its active comparer.
                cmps.update(cols.List);
                update();
            }
        }

        [Browsable(false)]
        public List<TrmIF> ItemsRaw { get => raw; set { raw = value ?? new List<TrmIF>(); update(); } }

        public List<TrmIF> ItemsFlt { get; private set; } = new List<TrmIF>();

        public void updateFilter(TrmFilterIF f)
        {
            filter = f;
            update();
        }

        private void update()
        {
            var l = raw.Where(p => filter == null || filter.TestSrc(p)).ToList();
            // With no active comparer, the filtered terms keep the order they have in raw.
            if (cmps.ActBelneren != null) l.Sort(cmps.ActBelneren);
            ItemsFlt = l;
            // Setting RowCount to 0 first drops all existing rows, so the new count builds fresh
            // rows even when it equals the old one; Invalidate then has the cells asked for again.
            dgv.RowCount = 0;
            // Rows are only created once columns exist.
            if (dgv.ColumnCount > 0) dgv.RowCount = ItemsFlt.Count;
            dgv.Invalidate();
        }

        [Browsable(false)]
        public int SelectedIndex => dgv.CurrentCell == null ? -1 : dgv.CurrentCell.RowIndex;

        [Browsable(false)]
        public TrmIF SelectedItem
        {
            // A current row of -1, or an index past ItemsFlt, gives null.
            get => SelectedIndex < 0 || SelectedIndex >= ItemsFlt.Count ? null : ItemsFlt[SelectedIndex];
            set
            {
                var i = ItemsFlt.IndexOf(value);
                // A term not in ItemsFlt, or a grid without columns, clears the current cell.
                // Otherwise the first cell of its row becomes current, which raises
                // CurrentCellChanged and so tmActRow.
                dgv.CurrentCell = i < 0 || dgv.ColumnCount < 1 ? null : dgv[0, i];
            }
        }

        /// <summary>Selects the first of the terms given that is shown.</summary>
        public void trySelect(params TrmIF[] ts)
        {
            // Null entries and filtered-out terms are passed over; if none qualifies, SelectedItem
            // is set to null.
            SelectedItem = ts.FirstOrDefault(p => p != null && ItemsFlt.Contains(p));
        }
    }
}
