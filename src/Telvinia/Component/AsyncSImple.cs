/*
 * Runs an asyncTask to completion while the caller waits. Async2 stores the task in at and starts
 * a BackgroundWorker whose DoWork calls at.run. It then polls IsBusy every 50 ms and returns the
 * completion arguments captured by the RunWorkerCompleted handler.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Telvinia.Component
{
    public class AsyncSImple : AsyncIF
    {
        public provs provs { get; protected set; }
        public FormStack fs { get { return provs.fs; } }
        private BackgroundWorker bg;
        private RunWorkerCompletedEventArgs result;

        public AsyncSImple(provs t)
        {
            this.provs = t;
        }

        private void AsyncCrea()
        {
            at.updStateHead += m => { log(m); };
            at.updStateStr += m => { log(m); };
            at.updStateCurMax += (c, m) => { log(ExString.exFmt("{0}/{1}",c,m)); };
            
            // The completion handler keeps the event arguments for Async2 to return, then calls
            // at.fin if it is set.
            bg.RunWorkerCompleted += (o, e) => { result = e; at.fin?.Invoke(); };
            bg.DoWork += (o, e) => { at.run(); };
            bg.RunWorkerAsync();
        }

        private void log(string s)
        {
        }

        public RunWorkerCompletedEventArgs Async2(asyncTask t)
        {
            bg = new BackgroundWorker();
            at = t;
            var sc = SynchronizationContext.Current;
            // With no SynchronizationContext, the worker's completion callback runs on a pool
            // thread instead of being posted to the calling thread, which is blocked in the
            // polling loop. The caller's context is restored in finally.
            SynchronizationContext.SetSynchronizationContext(null);
            try { new Action(AsyncCrea)(); }
            finally { SynchronizationContext.SetSynchronizationContext(sc); }
            while (bg.IsBusy) Thread.Sleep(50);
            // Clearing bg lets the next Async2 call start with a fresh worker.
            bg = null;
            return result;
        }

        public asyncTask at { get; protected set; }
    }
}
