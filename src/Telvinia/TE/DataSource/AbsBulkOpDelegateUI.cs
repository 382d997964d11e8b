using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// A bulk operation of the translation window: optional dialog, the question whether to go on, an automatic
	/// revision before and after (database projects), the rows changed in a progress dialog.
	/// </summary>
	public abstract class AbsBulkOpDelegateUI : AbsBulkOpDelegate1
	{
		private BulkDelegateCallBacksBase callback;

		protected AbsBulkOpDelegateUI(BulkDelegateInit ini, bool textOp)
			: base(ini, textOp)
		{
		}

		/// <summary>the callbacks of the translation window, taken anew at each run</summary>
		public override BulkDelegateCallBacksBase Callback => callback ?? (callback = WinTrans.Callback);

		public virtual Form Dialog => null;

		/// <summary>creates the dialog; none by default</summary>
		public virtual void PrepareDialog()
		{
		}

		public override bool Start()
		{
			callback = WinTrans.Callback;
			PrepareDialog();
			Form dia = Dialog;
			if (dia != null && dia.ShowDialog() != DialogResult.OK)
				return true;
			if (ConfirmDialogText != null && !ExTEMessageBoxIF.ActiveUIFB.ShowYesNo(ConfirmDialogHeader, ConfirmDialogText))
				return true;
			PrepareStart();
			CreateRevision(AutoRevisionDescriptionPre);
			var pgw = new PGWDialogwKey(new BWEventHandlerDel(wa => RunRows(wa.ps),
				hErr: e => ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError", e.Error.Message)), MenuParas.Description);
			pgw.DoWorkerAndWait(true);
			CreateRevision(AutoRevisionDescriptionPost);
			return pgw.Cancelled;
		}

		private void CreateRevision(string key)
		{
			if (key != null && Callback.DS is DSDBIF)
				new AutoRevisionContext(Callback.Session).CreateRevision(null, key, false, false);
		}
	}
}
