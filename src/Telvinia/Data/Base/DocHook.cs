using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Eingriff in eine Konvertierung: workS am Quelldokument, workT am Ergebnis
    /// </summary>
    public abstract class DocHook<S, T> : HookIF<S, T>
    {
        public virtual void workS(S item, PrgSinkIF ps) { }
        public virtual void workT(T item, PrgSinkIF ps) { }
    }
}
