using System.Data;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Base of the bulk operations: rowDel changes each row the callbacks show (the filtered rows of the
	/// translation grid, or all rows of a data source in the shell).
	/// </summary>
	public abstract class AbsBulkOpDelegate1 : IBulkOpDelegate, IBulkDelegateCallbackSource
	{
		private readonly BulkDelegateInit ini;

		protected AbsBulkOpDelegate1(BulkDelegateInit ini, bool textOp)
		{
			this.ini = ini;
			TextOp = textOp;
		}

		public MenuParasEx MenuParas => ini.MenuParas;

		public IBulkDelegateCallbackSource WinTrans { get; set; }

		public abstract BulkDelegateCallBacksBase Callback { get; }

		/// <summary>the operation changes texts (the spelling of a changed row is checked again)</summary>
		public bool TextOp { get; }

		public string AutoRevisionDescriptionPre => ini.AutoRevisionKeyBefore;

		public string AutoRevisionDescriptionPost => ini.AutoRevisionKeyAfter;

		public string ConfirmDialogText => ini.YNBoxKey;

		public string ConfirmDialogHeader => ini.YNHeader;

		/// <summary>prepares the run after the dialog</summary>
		public virtual void PrepareStart()
		{
		}

		protected internal abstract void rowDel(DataRow row, int i);

		/// <returns>true if the operation was cancelled</returns>
		public abstract bool Start();

		protected void RunRows(PrgSinkIF ps)
		{
			int n = Callback.RowCount;
			ps.Reset(n);
			Callback.suspChanded = true;
			try
			{
				for (int i = 0; i < n && !ps.CancellationPending; i++)
				{
					rowDel(Callback.getRow(i), i);
					ps.Inc();
				}
			}
			finally
			{
				Callback.suspChanded = false;
			}
		}
	}
}
