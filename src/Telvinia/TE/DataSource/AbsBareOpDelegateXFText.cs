using System.Data;


using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Abstract class for <ul>
	/// <li>Transform of target text.</li> 
	/// </ul> It
	/// works on raw text direct.
	/// </summary>
	public abstract class AbsBareOpDelegateXFText : AbsBareOpDelegate
	{

		protected abstract string xform(string t);

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{

			string raw = row.getTxtRaw(paraCB.Callback.Culs.Tgt);

			string result = xform(raw);
			if (raw != result)
			{
				row[paraCB.Callback.Culs.Tgt.ColNameText] = result;
			}

		}

	}
}
