/*
 * Deletes one revision of a database data source in the background; a failure is logged and shown
 * as a generic error.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncRevDelete: BWEventHandlerEmpty
	{
		readonly DSDBIF ds;
		readonly Revision rev;

		public AsyncRevDelete(DSDBIF ds,Revision rev)
		{ this.ds=ds; this.rev=rev; }

		public override void Run2(WorkArgs e)
		{ ds.DeleteRevision(e.ps,rev); }

		public override void Error(ComplArgs e)
		{
			LogError("Deleting revision failed",e.Error);
			MsgErrorGen(e.Error);
		}
	}
}
