using System.Data;


using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Abstract class for <ul> <li>Transform of target text.</li>
	/// </ul> It works on raw text direct. It needs the source text too.
	/// </summary>
	public abstract class AbsBareOpDelegateXFTextS : AbsBareOpDelegate
	{
		protected abstract string xform(TxtPair tp);

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{

			TxtPair rawT = row.getTxtsRaw(paraCB.Callback.Culs);
			string result = xform(rawT);
			if (rawT.Tgt != result)
			{
				row.setTxtRaw(paraCB.Callback.Culs.Tgt, result);
			}

		}

	}
}
