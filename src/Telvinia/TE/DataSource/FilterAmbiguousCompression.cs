/*
 * Builds a dialog-free filter that matches rows for which getAmb returns true. The filter holds no
 * state of its own.
 */
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterAmbComp: AbsBulkFilterDelegateNoForm
    {
        public BulkFilterAmbComp() : base(FilterBits.AmbiguousCompression, "mnuViewFilterAmbiguousCompression"){}

        protected override void PrepareFilter()
        { Delegate = new FilterAmbiguousCompression(); }
    }

    public class FilterAmbiguousCompression : IFilter
    {
        public FilterAmbiguousCompression()
        {}

        public override bool lineDelegate(DataRow row)
        {  return row.getAmb();  }

    }
}
