using System.Data;


using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Takes the mark "uncompressed" off a row.
	/// </summary>
	public class BareUnsetUncompressed : AbsBareOpDelegate
	{
		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			if (row.getUBelneren())
				row.setUBelneren(false);
		}
	}
}
