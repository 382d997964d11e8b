using System;
using System.ComponentModel;

namespace Telvinia.Component
{
    /// <summary>How a background job ended: its error, or its result.</summary>
    public class ComplArgs
    {
        public ComplArgs(RunWorkerCompletedEventArgs e)
        {
            Error = e.Error;
            Result = e.Error == null && !e.Cancelled ? e.Result : null;
        }

        public Exception Error { get; }

        public object Result { get; }
    }
}
