/*
 * Declares flag values for the kinds of term entries, so that bits can be tested and combined.
 */
using System;

namespace Telvinia.Data.Base
{
    [Flags]
    public enum TermType
    {
        NONE          = 0B_0000_0000,
        Term          = 0B_0000_0001,
        NotTerm       = 0B_0000_0010,
        Description   = 0B_1000_0000_0000,  //take over to 'NotTerm2' with respect to possible enum conflict.
        /// <summary>
        /// Noword is an alias with the same bit as NotTerm, not a separate kind.
        /// </summary>
        Noword        = NotTerm,
        Abbreviation  = 0B_0000_0100,
        /// <summary>
        /// All is 0b111, which is Term, NotTerm and Abbreviation, so it leaves out Description and
        /// StyleSheet.
        /// </summary>
        All           = 0B_0000_0111,
        matchable     = Term | Abbreviation,
        trmNot        = Term | NotTerm,
        abbNot        = Abbreviation | NotTerm,
        StyleSheet    = 0B_0001_0000_0000_0000,
    }
}
