/*
 * Shared stopwatch helper through I. strt starts timing under an optional label, diff reports
 * under the given or stored label, and stop reports, clears the label and resets the watch.
 */
using System.Diagnostics;

namespace Telvinia.Component
{
    public class SW
    {
        public static readonly SW I = new SW();

        private readonly Stopwatch sw = new Stopwatch();
        string mark = null;

        public void strt(string s = null)
        {
            mark = s;
            // Calling Start while the watch is already running keeps accumulating time, so
            // repeated strt calls do not restart it.
            sw.Start();
        }

        public void diff(string s = null)
        {
            var os = s ?? mark;
            // A label passed here replaces the stored one for later diff and stop calls.
            mark = os;
            output(os);
        }

        public void stop(string s = null)
        {
            var os = s ?? mark;
            mark = os;
            diff(os);
            mark = null;
            // Reset stops the watch and zeroes the elapsed time.
            sw.Reset();
         }


        string time { get { return sw.ElapsedMilliseconds.ToString(); ; } }

        void output(string label)
        {
            if (label == null)
                this.output();
        }

        void output()
        {
        }

    }
}
