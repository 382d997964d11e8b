using System;
using System.Diagnostics;

namespace Telvinia.TE.Ops
{
    /// <summary>the run time of a command line action (Logger2 writes it)</summary>
    public class Timer2
    {
        public static readonly Timer2 I = new Timer2();

        readonly Stopwatch sw = new Stopwatch();

        public TimeSpan Elapsed { get { return sw.Elapsed; } }

        public void start()
        {
            sw.Restart();
        }

        public void stop()
        {
            sw.Stop();
        }
    }
}
