/*
 * Runs the data source's font copy on a background worker with the session's cultures, backup
 * settings and progress sink; a failure is logged and reported with a generic message.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncFntCopy: BWEventHandlerEmpty
	{
		SessionIF s {get;}

		public AsyncFntCopy(SessionIF s)
		{ this.s=s; }

		public override void Run2(WorkArgs e)
		{ s.DS.CopyFonts(s.Culs,s.UserSettings.BackupFiles,s.UserSettings.BackupFilesFormat,e.ps); }

		public override void Error(ComplArgs e)
		{
			LogError("Copying Fonts failed",e.Error);
			MsgError("error.CopyFonts");
		}
	}
}
