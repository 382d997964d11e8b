/*
 * Describes a TrmIF grid column by image: getKey turns each term's Typ into the string key, and
 * ExtTermType.TermTypStrToBitmap goes to the base with two BelnerenTrmTyp instances.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.UIForms.TE
{
	public class ColDscImgTrmTyp : ColDscImg<TrmIF>
	{
		public ColDscImgTrmTyp()
			: base(ExtTermType.TermTypStrToBitmap, new List<Telvinia.Component.BelnerenAbsInvertible<TrmIF>>() { new BelnerenTrmTyp(true), new BelnerenTrmTyp(false) }, "Typ")
		{ }

		public override string getKey(TrmIF o)
		{
			return o.Typ.ToString();
		}
	}
}
