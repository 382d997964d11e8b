using Telvinia.Resources;

namespace Telvinia.Component
{
    public static class ExPrgSinkIF
    {
        /// <summary>New count to go, same text.</summary>
        public static void Reset(this PrgSinkIF ps, int max) => ps.Reset(null, max);

        /// <summary>New text, no count.</summary>
        public static void Reset(this PrgSinkIF ps, string msg) => ps.Reset(msg, 0);

        public static void ResetF(this PrgSinkIF ps, string msg, int max) => ps.Reset(msg, max);

        public static void Inc(this PrgSinkIF ps) => ps.Index++;

        /// <summary>Advances the count by n.</summary>
        public static void Inc(this PrgSinkIF ps, int n) => ps.Index += n;

        /// <summary>Shows the UI text of a language key.</summary>
        public static void SetTxtKey(this PrgSinkIF ps, string key) => ps.SetTxt(key.ExlngDefTxt());
    }
}
