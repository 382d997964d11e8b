/*
 * Dialog-free entry with no filter bit; it builds a FilterXMLTagHasTag for the current culture
 * pair.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterXMLTagHasTag : AbsBulkFilterDelegateNoForm
  {
    public BulkFilterXMLTagHasTag() :
      base(FilterBits.None, "mnuViewFilterTagsAny")
    { }

    protected override void PrepareFilter()
    {
      Delegate = new FilterXMLTagHasTag(para.Culs);
    }
  }
}
