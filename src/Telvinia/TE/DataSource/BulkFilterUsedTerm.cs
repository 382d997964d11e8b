/*
 * PrepareFilter builds a FilterUsedTerminology from the inherited MinPri, the culture pair and the
 * session terminologies.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterUsedTerm : BFTrmBase
  {
    public BulkFilterUsedTerm()
      : base(FilterBits.UsedTerminology, "mnuViewFilterUsedTerminology", false) { }

    protected override void PrepareFilter()
    {
      Delegate = new FilterUsedTerminology(MinPri, para.Culs, para.Session.Terminologies);
    }
  }
}
