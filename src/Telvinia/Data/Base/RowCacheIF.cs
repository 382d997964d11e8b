/*
 * Defines a row cache that is generic in key, table and row types. Its only member is
 * RowsFiltered, a List of rows.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface RowCacheIF<TKey, tbl, row>
    {
        List<row> RowsFiltered { get; }

    }
}
