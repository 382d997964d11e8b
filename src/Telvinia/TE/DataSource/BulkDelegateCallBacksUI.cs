/*
 * Overrides the base callbacks so that the row, count and filter members go through the cache's
 * filtered accessors, while the data source comes straight from the session.
 */
using System.Collections.Generic;
using System.Data;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public class BulkDelegateCallBacksUI : BulkDelegateCallBacksBase
    {
        public BulkDelegateCallBacksUI(SessionIF s, TranslationMemoryIF tm) : base(s, tm)
        {}

        /// <summary>
        /// getRow and RowCount both use the filtered accessors, so a loop bounded by RowCount
        /// matches getRow. Each member casts Cache, so a cache of any other type throws
        /// InvalidCastException.
        /// </summary>
        public override DataRow getRow(int rowi) { return ((DataRowCacheBase<int, DataTable, DataRow>)Cache).getRowFiltered(rowi); }
        public override void ClearFilters() { ((DataRowCacheBase<int, DataTable, DataRow>)Cache).ClearFilters(); }
        public override int RowCount { get { return ((DataRowCacheBase<int, DataTable, DataRow>)Cache).RowCntFiltered; } }
        public override List<FilterAbs<DataRow>> Filters { get { return ((DataRowCacheBase<int, DataTable, DataRow>)Cache).Filters; } }
        public override bool HasFilters { get { return ((DataRowCacheBase<int, DataTable, DataRow>)Cache).HasFilters; } }
        public override DSIF DS { get { return Session.DS; } }
    }
}
