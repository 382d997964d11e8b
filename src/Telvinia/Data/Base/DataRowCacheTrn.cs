/*
 * Binds the base cache to a DataTable whose rows are keyed by the int column named RowKey. Table
 * events drive updates: an added or deleted row triggers a full rebuild, a changed row is filtered
 * again on its own when gDynFilter says so, and removing a column drops its text filter. Columns
 * are the table's columns followed by the ColDefs.Misc names. Comparers for column and misc
 * sorting are defined here too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Telvinia.Data.Base {
    public class DataRowCacheTrn : DataRowCacheBase<int, DataTable, DataRow> {
        public static object GETPROP(DataRow r, string s) { return r.getVal(s); }
        public override bool KeyEQ(int k1, int k2) { return k1 == k2; }
        protected override void EnHookRowDel() { Tbl.RowDeleted += new DataRowChangeEventHandler(RowDeleted); }
        protected override void EnHookRowChg() { Tbl.RowChanged += new DataRowChangeEventHandler(RowChanged); }
        protected override void EnHookColChg() { Tbl.Columns.CollectionChanged += CollectionChanged; }
        protected override void UnHookColChg() { Tbl.Columns.CollectionChanged -= CollectionChanged; }
        public override DataRow NoToRow(int rowi) { return Tbl.Rows[rowi]; }

        /// <summary>
        /// Select() builds a new array on each call, so changes the base makes to RowsAll affect
        /// only that copy.
        /// </summary>
        protected override List<DataRow> RowsAll { get { return Tbl.Select().ToList(); } }
        /// <summary>
        /// Rebuilt on each read; it needs a non-null ColDefs for the Misc names.
        /// </summary>
        protected override List<string> Columns2 { get { return Tbl.Columns.Cast<DataColumn>().Select(p => p.ColumnName).ToList().Concat(ColDefs.Misc.Select(p => p.Name).ToList()).ToList(); } }
        /// <summary>
        /// Asked on each cell change; true makes the changed row be filtered again at once.
        /// </summary>
        public Func<bool> gDynFilter { get; }

        public DataRowCacheTrn(DataTable table, ColDefGrp cds, string rowkey, Func<bool> gDynFilter, bool showuntranslatable = false)
            : base(table, cds, rowkey, showuntranslatable) {
            // Set only after the base constructor has attached the hooks and run the first
            // rebuild.
            this.gDynFilter = gDynFilter;
        }

        /// <summary>
        /// Only a column removal matters. Its text filter is removed, which triggers a rebuild.
        /// </summary>
        private void CollectionChanged(object sender, CollectionChangeEventArgs e) {
            if (e.Action == CollectionChangeAction.Remove) {
                string fieldarg = ((DataColumn)e.Element).ColumnName;
                if (GetColumnFilter(fieldarg) != null) { RemoveFilter(fieldarg); }
            }
        }

        /// <summary>
        /// A live enumeration of Tbl.Rows, used by the base to build the raw key map.
        /// </summary>
        public override IEnumerable<DataRow> RowsAllDyn { get { return Tbl.Rows.Cast<DataRow>(); } }

        /// <summary>
        /// Drops the stored height of the deleted row, then rebuilds.
        /// </summary>
        private void RowDeleted(object sender, DataRowChangeEventArgs e) {
            if (e.Action == DataRowAction.Delete) {
                if (rowheights.ContainsKey(e.Row)) { rowheights.Remove(e.Row); }
                UpdateCache();
            }
        }

        /// <summary>
        /// Add triggers a full rebuild, and Change filters again only the affected row when
        /// gDynFilter allows it. Other actions are ignored.
        /// </summary>
        private void RowChanged(object sender, DataRowChangeEventArgs e) {
            if (e.Action == DataRowAction.Add) {
                UpdateCache();
            } else if (e.Action == DataRowAction.Change) {
                if (gDynFilter.Invoke()) { reApplyFilter(e.Row); }
            }
        }

        protected override bool Untranslatable(DataRow row) {
            // Tables without a "translatable" column hide nothing.
            return row.Table.Columns.Contains("translatable") && !row.getTranslatable();
        }

        public override object getProp(DataRow r, string s) { return r.getVal(s); }
        protected override IComparer<DataRow> CreateSorter(string field, SortOrderEnum order, bool xmlCt) {
            return new DataRowSorter(field, order, xmlCt);
        }
        protected override IComparer<DataRow> CreateSorterMisc(System.Collections.IComparer belneren, string field, SortOrderEnum order, bool xmlCt) {
            return new DataRowSorterMisc(field, order, xmlCt, belneren);
        }
    }

    /// <summary>
    /// Holds the column name, the direction, and whether cell text is converted using the row's
    /// content type before comparing.
    /// </summary>
    internal abstract class DataRowSorterBase : IComparer<DataRow> {
        public DataRowSorterBase(string index, SortOrderEnum direction, bool specialcontenttype) {
            this.index = index;
            Dirr = direction;
            XMLCT = specialcontenttype;
        }
        public abstract int Compare(DataRow x, DataRow y);
        /// <summary>Gets a string representing the name and flag image of the culture of the column.</summary>
        public string index { get; private set; }
        public SortOrderEnum Dirr { get; private set; }
        public bool XMLCT { get; private set; }
    }

    internal class DataRowSorterMisc : DataRowSorterBase {
        private readonly System.Collections.IComparer belneren;
        /// <summary>
        /// Gives 1 for ascending and -1 for descending, which flips the result of the inner
        /// comparer.
        /// </summary>
        public int mul { get { return Dirr == SortOrderEnum.Ascending ? 1 : -1; } }
        public DataRowSorterMisc(string index, SortOrderEnum direction, bool specialcontenttype, System.Collections.IComparer belneren)
            : base(index, direction, specialcontenttype) {
            this.belneren = belneren;
        }
        /// <summary>
        /// Compares the misc values of the two rows under the column name, using the supplied
        /// non-generic comparer.
        /// </summary>
        public override int Compare(DataRow x, DataRow y) { return mul * belneren.Compare(x.getMsc().getVal(index), y.getMsc().getVal(index)); }
    }

    /// <summary>Compares DataRow objects by the column specified in
    /// the constructor.
    /// <para/>See https://msdn.microsoft.com/en-us/library/system.collections.icomparer(v=vs.110).aspx</summary>
    internal class DataRowSorter : DataRowSorterBase {
        public DataRowSorter(string index, SortOrderEnum direction, bool specialcontenttype) : base(index, direction, specialcontenttype) { }

        /// <summary>Initial sorting method.</summary>
        /// <param name="x">First object to be compared.</param>
        /// <param name="y">Second object to be compared.</param>
        /// <returns>Number describing how the objects behave in regards to each other.</returns>
        public override int Compare(DataRow x, DataRow y) {
            object l, r;
            // Each cell is converted with its own row's content type; a cell that is not a string
            // reaches the converter as null through the as cast.
            if (XMLCT) {
                l = StringOpsXML.TagXMLToTelviniaFF(x.getCT(), x[index] as string);
                r = StringOpsXML.TagXMLToTelviniaFF(y.getCT(), y[index] as string);
            } else {
                l = x[index];
                r = y[index];
            }

            IComparable cobjx = l as IComparable, cobjy = r as IComparable;
            // A value that is not comparable sorts before a comparable one in ascending order.
            // Example: x null and y "a" gives c = 0 - 1 = -1, and descending gives 1; two missing
            // values give 0.
            if (cobjx == null || cobjy == null) {
                int c = (cobjx == null ? 0 : 1) - (cobjy == null ? 0 : 1);
                return Dirr == SortOrderEnum.Ascending ? c : -c;
            }
            // Descending order swaps the operands rather than negating the result.
            return Dirr == SortOrderEnum.Ascending ? cobjx.CompareTo(cobjy) : cobjy.CompareTo(cobjx);
        }
    }
}
