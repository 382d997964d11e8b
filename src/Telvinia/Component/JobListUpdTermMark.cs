/*
 * A job queue served by its own named thread, which the constructor starts on the base class loop.
 * Producers enqueue under a lock on the instance and pulse waiting threads. waitForClose sets
 * appClosing, waits until the queue is empty, then aborts the thread.
 */
using System.Threading;
using System.Windows.Forms;

namespace Telvinia.Component
{
	public class JobListUpdTermMark : JobListBase<JobUpdTrmMrk>
	{
		protected override string threadName { get { return "UpdTrmMrk"; } }
		public JobListUpdTermMark():base() {
			t = new Thread(loop);
			t.Name = threadName;
			t.Start();
		}
		public void EnqSafe(JobUpdTrmMrk i) {
			lock (this) {
				q.Enqueue(i);
				Monitor.PulseAll(this);
			}
		}
		public void SyncedEnqueueNoBlock(JobUpdTrmMrk j) {
			lock (this) {
				this.enq(j);
				Monitor.PulseAll(this);
			}
		}
		protected override JobUpdTrmMrk syncedDequeue() {
			JobUpdTrmMrk ret;
			lock (this) {
				ret = this.deq();
				Monitor.PulseAll(this);
			}
			return ret;
		}
		private JobUpdTrmMrk deq() {
			return this.q.Dequeue();
		}
		private void enq(JobUpdTrmMrk j) {
			this.q.Enqueue(j);
		}
		protected override void loop() {
			base.loop();
		}
		public void waitForClose() {
			appClosing = true;
			this.WaitForAll();
			t.Abort();
		}
		public void WaitForAll() {
			// Busy-waits on the calling thread. Application.DoEvents keeps that thread's window
			// messages flowing meanwhile.
			while (Count > 0) {
				Application.DoEvents();
			}
		}
	}
}
