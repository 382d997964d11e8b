/*
 * Describes a TrmIF grid column by image: getKey turns each term's POS into the string key, and
 * ExtPartOfSpeech.POSStrToBitmap goes to the base with two BelnerenTrmPOS instances.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.UIForms.TE
{
	public class ColDscImgTrmPOS : ColDscImg<TrmIF>
	{
		public ColDscImgTrmPOS()
			: base(ExtPartOfSpeech.POSStrToBitmap, new List<Telvinia.Component.BelnerenAbsInvertible<TrmIF>>() { new BelnerenTrmPOS(true), new BelnerenTrmPOS(false) }, "POS")
		{ }

		public override string getKey(TrmIF o)
		{
			return o.POS.ToString();
		}
	}
}
