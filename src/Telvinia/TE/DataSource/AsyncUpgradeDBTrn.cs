/*
 * Runs a database upgrade as a background job: the constructor builds the upgrader for the given
 * PostgreSQL data source, Run2 performs the upgrade with the job's progress sink, and a failure is
 * logged and then reported to the user.
 */
using System.Data.Common;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
    public class AsyncUpgradeDBTrn : BWEventHandlerEmpty
    {
        readonly UpgradeDBTrn u;
        public AsyncUpgradeDBTrn(PostgreSQLDataSource ds)
        {
            u = new UpgradeDBTrn(ds);
        }

        /// <summary>
        /// The job runs with no progress display.
        /// </summary>
        public override bool ShowPrg
        {
            get { return false; }
        }

        public override void Error(ComplArgs e)
        {
            LogError("Could not upgrade database", e.Error);
            MsgError("error.UpgradeDatabase", e.Error);
        }
        public override void Run2(WorkArgs wa)
        {
            u.UpgradeDatabase(wa.ps);
        }
    }
}
