/*
 * Applies a document-level change to one row's target text. The row's content-type parser turns
 * the raw target into a document, the subclass's xform edits it, and the document is turned back
 * to raw. The row is written only when that raw text differs, and an empty target is skipped.
 */
using System.Data;


using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Abstract class for
	/// <ul>
	/// <li>Transform of target document.</li> 
	/// <li>Compress.</li> 
	/// </ul> 
	/// It uses a document.
	/// </summary>
	public abstract class AbsBareOpDelegateXFDoc : AbsBareOpDelegate
	{
		protected IBulkDelegateCallbackSource paraCB;

		protected abstract void xform(DocumentIF doc);

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			// Stored before xform runs, because subclasses read the target culture from this field
			// inside xform.
			this.paraCB = paraCB;

			TextParserIF tp = row.getCT().GetParser();
			string raw = row.getTxtRaw(paraCB.Callback.Culs.Tgt);
			if (raw.Length == 0)
				return;
			DocumentIF doc = tp.RawToDoc(raw);

			this.xform(doc);

			string result = tp.DocToRaw(doc);
			if (result != raw)
			{
				row.setTxtRaw(paraCB.Callback.Culs.Tgt, result);
			}
		}

	}
}
