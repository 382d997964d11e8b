/*
 * Base for background workers that report per-item results through the Fail, Succ, Upd and Prog
 * events, while subclasses supply the work, progress and completion handlers. The constructor
 * attaches the given fail, success and update handlers. The On methods raise an event only when it
 * has subscribers.
 */
using Telvinia.Component;
using System.ComponentModel;
using System;

namespace Telvinia.TE.DataSource
{
    public abstract class AsyncHandler<TIn, Tout> : BGW
    {

        public event Action<TIn, Tout> Fail, Succ;
        public event Action<TIn> Upd;
        public event Action<int, int> Prog;

        public void OnFail(TIn t, Tout o) { this.Fail?.Invoke(t, o); }
        public void OnUpd(TIn t) { this.Upd?.Invoke(t); }
        public void OnSucc(TIn t, Tout o) { this.Succ?.Invoke(t, o); }
        public void onPrg(int n, int v) { this.Prog?.Invoke(n, v); }

        public AsyncHandler(Func<int> indG,
            Action<int, int> prg,
            Action<TIn, Tout> fail,
            Action<TIn, Tout> succ,
            Action<TIn> upd) {
            this.Fail = fail; this.Succ = succ;
            this.Upd = upd;
            this.indG = indG;
        }

        protected abstract void wrk(object sender, DoWorkEventArgs e);

        protected abstract void prg(object sender, ProgressChangedEventArgs e);

        protected abstract void fin(object sender, RunWorkerCompletedEventArgs e);


        private Func<int> indG { get; }
        /// <summary>
        /// Calls the getter on every read, so it returns the current index rather than one fixed at
        /// construction.
        /// </summary>
        public int Index2 => this.indG();
    }
}
