/*
 * Runs work on a BGW worker and routes its results to pluggable handlers. A BWEventHandlerBase
 * subclass supplies Run for the worker thread and Success, Error and Final for completion.
 * BWEventHandlerDel wraps delegates. BWEventHandlerEmpty sets progress reporting before calling
 * Run2, and BWEventHandlerDelReport hands the args' sink to its action and can show a result
 * message. ProgressWorkerBase wires the worker's events when it is constructed. PGWHidden starts
 * the worker, waits for it, and on completion calls Error or Success and then Final.
 */
using Telvinia.Resources;
using System;
using System.ComponentModel;
using System.Threading;

namespace Telvinia.Component {
	public abstract class BWEventHandlerBase {
		public static TEMessageBoxIF UIFeedback => ExTEMessageBoxIF.ActiveUIFB;

		public abstract void Run(WorkArgs e);
		public abstract void Success(ComplArgs e);
		public abstract void Error(ComplArgs e);
		public abstract void Final(ComplArgs e);


		/// <summary>
		/// Logs msgLog with the completion error, then shows msgBox with that error as its single
		/// format argument.
		/// </summary>
		protected void D2(string msgBox, string msgLog, ComplArgs ca) {
			LogError(msgLog, ca.Error);
			MsgError(msgBox, ca.Error);
		}

		protected void LogError(ErrorType et, string msg) {
			ErrorManager.Write(msg, et);
		}

		protected void LogError(string msg, Exception e) {
			ErrorManager.Write(msg, e);
		}

		protected void MsgInfo(string msg) {
			UIFeedback.ShowInfo(msg);
		}

		protected void MsgInfo(string msg, params object[] os) {
			UIFeedback.ShowInfo(msg,os);
		}

		protected void MsgError(string msg) {
			UIFeedback.ShowError(msg);
		}

		protected void MsgError(string msg, params object[] os) {
			UIFeedback.ShowError(msg, os);
		}

		protected  void MsgErrorGen(Exception e) {
			MsgError("error.GenericError", e.Message);
		}
	}

	public class BWEventHandlerDel : BWEventHandlerBase {
		private readonly Action<WorkArgs> hRun;
		private readonly Action<ComplArgs> hFin, hErr, hSuc;

		public BWEventHandlerDel(Action<WorkArgs> hRun, Action<ComplArgs> hSuc = null, Action<ComplArgs> hErr = null, Action<ComplArgs> hFin = null) {
			this.hRun = hRun;
			this.hSuc = hSuc;
			this.hErr = hErr;
			this.hFin = hFin;
		}

		public override void Run(WorkArgs e) {
			// hRun must be set, because a null delegate throws here. The three completion
			// delegates are optional and are skipped when null.
			hRun(e);
		}

		public override void Success(ComplArgs e) {
			hSuc?.Invoke(e);
		}

		public override void Error(ComplArgs e) {
			hErr?.Invoke(e);
		}

		public override void Final(ComplArgs e) {
			hFin?.Invoke(e);
		}
	}

	public class BWEventHandlerDelReport<T> : BWEventHandlerEmpty where T : PrgSinkIF {
		private Action<T> a { get; }
		public string succMsg { get; }
		public string errMsg { get; }
		public bool Silent { get; }

		/// <summary>
		/// Always uses the fixed "Completed!" text. Silent defaults to true, and while it is set,
		/// Success and Error show nothing.
		/// </summary>
		public BWEventHandlerDelReport(Action<T> a, bool silent = true) : this(a, "Completed!") {
			Silent = silent;
		}

		private BWEventHandlerDelReport(Action<T> a, string succMsg) {
			this.a = a;
			this.succMsg = succMsg ?? "Completed!";
		}

		public override void Run2(WorkArgs e) {
			// The cast goes through object so the sink can be converted to the generic T. It fails
			// with a cast exception when e.ps is not a T.
			var o = (T)(object)e.ps;
			a(o);
		}

		public override bool ShowPrg => base.ShowPrg;

		public override void Error(ComplArgs e) {
			if (!Silent) {
				ExMessageBox.exReportError(e.Error);
			}
		}
		public override void Success(ComplArgs e) {
			if (!Silent) {
				ExMessageBox.exReportDone(succMsg);
			}
		}
	}
	public abstract class BWEventHandlerEmpty : BWEventHandlerBase {

		public virtual bool ShowPrg => true;
		public override void Run(WorkArgs e) {
			// When the args or their worker are null, the progress flag is not set, but Run2 still
			// runs.
			if (e?.bw != null) {
				e.bw.WorkerReportsProgress = ShowPrg;
			}
			Run2(e);
		}
		public abstract void Run2(WorkArgs e);
		public override void Success(ComplArgs e) { }
		public override void Error(ComplArgs e) { }
		public override void Final(ComplArgs e) { }
	}

	public class PGWHidden : ProgressWorkerBase {
		protected override void hCmpl(object o, RunWorkerCompletedEventArgs e) {
			var ca = new ComplArgs(e);
			// An error takes precedence. A cancelled run without an error gets neither Error nor
			// Success, and Final follows in both cases.
			if (e.Error != null)
				bwe.Error(ca);
			else if (!e.Cancelled)
				bwe.Success(ca);
			bwe.Final(ca);
		}

		public PGWHidden(BWEventHandlerBase bwe, bool silent = true) : base(bwe, "") {
		}

		/// <summary>
		/// Starts the worker and blocks the calling thread, checking IsBusy every 200 ms until it
		/// clears.
		/// </summary>
		public override void DoWorkerAndWait(bool cancancel, bool shownospecificprogress) {
			bw.RunWorkerAsync();

			while (bw.IsBusy) {
				Thread.Sleep(200);
			}
		}
	}

	public abstract class ProgressWorkerBase {
		protected BWEventHandlerBase bwe { get; private set; }

		public bool Cancelled { get; protected set; }
		protected BGW bw { get; }
		public string Txt { get; }

		protected abstract void hCmpl(object o, RunWorkerCompletedEventArgs e);
		/// <summary>
		/// Both worker events are subscribed here, so an instance can run as soon as it is built.
		/// The subclass provides the completion handling through hCmpl.
		/// </summary>
		public ProgressWorkerBase(BWEventHandlerBase bwe, string t) {
			this.bwe = bwe;
			Txt = t;
			bw = new BGW();
			bw.DoWork += hWork2;
			bw.RunWorkerCompleted += hCmpl;
		}


		protected void hWork2(object o, DoWorkEventArgs e) {
			Thread.CurrentThread.Name = "TE Async BGW Hidden";
			// WorkArgs reaches the worker through a delegate. Whatever the handler leaves in
			// wa.Result becomes the worker's result, which is passed on to hCmpl.
			var wa = new WorkArgs(() => bw);

			bwe.Run(wa);
			e.Result = wa.Result;
		}

		public void DoWorkerAndWait(bool cancancel) {
			DoWorkerAndWait(cancancel, false);
		}

		public abstract void DoWorkerAndWait(bool cancancel, bool shownospecificprogress);
	}
}
