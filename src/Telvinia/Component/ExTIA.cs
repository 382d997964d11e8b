/*
 * Declares an empty static class, ExTIA, holding no members.
 */
namespace Telvinia.Component
{
    public static class ExTIA
    {
    }
}
