using System;

namespace Telvinia.AutoCompletion
{
    /// <summary>
    /// Ends the handling of one event of the completion; the wrapper goes on working
    /// </summary>
    public class CompletionException : Exception
    {
        public CompletionException(String message) : base(message)
        {
        }
    }
}
