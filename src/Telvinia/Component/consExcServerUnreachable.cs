/*
 * A ConsExc subtype with no members of its own; only its type sets it apart.
 */
namespace Telvinia.Component
{
    public class consExcServerUnreachable : ConsExc
    {
    }
}
