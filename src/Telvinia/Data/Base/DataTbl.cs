/*
 * Holds rows and column names. Add links each row to the table and subscribes to its cell events,
 * passing them on as RowCol events made from the row's current index and the column; Rem undoes
 * the link. Because hCllChging returns the table subscriber's answer, a table subscriber can
 * cancel a cell write. RowAdded and RowRemed are raised after the link is made or undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base {
    public class DataTbl<SLF,ROW> where SLF:DataTbl<SLF,ROW> where ROW:DataRowIF<ROW,SLF> {
        public DataTbl(IEnumerable<string> cols, IEnumerable<ROW> rows = null) {
            // Null column names leave Cols null, and getColIndex then throws.
            Cols = cols != null ? cols.ToList() : null;
            if (rows != null) { rows.exForEach(p => { Add(p); }); }
        }
        public List<ROW> RowsCopy { get { return new List<ROW>(Rows); } }
        public event Action<RowCol, object> CllChged;
        public event Func<RowCol, object, bool> CllChging;
        public event Action<ROW> RowRemed;
        public event Action<ROW> RowAdded;

        public IEnumerable<ROW> FindAll(Func<ROW, bool> p) { return Rows.Where(p); }
        public List<ROW> RowsAllDyn { get { return new List<ROW>(Rows); } }

        public ROW this[int i] { get { return Rows[i]; } }
        public int RowCnt { get { return Rows.Count; } }

        public int IndexOf(ROW r) { return Rows.IndexOf(r); }

        public void Add(ROW r) {
            // Adding a row that is already present throws NullReferenceException through throw
            // null.
            if (Rows.Contains(r)) { throw null; }
            Rows.Add(r);
            r.Tbl = (SLF)this;
            r.CllChging += hCllChging;
            r.CllChged += hCllChged;
            RowAdded?.Invoke(r);
        }

        private List<ROW> Rows { get; } = new List<ROW>();
        public List<string> Cols { get; }

        public System.Collections.Generic.List<ROW> findAll(Func<ROW, bool> pred) { return Rows.Where(p => pred(p)).ToList(); }
        public ROW findFirst(Func<ROW, bool> pred) { return Rows.Where(p => pred(p)).FirstOrDefault(); }

        public void Clr() {
            // Loops over a copy because Rem removes from Rows.
            foreach (ROW r in new List<ROW>(Rows)) { Rem(r); }
        }

        public void Rem(ROW r) {
            // Removing a row that is not present throws NullReferenceException.
            if (!Rows.Contains(r)) { throw null; }
            Rows.Remove(r);
            r.Tbl = default(SLF);
            r.CllChging -= hCllChging;
            r.CllChged -= hCllChged;
            RowRemed?.Invoke(r);
        }
        /// <summary>
        /// The row's index is looked up with a linear IndexOf on every cell event; without a table
        /// subscriber the write is not cancelled.
        /// </summary>
        private bool hCllChging(ROW r, int col, object o) { return CllChging?.Invoke(new RowCol(IndexOf(r), col), o) ?? false; }
        private void hCllChged(ROW r, int col, object o) { CllChged?.Invoke(new RowCol(IndexOf(r), col), o); }
        public int getColIndex(string s) { return Cols.IndexOf(s); }
    }
}
