/*
 * A callback context with no grid behind it. Rows come straight from the data source's translation
 * table, fetched with PrgSinkDummy.I. Filtering is not offered: Filters is null, HasFilters is
 * false and ClearFilters does nothing.
 */
using System.Collections.Generic;
using System.Data;


using Telvinia.Component;
using Telvinia.Data.Base;


namespace Telvinia.TE.DataSource
{
	public class BulkDelegateCallBacksShell : BulkDelegateCallBacksBase
	{
		public BulkDelegateCallBacksShell(SessionIF s, DSIF ds, TranslationMemoryIF tm)
			: base(s, tm)
		{
			this.DS = ds;
		}

		public override List<FilterAbs<DataRow>> Filters =>
			null;


		/// <summary>
		/// The translation table is fetched again on every RowCount read and every getRow call.
		/// </summary>
		public override int RowCount => DS.GetTranslations(PrgSinkDummy.I).Rows.Count;


		public override bool HasFilters => false;

		public override void ClearFilters()
		{
		}

		public override DataRow getRow(int rowi)
		{
			return DS.GetTranslations(PrgSinkDummy.I).Rows[rowi];
		}

		public override DSIF DS { get; }
	}
}
