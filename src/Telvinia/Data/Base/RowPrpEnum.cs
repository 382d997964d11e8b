/*
 * Names per-row properties, from rowid and path through the original file name and row number, the
 * separator and ignored columns. The values are implicit and start with rowid at 0.
 */
namespace Telvinia.Data.Base
{
    public enum RowPrpEnum
    {
        rowid,
        path,
        tiacat,
        tiasubs,
        tiarefs,
        tag,
        ctx,
        image,
        hasimage,
        script,
        hasscript,

        sheetrow,
        sheetrowsplit,

        oID,
        oTyp,
        oName,
        pName,
        r,
        c,
        p,
        oriFilename,
        oriRowNo,
        Separator,
        ignoredCols,
    }
}
