/*
 * Declares the handler signature for events that carry WndProcEventArgs.
 */
namespace Telvinia.Component
{
    public delegate void WndProcHandler(object sender, WndProcEventArgs e);
}
