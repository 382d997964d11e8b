/*
 * Filters grid rows by running FilterTermBase matching with the constructor's priority selection,
 * language pair and terms.
 */
namespace Telvinia.TE.DataSource {
  using System.Data;

  using Telvinia.Data.Base;

  public class FilterTrmEmpty : FilterTermBase {
    public FilterTrmEmpty(PrioritySelectionIF pri, CulPair cp, TermiCollIF terms)
      : base(pri, cp, terms, false) {
    }

    public override bool lineDelegate(DataRow row) {
      return getMatches(row).AnyEmptyTerm;
    }
  }
}
