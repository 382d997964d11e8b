/*
 * Declares an empty static class, ExDbl, holding no members.
 */
namespace Telvinia.Component
{
    public static class ExDbl
    {
    }
}
