/*
 * Defines a predicate on an int: Test returns a bool for p.
 */
namespace Telvinia.Data.Base
{
    public interface PrioritySelectionIF
    {
        bool Test(int p);
    }
}
