/*
 * Base exception for JSON document errors, carrying only a message.
 */
using System;

namespace Telvinia.Data.Base {
    public class ExcJSONDoc : Exception
    {
        public ExcJSONDoc(string msg) : base(msg) { }
    }
}
