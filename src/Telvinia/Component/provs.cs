/*
 * Exposes three read-only providers: an ErrHnd, a FormStack and an AsyncIF.
 */
namespace Telvinia.Component
{
    public interface provs
    {
        ErrHnd eh { get; }
        FormStack fs { get; }
        AsyncIF tg { get; }
    }
}
