/*
 * Exception whose parameterless constructor supplies the message unexpected type; the other
 * constructor takes any message.
 */
using System;

namespace Telvinia.Data.Base {
    public class ErrorTypeException : Exception
    {
        public ErrorTypeException() : base("unexpected type") { }
        public ErrorTypeException(string msg) : base(msg) { }
    }
}
