/*
 * Declares an empty static class, ExArray, holding no members.
 */
namespace Telvinia.Component
{
    public static class ExArray
    {
    }
}
