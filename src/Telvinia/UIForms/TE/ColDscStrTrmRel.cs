/*
 * Text grid column showing each term's RelID under the name "Rel", with two BelnerenTrmRel
 * instances (built with true and false) handed to ColDscStrMedi.
 */
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE
{
	public class ColDscStrTrmRel : ColDscStrMedi<TrmIF>
	{
		public ColDscStrTrmRel()
			: base("Rel", new System.Collections.Generic.List<Telvinia.Component.BelnerenAbsInvertible<TrmIF>>() { new BelnerenTrmRel(true), new BelnerenTrmRel(false) })
		{ }

		public override object getDspVal(TrmIF o)
		{
			return o.RelID;
		}
	}
}
