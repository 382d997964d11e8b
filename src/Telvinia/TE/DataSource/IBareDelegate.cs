namespace Telvinia.TE.DataSource {
	using System.Data;
	using Telvinia.Data;
	using Telvinia.Data.Base;
	using Telvinia.Data.RalroRix;
	using Telvinia.TE.Forms;


	public interface IBareDelegate {
		bool ErrorOccured { get; }

		/// <param name="row">The translation row to operate on</param>
		/// <param name="paraCB">Callback object</param>
		void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB);
	}

	public interface IBareOpDelegate : IBareDelegate {
		bool Changed { get; }
	}
}
