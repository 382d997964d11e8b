using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// A bulk operation without user interface (batch jobs on a data source): no dialog, no question.
	/// </summary>
	public abstract class AbsBulkOpDelegateShell : AbsBulkOpDelegate1
	{
		private readonly BulkDelegateCallBacksBase cb;

		protected AbsBulkOpDelegateShell(BulkDelegateInit ini, BulkDelegateCallBacksBase cb)
			: base(ini, false)
		{
			this.cb = cb;
		}

		public override BulkDelegateCallBacksBase Callback => cb;

		public override bool Start()
		{
			PrepareStart();
			RunRows(PrgSinkDummy.I);
			return false;
		}
	}
}
