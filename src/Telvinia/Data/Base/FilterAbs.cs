/*
 * Base for row filters: ApplyFilter keeps the rows that lineDelegate accepts, in their input
 * order, and reports progress to an optional sink.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base;

public abstract class FilterAbs<T>
{
    public abstract bool lineDelegate(T row);

    public virtual List<T> ApplyFilter(PrgSinkIF ps, List<T> rowstofilter)
    {
        List<T> filtered = new List<T>();
        if (ps != null)
        {
            ps.Reset(rowstofilter.Count);
        }
        foreach (T item in rowstofilter)
        {
            if (ps != null)
            {
                ps.Inc();
                // Progress is counted before the cancel check; a cancel returns null rather than a
                // partial list.
                if (ps.CancellationPending)
                {
                    return null;
                }
            }
            if (lineDelegate(item))
            {
                filtered.Add(item);
            }
        }
        return filtered;
    }
}
