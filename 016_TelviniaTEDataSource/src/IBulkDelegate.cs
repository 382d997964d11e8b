namespace Telvinia.TE.DataSource {
	using System.Windows;
	using System.Windows.Forms;
	using Telvinia.Data;
	using Telvinia.Data.Base;
	using Telvinia.Data.RalroRix;
	using Telvinia.Globals;
	using Telvinia.Resources;
	using Telvinia.TE.Forms;
	using Telvinia.TE.Ops;
	using Telvinia.TE.Tools;
	using Telvinia.UIForms;
	using Telvinia.UIForms.TE;
	using cd = Telvinia.Debug.CD;

	public interface IBulkDelegateCallbackSource {
		BulkDelegateCallBacksBase Callback { get; }
	}

	public interface IBulkDelegate {
		IBulkDelegateCallbackSource WinTrans {
			get; set;
		}

		MenuParasEx MenuParas { get; }

		bool Start();
	}
}
