/*
 * Reads a data source's translations and cultures. CreateTM2 pairs each translation row's content
 * type with the raw texts of the effective cultures and reports progress through ps. getDSCulState
 * checks a chosen source and target culture against the cultures offered for import and returns
 * five flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public static class EXDSIF
  {
    /// <summary>
    /// Erzeugt aus dem Datasource ein Standard-Muster
    /// </summary>
    /// <param name="ds"></param>
    /// <returns></returns>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public static List<KeyValuePair<TEContentType, TxtPair>> CreateTM2(this DataSourceBase ds, PrgSinkIF ps)
    {
      var xdt = ds.GetTranslations(ps);
      // No translations gives null rather than an empty list.
      if (xdt == null)
        return null;

      var t = new List<KeyValuePair<TEContentType, TxtPair>>();
      var culs = new List<Cul>();

      foreach (var p in ds.CulCol.getAllCuls())
        culs.Add(p.Int);

      // Progress is reset to the row count and advanced once per row.
      ps.Reset(xdt.Rows.Count);
      foreach (var row in xdt.Rows)
      {
        ps.Inc();
        t.Add(new KeyValuePair<TEContentType, TxtPair>(
          ((System.Data.DataRow) row).getCT(),
          ((System.Data.DataRow) row).getTxtsRaw(ds.EffCuls)));
      }
      return t;
    }

    public static (bool, bool, bool, bool, bool) getDSCulState(this DSFileIF ds, CulPair cp)
    {
      // The culture pair is read as a SrcTgtPair<Cul> for its source and target.
      return ds.getDSCulState(((SrcTgtPair<Cul>) cp).Src, ((SrcTgtPair<Cul>) cp).Tgt);
    }

    /// <summary>
    /// Liefert: kein Datasource, Quellsprache fehlt, Zielsprache fehlt, neutrale Sprache vorhanden, doppelte Sprachen
    /// </summary>
    public static (bool, bool, bool, bool, bool) getDSCulState(this DSFileIF ds, Cul selSrc, Cul selTgt)
    {
      // With no data source, only the first flag is true.
      if (ds is null)
        return (true, false, false, false, false);

      var culs = ((DSIF) ds).CulCol.getCulsForImport().Select(p => p.Eff).ToList();

      // Compared with the BelnerenCul.ASCIETF comparer; All on an empty list is true, so with no
      // importable cultures both source and target count as missing.
      var srcMissing = culs.All(p => !BelnerenCul.ASCIETF.Equals(p, selSrc));
      var tgtMissing = culs.All(p => !BelnerenCul.ASCIETF.Equals(p, selTgt));
      var hasNeutral = culs.Any(p => p.IsNeutralCulture);

      var hasDuplicates = false;
      // Duplicates use the dictionary's default equality for Cul, not ASCIETF, and the loop stops
      // at the first repeat, e.g. de, en, de gives true at the third entry.
      var seen = new Dictionary<Cul, object>();
      foreach (var c in culs)
      {
        if (seen.ContainsKey(c))
        {
          hasDuplicates = true;
          break;
        }
        seen.Add(c, null);
      }

      return (false, srcMissing, tgtMissing, hasNeutral, hasDuplicates);
    }
  }
}
