/*
 * Defines a generic predicate: Test returns a bool for a value of type T.
 */
namespace Telvinia.Data.Base
{
    public interface FilterIF<T>
    {
        bool Test(T t);
    }
}
