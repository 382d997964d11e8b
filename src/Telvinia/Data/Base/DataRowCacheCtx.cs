/*
 * Serves CtxTbl rows through the shared row cache. Rows are keyed by int, and each property is
 * read by indexing the row with the column name. The cache rebuilds through UpdateCache when the
 * table raises RowAdded or RowRemed; column changes are not tracked.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base;

public class DataRowCacheCtx : DataRowCacheBase<int, CtxTbl, CtxRow>
{
    public DataRowCacheCtx(CtxTbl tbl)
        : base(tbl, new ColDefGrp(), "id", false)
    {
    }

    public override IEnumerable<CtxRow> RowsAllDyn => RowsAll;

    protected override List<CtxRow> RowsAll => Tbl.RowsAllDyn;

    protected override List<string> Columns2 => Tbl.Cols;

    public override object getProp(CtxRow r, string s)
    {
        return r[s];
    }

    public override bool KeyEQ(int k1, int k2)
    {
        return k1 == k2;
    }

    /// <summary>
    /// Indexes straight into the table's row list, so an out-of-range index throws.
    /// </summary>
    public override CtxRow NoToRow(int rowi)
    {
        return RowsAll[rowi];
    }

    protected override bool Untranslatable(CtxRow row)
    {
        return false;
    }

    protected override IComparer<CtxRow> CreateSorter(string field, SortOrderEnum order, bool xmlCt)
    {
        // Multiplying by -1 reverses every comparison for descending order.
        int mul = order == SortOrderEnum.Descending ? -1 : 1;
        // Comparer.Default sorts null first and throws unless the values implement IComparable.
        return Comparer<CtxRow>.Create((x, y) => mul * System.Collections.Comparer.Default.Compare(getProp(x, field), getProp(y, field)));
    }

    protected override IComparer<CtxRow> CreateSorterMisc(System.Collections.IComparer belneren, string field, SortOrderEnum order, bool xmlCt)
    {
        throw new System.NotSupportedException();
    }

    protected override void EnHookColChg()
    {
    }

    protected override void EnHookRowChg()
    {
        Tbl.RowAdded += RowAdded;
    }

    protected override void EnHookRowDel()
    {
        Tbl.RowRemed += RowDeleted;
    }

    protected override void UnHookColChg()
    {
    }

    private void RowChanged(RowCol rc, object v)
    {
    }

    private void RowAdded(CtxRow r)
    {
        UpdateCache();
    }

    private void RowDeleted(CtxRow r)
    {
        // The deleted row's cached height is dropped before the cache is rebuilt.
        if (rowheights.ContainsKey(r))
        {
            rowheights.Remove(r);
        }
        UpdateCache();
    }
}
