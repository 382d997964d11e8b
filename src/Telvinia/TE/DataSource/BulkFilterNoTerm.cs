/*
 * Bulk filter whose prepared delegate is FilterNoTerminologyEntry, built from MinPri, the cultures
 * of the filter parameters and the session's terminologies.
 */
using Telvinia.Data.Base;
using Telvinia.UIForms;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterNoTerm : BFTrmBase
    {
        public BulkFilterNoTerm() : base(FilterBits.NoTerminology, "mnuViewFilterNoTerminologyEntry") { }
        protected override void PrepareFilter()
        {
            Delegate = new FilterNoTerminologyEntry(MinPri, para.Culs, para.Session.Terminologies);
        }
        
    }
}
