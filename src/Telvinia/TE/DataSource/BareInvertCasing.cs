/*
 * Inverts casing over the whole target document, from the start to the end of its last line, using
 * the target culture.
 */
using Telvinia.Data.RalroRix;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public class BareInvertCasing : AbsBareOpDelegateXFDoc
	{
		protected override void xform(DocumentIF doc)
		{
			doc.InvertCasing(DocPosFac.Create(0, 0), DocPosFac.Create(doc.LineCount - 1, doc.GetLineLength(doc.LineCount - 1)), paraCB.Callback.Culs.Tgt);
		}

	}
}
