/*
 * Declares an empty static class, ExVal, holding no members.
 */
namespace Telvinia.Component
{
    public static class ExVal
    {
    }
}
