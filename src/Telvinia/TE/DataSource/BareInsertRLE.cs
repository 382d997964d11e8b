/*
 * Puts U+202B at the start of the target text and after every newline, then rebuilds the document
 * from that string.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
	public class BareInsertRLE : AbsBareOpDelegateXFDoc
	{
		protected override void xform(DocumentIF doc)
		{
			string t = doc.GetText();
			t = "\u202B" + t.Replace("\n", "\n\u202B");
			doc.ClearText();
			doc.Insert(0, 0, t);
		}
	}
}
