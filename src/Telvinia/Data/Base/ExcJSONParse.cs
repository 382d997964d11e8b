/*
 * Exception for JSON parsing errors; it derives directly from Exception, not from ExcJSONDoc.
 */
using System;

namespace Telvinia.Data.Base {
    public class ExcJSONParse : Exception
    {
        public ExcJSONParse(string msg) : base(msg) { }
    }
}
