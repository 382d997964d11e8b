/*
 * Creates a revision with the given text on a background worker; on failure the user sees the
 * inner exception's message when there is one, otherwise the error's own message.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncRevCreate: BWEventHandlerEmpty
	{
		readonly DSDBIF ds;
		readonly string txt;

		public AsyncRevCreate(DSDBIF ds,string t)
		{ this.ds=ds; this.txt=t; }

		public override void Run2(WorkArgs e)
		{ ds.CreateNewRevision(txt,false,e.ps); }

		public override void Error(ComplArgs e)
		{
			LogError("Creting revision failed",e.Error);
			MsgError("frmRevisions.CreateError",(e.Error.InnerException??e.Error).Message);
		}
	}
}
