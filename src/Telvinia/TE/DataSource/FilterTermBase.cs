/*
 * Base for terminology filters. It builds a TermMatcher100 from the selected terminology
 * collection and the priority selection. getMatches returns every match for a row, narrowed by a
 * TrmFilterConced built over the same collection when doComposedCover is set. Subclasses decide
 * per row from these matches.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Data;

namespace Telvinia.TE.DataSource
{
  public abstract class FilterTermBase : IFilter
  {
    private readonly TermMatcherIF termmatcher;

    public TermiCollIF termi { get; private set; }

    public CulPair cp { get; private set; }

    public bool doComposedCover { get; private set; }

    public virtual RelMatchCollIF getMatches(DataRow row, Func<RelMatchPair, bool> f = null)
    {
      var m = termmatcher.getAllMatches(row.getDSP(cp));
      if (doComposedCover)
      {
        m.Filter(new TrmFilterConced(m));
      }
      return m;
    }
    public FilterTermBase(PrioritySelectionIF pri, CulPair cp, TermiCollIF terms,
                          bool doComposedCover) : this(pri, cp, terms, doComposedCover, false, 1, 1)
    { }

    public FilterTermBase(PrioritySelectionIF pri, CulPair cp, TermiCollIF terms,
      bool doComposedCover, bool useMulti, int tc, int cc) : base(useMulti, tc, cc)
    {
      this.termi = terms;
      this.cp = cp;
      termmatcher = new TermMatcher100(termi.Selected.TC, pri);
      this.doComposedCover = doComposedCover;
    }
  }
}
