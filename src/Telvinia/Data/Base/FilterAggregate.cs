/*
 * Lists aggregate kinds from None through Var. None is 0 and is the default value.
 */
namespace Telvinia.Data.Base
{
    public enum FilterAggregate
    {
        None, Sum, Avg, Min, Max, Count, StDev, Var
    }
}
