/*
 * A worker handler that keeps one session and, on each run, reloads that session's TM, doing
 * nothing if none is set.
 */
namespace Telvinia.TE.Ops
{
    using Telvinia.Component;
    using Telvinia.Data.Base;

    public class AsyncTMReload : BWEventHandlerEmpty
    {
        private readonly SessionIF s;

        public AsyncTMReload(SessionIF s)
        {
            this.s = s;
        }

        public override void Run2(WorkArgs e)
        {
            // When TM is null, the run ends without work instead of throwing.
            if (!(this.s.TM is null))
            {
                this.s.TM.Reload(e.ps, this.s.DS.IniObject.useChkCul);
            }
        }
    }
}
