/*
 * Declares flag values for log entries, combining an action with a target kind.
 */
using System;

namespace Telvinia.Data.Base
{
    [Flags]
    public enum TrmLogEnum
    {
        Add = 1,
        Chg = 2,
        Rem = 4,

        Dsc = 8,
        Trm = 16,
        Rel = 32,

        /// <summary>
        /// An action and a target OR together, for example Add | Trm = 1 | 16 = 17.
        /// </summary>
        AddTrm = Add | Trm,
        AddDsc = Add | Dsc,
        AddRel = Add | Rel,
    }
}
