/*
 * Base exception for input and output errors, carrying only a message.
 */
using System;

namespace Telvinia.Data.Base {
    public class ExcIO : Exception
    {
        public ExcIO(string msg) : base(msg) { }
    }
}
