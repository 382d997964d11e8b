using System;


namespace Telvinia.TE.DataSource
{

	using Telvinia.Component;
	using Telvinia.Data.Base;

	using System.Data;

	/// <summary>
	/// Applies an arbitrary <code>DataRow</code> <code>Filter</code> asynchronously.
	/// </summary>
	internal class AsyncFilter : BWEventHandlerEmpty
	{
		private readonly FilterAbs<DataRow> f;

		/// <summary>
		/// Called on every read of c, so Run2 uses whatever cache the getter returns when the work
		/// runs, not at construction.
		/// </summary>
		private readonly Func<DataRowCacheTrn> cg;
		private DataRowCacheTrn c => cg();

		public AsyncFilter(FilterAbs<DataRow> f, Func<DataRowCacheTrn> cg)
		{
			this.cg = cg;
			this.f = f;
		}

		/// <summary>
		/// Adds filter f to that cache, passing e.ps along.
		/// </summary>
		public override void Run2(WorkArgs e)
		{
			c.AddFilter(f, e.ps);
		}

	}

}
