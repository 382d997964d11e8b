using System;
using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Delays the update of a context window: Start() (re)starts the timer, and when it elapses the window's
    /// elapsed() runs once, if enable() allows it. Nothing starts while offWhen() holds (e.g. no dock panel).
    /// index tells elapsed() which of several updates was asked for (Start(i)).
    /// </summary>
    public class updaterManager<TIn, TOut>
    {
        private readonly Action elapsed;
        private readonly Func<bool> offWhen;
        private readonly Func<bool> enable;
        private readonly Updater<TIn, TOut>[] workers;

        public Timer timer { get; } = new Timer { Interval = 500 };

        public int index { get; private set; }

        public updaterManager(Control owner, Action elapsed, Func<bool> offWhen, Func<bool> enable, params Updater<TIn, TOut>[] workers)
        {
            this.elapsed = elapsed;
            this.offWhen = offWhen;
            this.enable = enable;
            this.workers = workers;
            timer.Tick += (o, e) =>
            {
                timer.Stop();
                if (!this.offWhen() && this.enable())
                    this.elapsed();
            };
            owner.Disposed += (o, e) => timer.Dispose();
        }

        public void Start()
        {
            timer.Stop();
            if (!offWhen())
                timer.Start();
        }

        public void Start(int i)
        {
            index = i;
            Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        public void CancelAndStart()
        {
            foreach (var w in workers)
                w.CancelAsync();
            Start();
        }
    }
}
