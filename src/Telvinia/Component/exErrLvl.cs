/*
 * Severity helpers that compare ErrLvl by its enum order. MostScevere returns the first argument
 * on a tie, and ToDiaTitle throws for any level other than Fatal, Exception or NONE.
 */
using System;

namespace Telvinia.Component
{
    public static class exErrLvl
    {
        public static ErrLvl MostScevere(ErrLvl e1, ErrLvl e2) => e1.isSeverityGE(e2) ? e1 : e2;

        public static bool isSeverityGT(this ErrLvl ll, ErrLvl otr) => ll > otr;
        public static bool isSeverityGE(this ErrLvl ll, ErrLvl otr) => ll >= otr;
        public static bool isSeverityEQ(this ErrLvl ll, ErrLvl otr) => ll == otr;


        public static string ToDiaTitle(this ErrLvl el) => el switch
        {
            ErrLvl.Fatal => "Fatal Error",
            ErrLvl.Exception => "Exception",
            ErrLvl.NONE => "Completed",
            _ => throw new Exception()
        };
    }
}
