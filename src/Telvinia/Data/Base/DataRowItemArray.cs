/*
 * Row that keeps its cell values in a list. The index setter first asks CllChging, where true
 * cancels the write, then stores the value and raises CllChged. The name indexer finds the index
 * through the owning table's column list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
    public abstract class DataRowItemArray<SLF,TBL>:DataRowIF<SLF, TBL> where SLF : DataRowItemArray<SLF,TBL> where TBL:DataTbl<TBL,SLF> {
        public DataRowItemArray(IEnumerable<object> os) {
            // An argument that is already a List<object> is used as is rather than copied, so the
            // caller's list and the row share storage.
            this.os = os as List<object> ?? os.ToList();
        }
        public DataRowItemArray() { }
        public TBL Tbl { get; set; }
        protected abstract List<object> getOS();
        protected void updOS() { os = getOS(); }
        public event Action<SLF, int, object> CllChged;
        public event Func<SLF, int, object, bool> CllChging;
        public object this[int i] {
            get { return os[i]; }
            set {
                // With no subscribers the null result counts as false, so the write goes ahead.
                if (CllChging?.Invoke((SLF)this, i, value) ?? false) { return; }
                os[i] = value;
                CllChged?.Invoke(( SLF)this, i, value);
            }
        }
        /// <summary>
        /// A column name not in Tbl.Cols gives index -1, and the list indexer then throws.
        /// </summary>
        public object this[string s]{ get { return this[Tbl.getColIndex(s)]; } }

        private List<object> os { get; set; }
    }
}
