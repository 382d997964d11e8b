/*
 * Empties the target document; the base then writes the empty text back.
 */
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.DataSource
{
	public class BareClearTarget : AbsBareOpDelegateXFDoc
	{
		protected override void xform(DocumentIF doc)
		{
			doc.ClearText();
		}

	}
}
