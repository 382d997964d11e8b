/*
 * Maps each grid column key to its sort-cycle column and tracks the active column. update rebuilds
 * the map and activates the first column. order is read from the asc flag of the active comparer.
 */
using System.Collections.Generic;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms {
  public class DGVCompGrid<T> { readonly Dictionary<string, DGVCompColumn<T>> cmps = new Dictionary<string, DGVCompColumn<T>>();
    public void Clear() { cmps.Clear(); }
    /// <summary>
    /// cmps.Add throws if two descriptors share a ColumnID. A null list only clears the map and
    /// leaves ActCol as it was.
    /// </summary>
    public void update(List<ColDsc<T>> cols) { Clear(); if (cols == null) return; cols.ForEach(p => cmps.Add(p.ColumnID, new DGVCompColumn<T>(p.Cmps))); if (cols.Count > 0) Activate(cols[0]); }
    public ColDsc<T> ActCol { get; private set; }
    public SortOrderEnum order { get { return ActBelneren == null ? SortOrderEnum.None : !ActBelneren.asc ? SortOrderEnum.Descending : SortOrderEnum.Ascending; } }
    public BelnerenAbsInvertible<T> ActBelneren { get { return ActCol == null ? null : cmps[ActCol.ColumnID].Curr; } }
    /// <summary>
    /// Calling this again on the active sortable column advances its cycle and returns the next
    /// comparer. A non-sortable column leaves the active column unchanged.
    /// </summary>
    public BelnerenAbsInvertible<T> Activate(ColDsc<T> s) { if (s.isSortable) { if (ActCol == s) return cmps[ActCol.ColumnID].Next; ActCol = s; } return ActBelneren; } } }
