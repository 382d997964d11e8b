/*
 * A ConsExc subtype that carries a message and wraps an inner exception.
 */
using System;

namespace Telvinia.Component
{
    public class consExcFailure : ConsExc
    {
        public consExcFailure(string msg, Exception inner) : base(msg, inner) { }
    }
}
