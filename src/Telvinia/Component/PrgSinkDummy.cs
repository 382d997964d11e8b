/*
 * A progress sink that does nothing: resets and text are dropped, Max stays 0 and no cancellation
 * is ever pending.
 */
namespace Telvinia.Component
{
    /// <summary>A progress sink that shows nothing and is never cancelled.</summary>
    public class PrgSinkDummy : PrgSinkIF
    {
        public static readonly PrgSinkDummy I = new PrgSinkDummy();

        public void Reset(string msg, bool cancel, int max) { }

        public void Reset(string msg, int max) { }

        public int Max => 0;

        /// <summary>
        /// Keeps whatever callers set, so Inc still counts up.
        /// </summary>
        public int Index { get; set; }

        public void SetTxt(string s) { }

        public bool CancellationPending => false;

        public ActionErrors Log { get; set; }
    }
}
