/*
 * PrepareFilter builds a FilterTrmEmpty from the inherited MinPri, the culture pair and the
 * session terminologies.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterTrmEmpty : BFTrmBase
  {
    public BulkFilterTrmEmpty()
      : base(FilterBits.EmptyterminologyHits, "mnuViewFilterTrmEmpty", false) { }

    protected override void PrepareFilter()
    {
      Delegate = new FilterTrmEmpty(MinPri, para.Culs, para.Session.Terminologies);
    }
  }
}
