/*
 * Bulk filter registered under the Digits filter bit and its menu key; once prepared, it tests
 * rows by digit similarity across the cultures of the filter parameters.
 */
using Telvinia.UIForms;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterDigits : AbsBulkFilterDelegate<Form>
    {
        public BulkFilterDigits() :base(Data.Base.FilterBits.Digits, "mnuViewFilterDigits") { }
        protected override void PrepareFilter()
        {
            Delegate = new FilterSimilarity(Data.Base.SimilarityType.Digits, null, null, para.Culs, true);
        }
    }
}
