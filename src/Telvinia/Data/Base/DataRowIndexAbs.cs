/*
 * Abstract row whose cells are read and written through an integer indexer that subclasses
 * implement. It adds a table reference and the cell events that DataRowIF requires, and raises
 * neither event itself.
 */
using System;

namespace Telvinia.Data.Base {
    public abstract class DataRowIndexAbs<SLF,TBL>:DataRowIF<SLF,TBL> where SLF : DataRowIndexAbs<SLF,TBL> where TBL : DataTbl<TBL,SLF> {
        public TBL Tbl { get; set; }
        public abstract object this[int i] { get; set; }

        public event Action<SLF, int, object> CllChged;
        public event Func<SLF, int, object, bool> CllChging;
    }
}
