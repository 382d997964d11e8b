/*
 * Keeps a view of a table's rows for display. It holds the filtered and possibly sorted list
 * RowsFiltered, a map from key to shown index (KeyToRowIndexFlt), a map from key to every row
 * (KeyToRowRaw), and a height for each row. UpdateCache rebuilds all of these from RowsAll and
 * raises CacheChanged. AddFilter, reApplyFilter, Sort, RemoveRow and the new-row methods patch the
 * list and index in place instead. Subclasses supply rows, columns, property access, sorters and
 * event hooks; the constructor calls the hooks and the first rebuild, so these overrides run
 * before the subclass constructor body.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
    public abstract class DataRowCacheBase<TKey, tbl, row>: IDisposable, RowCacheIF<TKey, tbl, row> {
        /// <summary>
        /// Height of each row object. A row gets minimumheight the first time it is shown, and
        /// entries are never set below the minimum.
        /// </summary>
        protected Dictionary<row, int> rowheights = new Dictionary<row, int>();
        /// <summary>
        /// Shown index of the row added by AddNewRow; CommitNewRow and CancelNewRow set it to -1.
        /// </summary>
        private int newrowindex;
        private int minimumheight = 26;

        /// <summary>
        /// When null, rows keep table order. It is kept so that each UpdateCache sorts again after
        /// rebuilding.
        /// </summary>
        private IComparer<row> sorter;
        protected List<FilterAbs<row>> filters = new List<FilterAbs<row>>();
        private bool showuntranslatable;
        protected abstract void EnHookRowDel();
        protected abstract void EnHookRowChg();
        protected abstract void EnHookColChg();
        protected abstract void UnHookColChg();
        protected abstract List<row> RowsAll { get; }
        protected abstract List<string> Columns2 { get; }
        protected List<string> Columns { get; private set; }

        protected abstract IComparer<row> CreateSorter(string field, SortOrderEnum order, bool xmlCt);
        protected abstract IComparer<row> CreateSorterMisc(System.Collections.IComparer belneren, string field, SortOrderEnum order, bool xmlCt);
        /// <summary>
        /// Reads the column named by RowKey and casts it; a value of another type throws
        /// InvalidCastException.
        /// </summary>
        protected virtual TKey getKey(row r) { return (TKey)getProp(r, RowKey); }
        /// <summary>
        /// Holds every row from RowsAllDyn, hidden ones included; two rows with the same key make
        /// Add throw.
        /// </summary>
        private SortedDictionary<TKey, row> KeyToRowRaw { get; set; } = new SortedDictionary<TKey, row>();

        public DataRowCacheBase(tbl table, ColDefGrp cds, string rowkey, bool showuntranslatable) {
            this.showuntranslatable = showuntranslatable;
            ColDefs = cds;
            Tbl = table;
            RowKey = rowkey;
            updKeyToRowRaw();
            Columns = Columns2;
            // Without a table no hooks are attached and UpdateCache returns at once, leaving
            // KeyToRowIndexFlt null.
            if (Tbl != null) {
                EnHookColChg();
                EnHookRowDel();
                EnHookRowChg();
            }

            try { UpdateCache(); } catch (Exception) { throw; }
        }
        public abstract object getProp(row r, string s);
        /// <summary>Retrieves the value in column cn from the shown row ri.</summary>
        public object getProp(int ri, string cn) { return getProp(RowsFiltered[ri], cn); }
        /// <summary>Retrieves the value in column ci from the shown row ri.</summary>
        public virtual object getProp(int ri, int ci) { return getProp(ri, Columns2[ci]); }
        public abstract bool KeyEQ(TKey k1, TKey k2);
        public int RowCntFiltered { get { return Tbl == null ? 0 : RowsFiltered.Count; } }
        public string RowKey { get; private set; }
        /// <summary>
        /// With untranslatable rows hidden and a "translatable" column present, only rows whose
        /// value casts to true are counted. Example: 10 rows, 3 of them false, gives 7.
        /// </summary>
        public int TotalLength { get { return Tbl == null ? 0 : (showuntranslatable ? RowsAll.Count
            : (Columns2.Contains("translatable") ? RowsAll.Count(p => (bool)getProp(p, "translatable")) : RowsAll.Count)); } }
        public List<row> RowsFiltered { get; private set; }
        /// <summary>
        /// Runs a linear Contains for each row, so the cost grows with the shown count times the
        /// total count.
        /// </summary>
        public List<row> RowsHidden { get { return RowsAllDyn.Where(p => !RowsFiltered.Contains(p)).ToList(); } }
        public abstract IEnumerable<row> RowsAllDyn { get; }
        public row getRowFiltered(int i) { return RowsFiltered[i]; }
        /// <summary>
        /// Returns default for an index past the end; a negative index still throws.
        /// </summary>
        public row getRowFilteredSafe(int i) {
            if (i >= RowsFiltered.Count) {
                return default(row);
            }
            return RowsFiltered[i];
        }
        public abstract row NoToRow(int rowi);

        private SortedDictionary<TKey, int> KeyToRowIndexFlt { get; set; }
        /// <summary>
        /// Throws NullReferenceException while the index map is still null, which is the case when
        /// there is no table and no filter has been added.
        /// </summary>
        public bool isShownKey(TKey k) { return KeyToRowIndexFlt.ContainsKey(k); }
        public int KeyToIndexShown(TKey k) { return KeyToRowIndexFlt[k]; }
        /// <summary>
        /// Throws KeyNotFoundException for an unknown key; hidden rows are found as well.
        /// </summary>
        public row IDToRow(TKey k) { return KeyToRowRaw[k]; }
        public bool HasFilters { get { return filters.Count != 0; } }

        public int MinimumHeight {
            get { return minimumheight; }
            // Raises existing heights to the new minimum and never lowers them. Example: going
            // from 26 to 40 lifts a row at 30 to 40 and leaves a row at 50 as it is.
            set {
                if (value <= 0) {
                    throw new ArgumentException("minimum height cannot be smaller than 1");
                }
                minimumheight = value;
                // Loops over a copy of the keys so that the assignments do not touch the
                // collection being enumerated.
                foreach (row r in new List<row>(rowheights.Keys)) { rowheights[r] = Math.Max(rowheights[r], value); }
            }
        }

        public bool InAddition { get; private set; }
        public bool IsSorted { get { return sorter != null; } }
        public bool ShowUntranslatable {
            get { return showuntranslatable; }
            set {
                // An unchanged value skips the rebuild.
                if (value == showuntranslatable) { return; }
                showuntranslatable = value;
                UpdateCache();
            }
        }
        public event Action CacheChanged;

        public int FilterCount { get { return filters.Count; } }
        protected abstract bool Untranslatable(row p0);

        public List<FilterAbs<row>> Filters { get { return new List<FilterAbs<row>>(filters); } }

        public tbl Tbl { get; private set; }
        public ColDefGrp ColDefs { get; private set; }

        /// <summary>
        /// Full rebuild. It removes untranslatable rows in place from the list passed in, chains
        /// the filters, sorts, refreshes both key maps, adds heights for rows shown for the first
        /// time, and indexes each shown row by position.
        /// </summary>
        protected void UpdateCache(List<row> rows) {
            if (KeyToRowIndexFlt == null) {
                KeyToRowIndexFlt = new SortedDictionary<TKey, int>();
            }
            KeyToRowIndexFlt.Clear();
            if (!showuntranslatable) {
                rows.RemoveAll(Untranslatable);
            }
            updFilteredRows(rows);
            // Sorting must come before indexing so that stored indices match the sorted positions.
            if (sorter != null) RowsFiltered.Sort(sorter);
            updKeyToRowRaw();
            for (int rowcnt = 0; rowcnt < RowCntFiltered; rowcnt++) {
                if (!rowheights.ContainsKey(getRowFiltered(rowcnt))) {
                    rowheights.Add(getRowFiltered(rowcnt), minimumheight);
                }
                // Two shown rows with the same key make Add throw ArgumentException.
                KeyToRowIndexFlt.Add(getKey(getRowFiltered(rowcnt)), rowcnt);
            }
            OnCacheChanged();
        }
        /// <summary>
        /// Each filter gets the previous filter's output, in the order the filters were added, with
        /// no progress sink.
        /// </summary>
        private void updFilteredRows(List<row> datarows) {
            List<row> filtereddatarows = new List<row>(datarows);
            foreach (FilterAbs<row> filter in filters) {
                filtereddatarows = filter.ApplyFilter(null, filtereddatarows);
            }
            RowsFiltered = filtereddatarows;
        }
        private void updKeyToRowRaw() {
            KeyToRowRaw.Clear();
            foreach (row r in RowsAllDyn) {
                KeyToRowRaw.Add(getKey(r), r);
            }
        }

        protected void UpdateCache() { //call when Table changed
            if (Tbl == null) { return; }
            UpdateCache(RowsAll);
        }

        protected virtual void OnCacheChanged() {
            if (CacheChanged != null) { CacheChanged(); }
        }

        /// <summary>
        /// Applies only the new filter to the rows already shown, with progress reporting. A null
        /// result records the filter but leaves the rows and index unchanged. CacheChanged is not
        /// raised.
        /// </summary>
        public void AddFilter(FilterAbs<row> filter, Telvinia.Component.PrgSinkIF ps) {
            KeyToRowIndexFlt = KeyToRowIndexFlt ?? new SortedDictionary<TKey, int>();
            List<row> altered = filter.ApplyFilter(ps, RowsFiltered);
            filters.Add(filter);
            if (altered != null) {
                RowsFiltered = altered;
                KeyToRowIndexFlt.Clear();
                completeRowHeights();
            }
        }
        /// <summary>
        /// Expects an empty index map, because Add throws on keys already present; AddFilter clears
        /// the map first.
        /// </summary>
        protected void completeRowHeights() {
            for (int rowcount = 0; rowcount < RowsFiltered.Count; rowcount++) {
                if (!rowheights.ContainsKey(getRowFiltered(rowcount))) {
                    rowheights.Add(getRowFiltered(rowcount), minimumheight);
                }
                TKey k = getKey(getRowFiltered(rowcount));
                KeyToRowIndexFlt.Add(k, rowcount);//key is either contentnr oder ID
            }
        }
        /// <summary>
        /// Rewrites the stored index of every row from start to the end. Example: after shown row 2
        /// of 5 is removed, the rows formerly at 3 and 4 are stored as 2 and 3.
        /// </summary>
        private void reindexShown(int start) {
            for (int i = start; i < RowsFiltered.Count; i++) {
                KeyToRowIndexFlt[getKey(RowsFiltered[i])] = i;
            }
        }
        /// <summary>Finds the filter for the specified column and returns it.</summary>
        /// <param name="column">String representing the column by its name.</param>
        public FilterText<row> GetColumnFilter(string column) {
            foreach (FilterAbs<row> filter in filters) {
                FilterText<row> cfilter = filter as FilterText<row>;
                if (cfilter != null && cfilter.Field == column) { return cfilter; }
            }
            return null;
        }

        /// <summary>Returns a string array of the columns that have filters attached.</summary>
        public string[] GetFilterColumns() {
            List<string> filtercolumns = new List<string>();

            foreach (FilterAbs<row> filter in filters) {
                FilterText<row> cfilter = filter as FilterText<row>;
                if (cfilter != null) { filtercolumns.Add(cfilter.Field); }
            }
            return filtercolumns.ToArray();
        }

        /// <summary>
        /// Checks one changed row against all filters and shows or hides it without a full rebuild.
        /// A row that now matches is added at the end, not at its sorted or table position.
        /// </summary>
        protected void reApplyFilter(row r) {
            bool wasvisible, filterapplies;

            int unfiltpos = RowsAll.IndexOf(r);

            TKey key = getKey(r);
            wasvisible = isShownKey(key);
            filterapplies = FilterAplies(r);

            if (wasvisible) {
                if (!filterapplies) {
                    int idx = RowsFiltered.IndexOf(r);
                    RowsFiltered.Remove(r);
                    KeyToRowIndexFlt.Remove(key);
                    // IndexOf gives -1 when the row is missing from the list; clamping it to 0
                    // reindexes from the start.
                    reindexShown(Math.Max(idx, 0));
                }
            } else {
                if (filterapplies) {
                    RowsFiltered.Add(r);
                    KeyToRowIndexFlt.Add(key, RowCntFiltered - 1);
                }
            }
        }
        /// <summary>
        /// All returns true when there are no filters, so every row passes.
        /// </summary>
        protected bool FilterAplies(row r) { return filters.All(p => p.lineDelegate(r)); }
        /// <summary>Removes the filter for the column with the specified name.</summary>
        public void RemoveFilter(string column) {
            // Only text filters on that column are removed; other filter types stay. A full
            // rebuild follows.
            filters.RemoveAll(delegate (FilterAbs<row> f) {
                FilterText<row> cf = f as FilterText<row>;
                return cf != null && cf.Field == column;
            });
            UpdateCache();
        }

        /// <summary>Removes all filters from the control, restoring the raw data.</summary>
        public void ClearFilters() {
            filters.Clear();
            UpdateCache();
        }

        /// <summary>Sorts the rows according to the specified column, in the specified direction.</summary>
        /// <param name="i">The index of the Column to be sorted.</param>
        /// <param name="order">The SortOrder, either Ascending or Descending.</param>
        public void Sort(int i, SortOrderEnum order, bool specialcontenttype) {
            // Column indices at or beyond the ColDefs.conc count use the misc sorter built from
            // that ColDef's belneren comparer. Only the shown rows are sorted, and the sorter is
            // kept for later rebuilds.
            if (ColDefs != null && i >= ColDefs.conc.Count) {
                string f = Columns2[i + 1];
                ColDef z = ColDefs[i];
                sorter = CreateSorterMisc(z.belneren, f, order, specialcontenttype);
                RowsFiltered.Sort(sorter);
            } else {
                string f = Columns2[i];
                sorter = CreateSorter(f, order, specialcontenttype);
                RowsFiltered.Sort(sorter);
            }
            // Sorting moves every row, so the whole index is rewritten.
            reindexShown(0);
        }

        /// <summary>Clears the sorting information from the control and uses the original sort order of the table.</summary>
        public void ResetSort() {
            sorter = null;
            UpdateCache();
        }

        /// <summary>
        /// The new row is appended to the shown list and marked in progress. InAddition blocks a
        /// second addition until CommitNewRow or CancelNewRow.
        /// </summary>
        public void AddNewRow(row a) {
            if (InAddition) {
                throw new InvalidOperationException("An addition is already in progress");
            }
            TKey key = getKey(a);
            InAddition = true;
            RowsFiltered.Add(a);
            RowsAll.Add(a);
            if (RowsAll.IndexOf(a) == -1) { RowsAll.Add(a); }
            if (!rowheights.ContainsKey(a)) { rowheights.Add(a, minimumheight); }
            if (!KeyToRowIndexFlt.ContainsKey(key)) {
                KeyToRowIndexFlt.Add(key, RowCntFiltered - 1);
            }
            newrowindex = RowCntFiltered - 1;
        }

        /// <summary>Removes the row at the specified index, when not in edit mode/committing a new row.</summary>
        public void RemoveRow(int rowi) { //row at display index rowi
            // rowi is a shown index. The row leaves the key index, RowsAll and the shown list, and
            // later rows shift down by one. Its height entry is kept.
            KeyToRowIndexFlt.Remove(getKey(getRowFiltered(rowi)));
            RowsAll.Remove(getRowFiltered(rowi));
            RowsFiltered.RemoveAt(rowi);
            reindexShown(rowi);
        }

        /// <summary>Commits a pending addition to the cache, finishing a new row.</summary>
        public row CommitNewRow() {
            // Returns the row at the stored index, so any removal or sort since AddNewRow changes
            // which row is returned.
            row r = getRowFiltered(newrowindex);
            newrowindex = -1;
            InAddition = false;
            return r;
        }

        /// <summary>Cancels a pending addtion, removing the associated row from the cache and allowing new rows.</summary>
        public void CancelNewRow() {
            // Undoes AddNewRow by removing the key, the height, the RowsAll entry and the shown
            // entry, then allows new additions.
            KeyToRowIndexFlt.Remove((TKey)getProp(getRowFiltered(newrowindex), RowKey));
            rowheights.Remove(getRowFiltered(newrowindex));
            RowsAll.Remove(getRowFiltered(newrowindex));
            RowsFiltered.RemoveAt(newrowindex);
            newrowindex = -1;
            InAddition = false;
        }

        /// <summary>Returns -1 if not found</summary>
        public int GetRowIndexFlt(row a) {
            TKey key = getKey(a);
            return KeyToRowIndexFlt.ContainsKey(key) ? KeyToRowIndexFlt[key] : -1;
        }

        /// <summary>Returns -1 if not found</summary>
        public int GetRowIndexFlt(TKey k) {
            // An unknown key throws KeyNotFoundException from KeyToRowRaw instead of giving -1.
            return GetRowIndexFlt(KeyToRowRaw[k]);
        }

        /// <summary>Gets the shown index of the row with the given key, -1 if it is not shown.</summary>
        public int GetRowIndex(TKey id) {
            return GetRowIndexFlt(KeyToRowRaw[id]);//id is either contentnr oder ID
        }
        /// <summary>
        /// Throws KeyNotFoundException for a row that has never been shown.
        /// </summary>
        public int GetRowHeight(row a) { return rowheights[a]; }
        /// <summary>
        /// Raised to at least the minimum. Example: with a minimum of 26, asking for 10 stores 26.
        /// </summary>
        public void SetRowHeight(row a, int height) { rowheights[a] = Math.Max(height, minimumheight); }
        public void Dispose() {
            // Only the column hook is removed here; it is called even when no table was set.
            UnHookColChg();
        }
    }
}
