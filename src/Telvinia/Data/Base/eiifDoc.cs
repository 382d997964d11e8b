/*
 * Defines a generic extract and inject pair: Extract returns a T for a file name fn, and Inject
 * takes fn and a T. Both take a PrgSinkIF.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public interface EIIFDoc<T>
    {
        T Extract(string fn, PrgSinkIF ps);
        void Inject(string fn, T d, PrgSinkIF ps);
    }
}
