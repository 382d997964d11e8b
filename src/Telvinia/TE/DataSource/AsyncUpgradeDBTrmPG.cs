/*
 * Runs a PostgreSQL terminology database upgrade as background work without a progress display,
 * handing the work's progress sink to UpgradeDBTrmPG and logging and showing any failure.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
	public class AsyncUpgradeDBTrmPG : BWEventHandlerEmpty
	{
		readonly UpgradeDBTrmPG u;
		public AsyncUpgradeDBTrmPG(PostgresDBTerminology termi)
		{
			u = new UpgradeDBTrmPG(termi);
		}

		public override bool ShowPrg { get { return false; } }
		public override void Error(ComplArgs e)
		{
			LogError("Could not upgrade database", e.Error);
			MsgError("error.UpgradeDatabase", e.Error);
		}

		public override void Run2(WorkArgs wa)
		{
			u.UpgradeDatabase(wa?.ps);
		}
	}
}
