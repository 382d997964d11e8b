/*
 * Index is turned into a percentage of Max and reported only when that percentage changes. Reset
 * and SetTxt always report. Nothing goes out unless WorkerReportsProgress is set.
 */
using System;
using System.ComponentModel;

namespace Telvinia.Component
{
    /// <summary>A BackgroundWorker that is its own progress sink: Index and text go out as ReportProgress(percent, text).</summary>
    public class BGW : BackgroundWorker, PrgSinkIF
    {
        private int index;
        /// <summary>
        /// Starts at -1 so the first computed percentage always counts as a change.
        /// </summary>
        private int percent = -1;

        public int Max { get; private set; }

        private string Txt { get; set; }

        public ActionErrors Log { get; set; }

        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                // Max 200 with index 50 gives 25; the long arithmetic avoids overflow, the result
                // is capped at 100, and Max 0 gives 0.
                var p = Max > 0 ? Math.Min(100, (int)(100L * index / Max)) : 0;
                if (p != percent)
                    report(p);
            }
        }

        public void Reset(string msg, bool cancel, int max)
        {
            WorkerSupportsCancellation = cancel;
            // A null message keeps the previous text.
            if (msg != null)
                Txt = msg;
            Max = max;
            // Sets the field, not Index, and then reports 0 directly.
            index = 0;
            report(0);
        }

        public void Reset(string msg, int max)
        {
            // Keeps the current cancellation setting.
            Reset(msg, WorkerSupportsCancellation, max);
        }

        public void SetTxt(string s)
        {
            Txt = s;
            // Reports 0 rather than -1 when nothing has been reported yet.
            report(Math.Max(0, percent));
        }

        private void report(int p)
        {
            percent = p;
            if (WorkerReportsProgress)
                ReportProgress(p, Txt);
        }
    }
}
