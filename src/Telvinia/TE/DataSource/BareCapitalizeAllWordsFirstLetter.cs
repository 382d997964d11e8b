/*
 * Capitalizes the first letter of every word in the target document, passing the target culture
 * kept by the base.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.Components;

namespace Telvinia.TE.DataSource
{
	public class BareCapitalizeAllWordsFirstLetter : AbsBareOpDelegateXFDoc
	{
		protected override void xform(DocumentIF doc)
		{
			DocumentOperations.CapitalizeWords(doc, paraCB.Callback.Culs.Tgt);
		}

	}
}
