/*
 * Filters grid rows by the same FilterTermBase matching as FilterTrmEmpty, differing only in the
 * match flag it tests.
 */
namespace Telvinia.TE.DataSource {
  using System.Data;

  using Telvinia.Data.Base;

  public class FilterUsedTerminology : FilterTermBase {
    public FilterUsedTerminology(PrioritySelectionIF pri, CulPair cp, TermiCollIF terms)
      : base(pri, cp, terms, false) {
    }

    public override bool lineDelegate(DataRow row) {
      return getMatches(row).AnyMatchedNrm;
    }
  }
}
