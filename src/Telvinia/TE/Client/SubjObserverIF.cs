using Telvinia.Component;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// A window (or the main form) that sends notifications to its observers and receives those of others.
    /// </summary>
    public interface SubjObserverIF : ISubject, IObserver
    {
    }
}
