using System;
using System.Diagnostics;

namespace Telvinia.Component
{
    /// <summary>The program's error log: every entry goes to the trace listeners (the exe config names them).</summary>
    public static class ErrorManager
    {
        public static void Write(Exception e)
        {
            Write(e.Message, e);
        }

        public static void Write(string msg, Exception e)
        {
            Trace.WriteLine(msg + Environment.NewLine + e, ErrorType.Error.ToString());
        }

        public static void Write(string msg, ErrorType et)
        {
            Trace.WriteLine(msg, et.ToString());
        }
    }
}
