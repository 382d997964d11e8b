/*
 * For rows whose getAmb is true, asks the data source, cast to DSDBIF, to uncompress items for the
 * row's translation ID.
 */
using System.Data;


using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public class BareUnCompress : AbsBareOpDelegate
	{
		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			if (!row.getAmb())
				return;

			int rowid = row.getTrnIDInt();
			(paraCB.Callback.Session.DS as DSDBIF).UncompressItems(rowid);
		}

	}
}
