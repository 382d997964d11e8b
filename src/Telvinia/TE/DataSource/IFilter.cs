/*
 * Base for row filters: subclasses supply lineDelegate. ApplyFilter runs it through the inherited
 * FilterAbs path, or through ApplyFilterMulti when multithreading was set in the constructor. The
 * multi path splits rows with BGWMulti and runs one action per part. Each action stores its kept
 * rows in partResults at its own index, and the parts are then joined in part order.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Telvinia.TE.DataSource
{
  public abstract class IFilter : FilterAbs<DataRow>
  {
    /// <summary>
    /// Sized cc per run; each action writes only the slot at its own part index.
    /// </summary>
    List<DataRow>[] partResults;

    private readonly int tc;
    private readonly int cc;
    private readonly bool multithreading;

    public IFilter(bool useMulti, int tc, int cc)
    {
      this.tc = tc; this.cc = cc; this.multithreading = useMulti;
    }

    /// <summary>
    /// This leaves multithreading false, so ApplyFilter always takes the single-threaded path.
    /// </summary>
    public IFilter()
    { }

    public override List<DataRow> ApplyFilter(PrgSinkIF ps, List<DataRow> rowstofilter)
    {
      var sw = new System.Diagnostics.Stopwatch();
      sw.Start();
      var res = multithreading ?
                 ApplyFilterMulti(ps, rowstofilter) :
                 base.ApplyFilter(ps, rowstofilter);
      sw.Stop();
      return res;
    }

    public List<DataRow> ApplyFilterMulti(PrgSinkIF ps, List<DataRow> rowstofilter)
    {
      partResults = new List<DataRow>[cc];
      var bwm = new BGWMulti(tc, cc);
      var tsks = bwm.ItemSplit(rowstofilter);
      var acts = new List<Action>();
      for (var part = 0; part < tsks.Count; part++)
      {
        acts.Add(CreACtion(bwm, part, tsks[part]));
      }
      bwm.Run(ps, rowstofilter.Count, acts);
      // A cancelled run returns null instead of partial results, before any slot is read.
      if (bwm.CancellationPending)
        return null;
      var res = new List<DataRow>();
      for (var part = 0; part < tsks.Count; part++)
      {
        res.AddRange(partResults[part]);
      }
      return res;
    }

    private Action CreACtion(BGWMulti bwm, int ind, List<DataRow> rows)
    {
      // Each action keeps its own part index, so its result lands in the matching slot.
      var k = ind;
      return () => ApplyFilterPartial1(bwm, k, rows);
    }

    protected void ApplyFilterPartial1(BGWMulti bwm, int k, List<DataRow> rows)
    {
      var res = ApplyFilterPartial(bwm, k, rows);
      partResults[k] = res;
    }

    protected List<DataRow> ApplyFilterPartial(BGWMulti bwm, int tr, List<DataRow> rows)
    {
      List<DataRow> res = new List<DataRow>();
      foreach (var row in rows)
      {
        // On cancellation this part yields null; ApplyFilterMulti sees CancellationPending after
        // Run and returns before joining.
        if (bwm.CancellationPending)
          return null;
        if (lineDelegate(row))
          res.Add(row);
      }
      return res;
    }
  }
}
