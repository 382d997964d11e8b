/*
 * Bulk filter without a form whose prepared delegate keeps exactly the rows for which getUBelneren
 * returns true; FilterUncompressed is that per-row test.
 */
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterUncompressed : AbsBulkFilterDelegateNoForm
    {
        public BulkFilterUncompressed() : base("mnuViewFilterUncompressed") { }

        protected override void PrepareFilter()
        { Delegate = new FilterUncompressed(); }
    }

    /// <summary>rows taken out of their compression group</summary>
    public class FilterUncompressed : IFilter
    {
        /// <summary>
        /// Only reads the row flag; the row itself is left unchanged.
        /// </summary>
        public override bool lineDelegate(DataRow row)
        { return row.getUBelneren(); }
    }
}
