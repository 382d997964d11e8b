/*
 * Menu entry for the similar-translations filter. PrepareFilter hands the current culture pair to
 * a new FilterSimilarTranslations without any dialog.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterSimilTrans : AbsBulkFilterDelegateNoForm
  {
    protected override void PrepareFilter()
    {
      Delegate = new FilterSimilarTranslations(para.Culs);
    }

    public BulkFilterSimilTrans() :
      base(FilterBits.SimTranslation, "mnuViewFilterSimTranslation")
    { }
  }
}
