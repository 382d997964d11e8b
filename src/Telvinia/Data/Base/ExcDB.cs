/*
 * Base exception for database errors, carrying only a message.
 */
using System;

namespace Telvinia.Data.Base {
    public class ExcDB : Exception
    {
        public ExcDB(string msg) : base(msg) { }
    }
}
