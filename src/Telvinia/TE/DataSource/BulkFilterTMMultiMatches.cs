/*
 * Keeps rows whose source text is the exact source of more than one entry in the loaded
 * translation memory. FilterTMMultiMatchesCache takes the loaded memory once, in its constructor.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Data;
using System.Linq;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterTMMultiMatches : AbsBulkFilterDelegateNoForm
  {
    public BulkFilterTMMultiMatches() : base(FilterBits.None, "mnuViewFilterTMMultiMatches") { }

    protected override void PrepareFilter()
    {
      Delegate = new FilterTMMultiMatchesCache(para.Culs, para.Session.TM, para.Session.DS.Filename);
    }
  }

  public class FilterTMMultiMatchesCache : IFilter
  {
    private readonly string prj;
    private readonly CulPair cp;
    private readonly TMRawCacheIF qtm;

    public FilterTMMultiMatchesCache(CulPair cp, TranslationMemoryIF tm, string filename)
    {
      this.prj = filename;
      this.cp = cp;
      this.qtm = tm.LoadedTM;
    }

    public override bool lineDelegate(DataRow row)
    {
      var st = row.getTxtTT(cp.Src);
      // Every memory row is scanned for each data row, so a text that appears in exactly one entry
      // is not kept.
      return qtm.Rows.Where(p => p.TxtPair.Src == st).ToList().Count > 1;
    }
  }
}
