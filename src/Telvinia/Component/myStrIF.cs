/*
 * Declares an empty marker interface, so implementing it requires nothing.
 */
namespace Telvinia.Component
{
    public interface myStrIF
    {
    }
}
