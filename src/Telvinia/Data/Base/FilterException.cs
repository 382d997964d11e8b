/*
 * Exception type for reporting filter problems, optionally wrapping the underlying cause.
 */
using System;

namespace Telvinia.Data.Base {


   

    public class FilterException : Exception
    {
        public FilterException(string msg) : base(msg) { }
        public FilterException(string msg, Exception e) : base(msg, e) { }
    }
}
