using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Extraktor/Injektor einer Anwendungsdatei, als App-Dokument T oder als CommonDoc
    /// </summary>
    public interface EICsToComIF<T> : EIIFDoc<CommonDoc>
    {
        CommonDoc AppToCom(T t, PrgSinkIF ps);
        T ComToApp(CommonDoc d, PrgSinkIF ps);
        T ExtractApp(string fn, PrgSinkIF ps);
        void InjectApp(string fn, T t, PrgSinkIF ps);
    }
}
