/*
 * List input for terms that draws each entry with the bitmap for its term type, with every row
 * sized like the first bitmap.
 */
using System.Drawing;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE;

public class ucListInputTrm : ucListInput<TrmIF> {
	public ucListInputTrm() {
		pd = new(listBox1, getImg, ExtTermType.TermTypToBitmap.Values.First().Size);
	}
	private static Image getImg(TrmIF o) => ExtTermType.TermTypToBitmap[o.Typ];
}
