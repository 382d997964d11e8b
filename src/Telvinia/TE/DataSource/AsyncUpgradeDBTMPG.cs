/*
 * Runs the upgrade of a Postgres translation memory as background work: the constructor wraps the
 * memory in an UpgradeDBTMPG, Run2 passes the work's progress sink to its UpgradeDatabase, and
 * Error both logs the failure and shows it to the user.
 */
using Telvinia.Component;
using Telvinia.Data.Base;


namespace Telvinia.TE.DataSource
{
    public class AsyncUpgradeDBTMPG : BWEventHandlerEmpty
    {
        private readonly UpgradeDBTMPG u;

        public AsyncUpgradeDBTMPG(PostgresDBTranslationMemory tmif)
        {
            u = new UpgradeDBTMPG(tmif);
        }

        public override bool ShowPrg { get { return false; } }
        /// <summary>
        /// show the error
        /// </summary>
        public override void Error(ComplArgs e)
        {
            LogError("Could not upgrade database", e.Error);
            MsgError("error.UpgradeDatabase", e.Error);
        }

        /// <summary>
        /// run the database upgrade
        /// </summary>
        public override void Run2(WorkArgs wa)
        {
            u.UpgradeDatabase(wa.ps);
        }
    }
}
