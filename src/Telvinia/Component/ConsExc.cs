using System;

namespace Telvinia.Component
{
    /// <summary>Errors of the console (batch) runs; each kind ends the run with its own exit code.</summary>
    public abstract class ConsExc : Exception
    {
        protected ConsExc(string msg = null, Exception inner = null) : base(msg, inner) { }
    }
}
