/*
 * Delegate for completion error events, which WrapperBase.onError raises.
 */
namespace Telvinia.AutoCompletion
{
    public delegate void CompletionErrorEventHandler(object sender, CompletionErrorEventArgs args);
}
