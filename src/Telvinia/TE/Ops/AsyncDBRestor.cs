/*
 * Wraps a database restore as a background job: the constructor prepares a DBRestor with the
 * master database and target address, Run2 runs it with the worker's progress sink, and completion
 * reports an error or success.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncDBRestor: BWEventHandlerEmpty
	{
		readonly DBRestor d;

		public AsyncDBRestor(SessionIF s,TEMasterDBIF tem,FullDBAddress dbaddr,string pgrestore,bool trn,bool trm,bool tm,string fn)
		{ d=new DBRestor(s,tem,dbaddr,pgrestore,trn,trm,tm,fn); }

		public override bool ShowPrg => false;


		public override void Error(ComplArgs e)
		{
			LogError("Restore failed:",e.Error);
			MsgError("error.Restore",e.Error.Message);
		}

		public override void Success(ComplArgs e)
		{ MsgInfo("info.RestoreCompleted"); }


		public override void Run2(WorkArgs wa)
		{ d.Run(wa.ps); }
	}
}
