/*
 * Capitalizes the first letter of the target document's first word, using the target culture.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Components;

namespace Telvinia.TE.DataSource
{
	public class BareCapitalizeFirstWordFirstLetter : AbsBareOpDelegateXFDoc
	{
		protected override void xform(DocumentIF doc)
		{
			DocumentOperations.CapitalizeFirstWord(doc, paraCB.Callback.Culs.Tgt);
		}

	}
}
