/*
 * Carries a completion error message to the event's handlers.
 */
using System;

namespace Telvinia.AutoCompletion
{
    public class CompletionErrorEventArgs : EventArgs
    {
        public CompletionErrorEventArgs(String message)
        {
            Message = message;
        }

        public String Message { get; }
    }
}
