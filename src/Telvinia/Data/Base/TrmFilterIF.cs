/*
 * Declares a predicate that tests whether a source term passes a filter.
 */
namespace Telvinia.Data.Base
{
    public interface TrmFilterIF
    {
        bool TestSrc(TrmIF t);
    }
}
