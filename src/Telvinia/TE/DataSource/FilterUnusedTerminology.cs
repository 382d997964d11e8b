/*
 * Keeps a row when AnyNrmEmptyMatches is true and doNrms is set, or AnyMatchedNon is true and
 * doNons is set. With both flags false, no row is kept.
 */
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
  public class FilterUnusedTerminology : FilterTermBase
  {
    private readonly bool doNons;
    private readonly bool doNrms;

    public FilterUnusedTerminology(PrioritySelectionIF pri, CulPair cp, TermiCollIF terms,
      bool doComposedCover, bool filternotwords, bool filterunused, bool useMulti, int tc, int cc)
      : base(pri, cp, terms, doComposedCover, useMulti, tc, cc)
    {
      doNons = filternotwords;
      doNrms = filterunused;
    }

    public override bool lineDelegate(DataRow row)
    {
      var matches = getMatches(row, null);
      return (doNrms && matches.AnyNrmEmptyMatches) ||
             (doNons && matches.AnyMatchedNon);
    }
  }
}
