/*
 * Defines a hook over two types: workS takes an S item and workT takes a T item, and both also
 * take a PrgSinkIF.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public interface HookIF<S, T>
    {
        void workS(S item, PrgSinkIF ps);
        void workT(T item, PrgSinkIF ps);
    }
}
