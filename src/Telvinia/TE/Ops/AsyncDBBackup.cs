/*
 * Wraps a database backup as a background job: the constructor prepares a DBBackup, Run2 runs it
 * with the worker's progress sink, and completion logs and reports an error or confirms success.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncDBBackup: BWEventHandlerEmpty
	{
		readonly DBBackup d;

		public AsyncDBBackup(SessionIF s,string pgdump,bool trn,bool trm,bool tm,string fn)
		{ d=new DBBackup(s,pgdump,trn,trm,tm,fn); }

		public override void Error(ComplArgs e)
		{
			LogError("Backup failed:",e.Error);
			MsgError("error.Backup",e.Error.Message);
		}

		public override bool ShowPrg => false;


		public override void Success(ComplArgs e)
		{ MsgInfo("info.BackupCompleted"); }


		public override void Run2(WorkArgs e)
		{ d.Run(e.ps); }
	}
}
