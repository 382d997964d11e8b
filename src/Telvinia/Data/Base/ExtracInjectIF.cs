/*
 * Contract to inject a T into a PrgSinkIF and extract one back.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public interface ExtracInjectIF<T>
    {
        void Inject(T t, PrgSinkIF ps);
        T Extract(PrgSinkIF ps);
    }
}
