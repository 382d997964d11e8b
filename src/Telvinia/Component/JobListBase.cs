/*
 * Base for a single-worker job queue. The worker loop sleeps on the instance monitor while the
 * queue is empty and keeps looping until appClosing is set and the queue has drained. Subclasses
 * supply the thread name and the dequeue step.
 */
using System.Collections.Generic;
using System.Threading;

namespace Telvinia.Component
{
    public abstract class JobListBase<T> where T : JobBase
    {
        protected Thread? t;

        protected abstract string threadName { get; }

        protected Queue<T> q = new Queue<T>();
        protected abstract T syncedDequeue();

        protected virtual void loop()
        {
            while (!appClosing || Count >= 1)
            {
                lock (this)
                    while (IsEmpty && !appClosing)
                        Monitor.Wait(this);
                while (Count > 0)
                {
                    T j;
                    lock (this)
                        j = peek();
                    // Work and Fin run outside the lock, and the job is dequeued only afterwards.
                    // Count therefore stays above zero until the job has finished, and anything
                    // polling Count sees it as still pending.
                    j.Work();
                    j.Fin();
                    syncedDequeue();
                    lock (this)
                        Monitor.PulseAll(this);
                }
            }
        }

        public int Count => q.Count;

        public bool IsEmpty => q.Count < 1;
        public bool IsNotEmpty => !IsEmpty;

        protected bool appClosing { get; set; }

        protected virtual T peek() { return q.Peek(); }


    }
}
