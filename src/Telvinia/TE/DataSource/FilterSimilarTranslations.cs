using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Data;

namespace Telvinia.TE.DataSource
{
  public class FilterSimilarTranslations : IFilter
  {
    private readonly CulPair cp;

    public FilterSimilarTranslations(CulPair cp)
    {
      this.cp = cp;
    }

    private Dictionary<string, object> getSrcDic()
    {
      return null;
    }

    public override List<DataRow> ApplyFilter(PrgSinkIF ps, List<DataRow> rows)
    {
      var srcTorow = new Dictionary<string, object>();
      var trgTorow = new Dictionary<string, DataRow>();
      //List strings of Similar Translations will be stored in this list in order
      // to return it in the end of the method 
      var result = new List<DataRow>();
      ps.Reset(rows.Count * 2);
      //we add src sentances with the same translation in one hash with ssrc, in
      //case two sentancse have the same src and different tgt, the value will be set to bool true
      foreach (var row in rows)
      {
        if (ps.CancellationPending) { return null; }
        ps.Inc();
        var srctrg = row.getTxtsTT(cp);
        if (srcTorow.ContainsKey(srctrg.Src))
        {
          if (srcTorow[srctrg.Src] is string && !srcTorow[srctrg.Src].Equals(srctrg.Tgt))
            srcTorow[srctrg.Src] = true;
        }
        else
          srcTorow.Add(srctrg.Src, srctrg.Tgt);
      }
      //now for each src text, which includes another text, we check the value of the hashtable
      foreach (var row in rows)
      {
        if (ps.CancellationPending) { return null; }
        ps.Inc();
        var srcTrg = row.getTxtsTT(cp);
        if (srcTorow[srcTrg.Src] is bool && !result.Contains(row))
        {
          result.Add(row);
        }
        //when two different which should have the same translation are found, they will be stored in a hash
        //and then compared in case another sentence contains this translation
        if (trgTorow.ContainsKey(srcTrg.Tgt))
        {
          var trgtorow = trgTorow[srcTrg.Tgt];
          if (!trgtorow.getTxtTT(cp.Src).Equals(srcTrg.Src))
          {
            if (!result.Contains(row))
              result.Add(row);
            if (!result.Contains(trgtorow))
              result.Add(trgtorow);
          }
        }
        else
          trgTorow.Add(srcTrg.Tgt, row);
      }
      return result;
    }
    public override bool lineDelegate(DataRow row)
    {
      throw new System.NotImplementedException("ApplyFilter must be called");
    }
  }
}
