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

    protected override void EnHookColChg()
    {
    }

    protected override void EnHookRowChg()
    {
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

    private void RowDeleted(CtxRow r)
    {
        if (rowheights.ContainsKey(r))
        {
            rowheights.Remove(r);
        }
        UpdateCache();
    }
}
