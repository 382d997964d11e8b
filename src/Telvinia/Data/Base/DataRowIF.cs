/*
 * Defines a row type SLF that is bound to its table type TBL. The self-referencing constraints tie
 * each row type to exactly one DataTbl type. CllChging is a Func that returns bool, while CllChged
 * returns nothing.
 */
using System;

namespace Telvinia.Data.Base
{
    public interface DataRowIF<SLF, TBL> where TBL : DataTbl<TBL, SLF> where SLF : DataRowIF<SLF, TBL>
    {
        TBL Tbl { get; set; }
        event Action<SLF, int, object> CllChged;
        event Func<SLF, int, object, bool> CllChging;

    }
}
