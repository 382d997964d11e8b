using System.Data;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Base of the bulk operations on one translation row (<see cref="IBareDelegate.rowDel"/>).
	/// </summary>
	public abstract class AbsBareOpDelegate : IBareOpDelegate
	{
		public bool ErrorOccured { get; protected set; }

		public bool Changed { get; protected set; }

		public abstract void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB);
	}
}
