/*
 * Runs write jobs one at a time on one worker thread, fed by the UI thread named TEMain. The UI
 * thread enqueues through SyncedEnqueueNoBlock, which first pumps window messages with the MDI
 * parent disabled until the job's Key is no longer queued and the queue has room. The worker takes
 * jobs through the peek and syncedDequeue overrides. The queue and the Point-keyed dictionary
 * change together under the instance lock, and a static counter allows one instance at a time
 * until waitForClose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Telvinia.Component
{

    public class JobListWriteTrn : JobListBase<JobWriteTrn>
    {
        #region critical section
        /// <summary>
        /// Shared by all instances and raised when a worker is created, so a second instance built
        /// before the first has passed waitForClose throws.
        /// </summary>
        static int ThreadCount = 0;
        static readonly object threadLock = new object();

        /// <summary>
        /// Managed thread IDs of the UI thread that built the list and of the worker. TestEdt and
        /// TestWorker compare the current thread against them and throw on a mismatch.
        /// </summary>
        protected int edtID;
        protected int workerID;

        void incThreadCount()
        {
            lock (threadLock)
            {
                if ((++ThreadCount) > 1)
                {
                    ErrorManager.Write("duplicate Thread detected", ErrorType.Error);
                    throw new Exception("duplicate Thread detected");
                }
            }
        }
        void decThreadCount()
        { lock (threadLock) ThreadCount--; }

        protected void checkForOtherThreads()
        {
            var pts = new List<ProcessThread>();
            var ps = Process.GetCurrentProcess();
            foreach (ProcessThread s in ps.Threads)
                pts.Add(s);
        }
        #endregion

        public int Max { get; protected set; }
        Form mdiParent { get; }

        Dictionary<Point, JobWriteTrn> pointToJob { get; } 
            = new Dictionary<Point, JobWriteTrn>();


        /// <summary>
        /// The caller must be the thread named TEMain, otherwise the constructor throws; that
        /// thread becomes the only one allowed to enqueue and wait. Max is set to 1 after the
        /// worker has started.
        /// </summary>
        public JobListWriteTrn(Form mdiParent)
        {
            this.mdiParent = mdiParent ?? throw new ArgumentException();

            if(!Thread.CurrentThread.Name!.Equals("TEMain"))
                throw new Exception();
            this.edtID = Thread.CurrentThread.ManagedThreadId;

            appClosing = false;
            initThread();

            Max = 1;
        }

        protected bool checkIsEdt => Thread.CurrentThread.ManagedThreadId.Equals(edtID);
        protected bool checkIsWorker => Thread.CurrentThread.ManagedThreadId.Equals(workerID);

        bool TestEdt()
        {
            if (!this.checkIsEdt)
                throw new Exception("JobList: TestEdt failed");
            return true;
        }
        bool TestWorker()
        {
            if (!this.checkIsWorker)
                throw new Exception("JobList: TestWorker failed");
            return true;
        }
        protected override string threadName => "WriteTrn";
        void initThread()
        {
            incThreadCount();
            var ts = new ThreadStart(loop);
            t = new Thread(ts)
            {
                Name = this.threadName
            };
            // The ID is read before Start because loop checks it through TestWorker on its first
            // step; a thread's ManagedThreadId is fixed when the Thread object is created.
            this.workerID = t.ManagedThreadId;
            t.Start();
        }
        protected override void loop()
        {
            this.TestWorker();
            base.loop();
        }

        /// <summary>
        /// read only access
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns> avaiolable jobs
        public JobWriteTrn this[Point p] => pointToJob[p];

        public bool ContainsKey(Point index) { lock (this) return pointToJob.ContainsKey(index); }

        protected override JobWriteTrn peek() { TestWorker(); return q.Peek(); }

        bool TestAlive()
        {
            if (!appClosing)
                return true;
            throw new Exception();
        }

        /// <summary>
        /// Called only inside the instance lock. Dictionary.Add throws on a duplicate Key, which
        /// WaitForJob avoids by waiting until that key has left the queue.
        /// </summary>
        void enqueue(JobWriteTrn j)
        {
            pointToJob.Add(j.Key, j);
            q.Enqueue(j);

        }
        JobWriteTrn dequeue()
        {
            var j = q.Dequeue();
            pointToJob.Remove(j.Key);
            return j;
        }

        /// <summary>
        /// The caller waits in WaitForJob while its message loop keeps running. TestAlive refuses
        /// jobs once closing has begun, TestEdt limits callers to the UI thread, and PulseAll wakes
        /// the worker from its wait in loop.
        /// </summary>
        public void SyncedEnqueueNoBlock(JobWriteTrn j)
        {
            TestAlive();
            reportEnqSch(j);
            TestEdt();
            WaitForJob(j);
            reportEnqING(j);
            lock (this)
            {
                enqueue(j);
                Monitor.PulseAll(this);
            }
            reportEnqED(j);
        }
        protected override JobWriteTrn syncedDequeue()
        {
            reportDeqSch(null);
            TestWorker();
            JobWriteTrn j;
            lock (this)
            {
                reportDeqING(peek());
                j = dequeue();
                Monitor.PulseAll(this);
            }
            reportDeqED(j);
            return j;
        }

        public bool MayReorder => Count < 1;

        /// <summary>
        /// Polls Count with Application.DoEvents so the UI stays responsive while the parent form
        /// is disabled and the wait cursor is shown. It returns at once if the queue is already
        /// empty.
        /// </summary>
        public void WaitForAll()
        {
            TestEdt();
            if (Count > 0)
            {
                // set mdi 
                mdiParent.Enabled = false;
                Application.UseWaitCursor = true;
                while (Count > 0)
                    Application.DoEvents();
                mdiParent.Enabled = true;
                Application.UseWaitCursor = false;
            }
        }
        /// <summary>
        /// Worked example with Max 1: with one job queued, Count is 1, which is not above Max, so
        /// the new job goes in and Count becomes 2. A third job then waits until Count drops back
        /// to 1. A job whose Key is still queued waits regardless of Count. The parent must contain
        /// a control named m_toolstripMain with at least one child control.
        /// </summary>
        protected void WaitForJob(JobWriteTrn j)
        {
            TestEdt();
            if (ContainsKey(j.Key) || Count > Max)
            {
                // set mdi 
                mdiParent.Enabled = false;
                mdiParent.Controls["m_toolstripMain"]!.Controls[0].Enabled = false;
                Application.UseWaitCursor = true;
                while (ContainsKey(j.Key) || Count > Max)
                    Application.DoEvents();
                mdiParent.Enabled = true;
                mdiParent.Controls["m_toolstripMain"]!.Controls[0].Enabled = true;
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// The order matters. appClosing is set first so TestAlive rejects further enqueues,
        /// WaitForAll then drains the queue, and only after that is the worker stopped and the
        /// static counter lowered so another instance may be created.
        /// </summary>
        public void waitForClose()
        {
            TestEdt();
            appClosing = true;
            WaitForAll();
            t!.Abort();
            decThreadCount();
        }

        /// <summary>
        /// Show Queue trace messages?
        /// </summary>
        public bool TraceQueue { get; set; }
        string getThreadInfo()
        {
            var s = this.checkIsEdt ? " Event"
                : checkIsWorker ? "Worker" : " Other";
            return $", {{Thread:{s}}}";

        }
        string reportState()
            => $"State: {{Queue:{q.Count,2}}}, {{Sort: {this.pointToJob.Count,2}}}{getThreadInfo()}";
        void reportEnqSch(JobWriteTrn j)
        {
            if (!this.TraceQueue) return;
            _ = $"EnqWait : {j.ToString()} {reportState()}";
        }
        void reportEnqING(JobWriteTrn j)
        {
            if (!this.TraceQueue) return;
            _ = $"Enqueing: {j.ToString()} {reportState()}";
        }
        void reportEnqED(JobWriteTrn j)
        {
            if (!this.TraceQueue) return;
            _ = $"Enqueed : {j.ToString()} {reportState()}";
        }
        void reportDeqSch(JobWriteTrn? j)
        {
            if (!TraceQueue) return;
            if (j != null) _ = $"DeqWait : {j.ToString()} {reportState()}";
            else _ = $"DeqWait : {"unknown"} {reportState(),20}";
        }
        void reportDeqING(JobWriteTrn? j)
        {
            if (!TraceQueue) return;
            if (j != null) _ = $"Dequeing: {j.ToString()} {reportState()}";
            else _ = $"Dequeing: {"unknown"} {reportState()}";
        }
        void reportDeqED(JobWriteTrn j)
        {
            if (!TraceQueue) return;
            _ = $"Dequeed : {j.ToString()} {reportState()}";
        }


    }
}
