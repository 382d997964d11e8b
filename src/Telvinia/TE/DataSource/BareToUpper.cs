/*
 * Uppercases the whole target document, from its first position to the end of its last line,
 * passing the target culture.
 */
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public class BareToUpper : AbsBareOpDelegateXFDoc
	{
		protected override void xform(DocumentIF doc)
		{
			doc.ChangeCasing(DocPosFac.Create(0, 0), DocPosFac.Create(doc.LineCount - 1, doc.GetLineLength(doc.LineCount - 1)), CharCasing.Upper, paraCB.Callback.Culs.Tgt);
		}

	}
}
