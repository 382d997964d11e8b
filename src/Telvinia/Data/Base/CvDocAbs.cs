using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Konverter zwischen zwei Dokumentformaten, beschrieben durch Conf
    /// </summary>
    public abstract class CvDocAbs<S, T> : CvIFDoc<S, T>
    {
        public CvConf Conf { get; private set; }

        public CvDocAbs(CvConf conf)
        {
            Conf = conf;
        }

        public abstract T Vice(S d, PrgSinkIF ps, DocHook<S, T> hook = null);
        public abstract S Vers(T d, PrgSinkIF ps);

        /// <summary>Bricht die Konvertierung ab, wenn der Benutzer sie abbricht.</summary>
        protected void ThrowCancelVice(string src, int index) => throw new System.OperationCanceledException(ExString.exFmt("Conversion of {0} cancelled at row {1}.", src, index));
        protected void ThrowCancelVers(string src, int index) => throw new System.OperationCanceledException(ExString.exFmt("Conversion of {0} cancelled at row {1}.", src, index));
    }
}
