/*
 * Delegate for events that carry an IntChangeEventArgs payload.
 */
namespace Telvinia.AutoCompletion
{
    public delegate void IntChangeEventHandler(object sender, IntChangeEventArgs e);
}
