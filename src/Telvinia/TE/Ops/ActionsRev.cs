/*
 * Revision commands started from the UI: deleting or creating a revision first asks the user, then
 * runs the matching background job in a progress dialog and blocks until it ends.
 */
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms;

namespace Telvinia.TE.Ops
{
	public static class ActionsRev
	{
		public static void RevDel(DSDBIF db,Revision selected)
		{
			if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("", "frmRevisions.DeleteRevision", selected.RevisionNumber))
				return;
			new PGWDialogwKey(new AsyncRevDelete(db,selected)).DoWorkerAndWait(false);
		}

		public static void RevCre(DSDBIF db)
		{
			using (var d = new frmRevisionText())
			{
				if (d.ShowDialog() == DialogResult.Cancel)
					return;
				new PGWDialogwKey(new AsyncRevCreate(db,d.txtRevisionText.Text),"progress.CreateNewRevision").DoWorkerAndWait(false);
			}
		}

		public static bool isRevisionAllowed(this SessionIF s,string msgKeyFail)
		{
			if (s.getDSDB().RevisionChangeAllowed())
				return true;
			var conc=s.getDSDB().GetConnectedClients();
			// Names the blocking client, preferring one logged in under another user than this
			// session; with no clients at all the warning shows NONE.
			var blockedby=conc.Where(p=>p.User!=s.Username).FirstOrDefault() ?? conc.FirstOrDefault();
			ExTEMessageBoxIF.ActiveUIFB.ShowWarning(msgKeyFail,blockedby?.User ?? "NONE" ?? " - ");
			return false;
		}
	}
}
