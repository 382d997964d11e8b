/*
 * Declares a character case, with None meaning neither upper nor lower.
 */
namespace Telvinia.Data.RalroRix
{
    public enum CharCasing
    {
        Upper,
        Lower,
        None
    }
}
