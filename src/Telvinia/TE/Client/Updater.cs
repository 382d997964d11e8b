using System;
using Telvinia.Component;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Background worker of a context window: work(input, progress) runs on the worker thread, fin(result) or
    /// err(exception) on the window's thread. A new input while it runs cancels the run and starts again with it.
    /// </summary>
    public class Updater<TIn, TOut> : BGW
    {
        private readonly Func<TIn, PrgSinkIF, TOut> work;
        private readonly Action<TOut> fin;
        private readonly Action<Exception> err;
        private bool pending;
        private TIn pendingArg;

        public Updater(Func<TIn, PrgSinkIF, TOut> work, Action<TOut> fin, Action<Exception> err)
        {
            this.work = work;
            this.fin = fin;
            this.err = err;
            WorkerSupportsCancellation = true;
            DoWork += (o, e) => e.Result = this.work((TIn)e.Argument, this);
            RunWorkerCompleted += (o, e) =>
            {
                if (pending)
                {
                    pending = false;
                    base.RunWorkerAsync(pendingArg);
                    return;
                }
                if (e.Error != null)
                    this.err(e.Error);
                else if (!e.Cancelled && !CancellationPending)
                    this.fin((TOut)e.Result);
            };
        }

        public void RunWorkerAsync(TIn arg)
        {
            if (IsBusy)
            {
                pending = true;
                pendingArg = arg;
                CancelAsync();
                return;
            }
            base.RunWorkerAsync(arg);
        }
    }
}
