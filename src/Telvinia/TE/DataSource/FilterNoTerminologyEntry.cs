/*
 * Row filter built on FilterTermBase whose per-row predicate returns the SrcEmptyTraced flag of
 * getMatches for that row.
 */
using System.Data;
using Telvinia.Data.Base;
using Telvinia.TE.Ops;
namespace Telvinia.TE.DataSource;

public class FilterNoTerminologyEntry : FilterTermBase
{
    public FilterNoTerminologyEntry(PrioritySelectionIF pri, CulPair cp, TermiCollIF terms)
        : base(pri, cp, terms, false)
    {
    }

    public override bool lineDelegate(DataRow row)
    {
        return getMatches(row, null).SrcEmptyTraced;
    }
}
