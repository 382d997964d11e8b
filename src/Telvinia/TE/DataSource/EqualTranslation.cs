/*
 * Builds a dialog-free filter that matches rows whose Src and Tgt texts, as read by getTxtTT, are
 * equal.
 */
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterEqualTrans : AbsBulkFilterDelegateNoForm
    {
        public BulkFilterEqualTrans() : base(FilterBits.EqualTranslation, "mnuViewFilterEqualTranslation") { }

        protected override void PrepareFilter()
        {
            Delegate = new FilterEqualTranslations(para.Culs);
        }
    }
    public class FilterEqualTranslations : IFilter
    {
        public CulPair cp { get; private set; }
        public FilterEqualTranslations(CulPair cp)
        {
            this.cp = cp;
        }
        /// <summary>
        /// string.Equals compares ordinally and case-sensitively, so texts that differ only in case
        /// do not match.
        /// </summary>
        public override bool lineDelegate(DataRow row)
        { return row.getTxtTT(cp.Src).Equals(row.getTxtTT(cp.Tgt)); }
    }
}
