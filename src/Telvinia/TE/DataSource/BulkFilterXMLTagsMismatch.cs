/*
 * Dialog-free entry under the TagMatch bit. PrepareFilter builds a FilterXMLTagsMismatch for the
 * current culture pair.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterXMLTagsMismatch : AbsBulkFilterDelegateNoForm
  {
    public BulkFilterXMLTagsMismatch() :
      base(FilterBits.TagMatch, "mnuViewFilterTagsMismatch")
    { }

    protected override void PrepareFilter()
    {
      Delegate = new FilterXMLTagsMismatch(para.Culs);
    }
  }
}
