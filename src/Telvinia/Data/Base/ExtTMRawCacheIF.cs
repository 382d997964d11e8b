/*
 * Provides comparers for translation unit variants. The base class fixes ascending direction and
 * supplies field comparisons by change date, content type and text, which belnerenPrp chains in
 * order. One comparer sorts newest first, the other by content type and then text.
 */
using Telvinia;
using Telvinia.Component;
using Telvinia.Data.Base;
using System;


namespace Telvinia.Data.Base {
	public abstract class BelnerenTUVIFBelnerenBase : BelnerenAbsInvertibleCls<TUVIF> {
		protected BelnerenTUVIFBelnerenBase() : base(true) {
		}
		protected int belnerenCHD(TUVIF x, TUVIF y) => x.chd.CompareTo(y.chd);
		protected int belnerenCT(TUVIF x, TUVIF y) => BelnerenCT.I.Compare(x.ct, y.ct);
		protected int belnerenTxt(TUVIF x, TUVIF y) => BelnerenStr.A.Compare(x.txt, y.txt);
	}

	public class BelnerenTUVIFBelnerenChdDsc : BelnerenTUVIFBelnerenBase {
		public static readonly BelnerenTUVIFBelnerenChdDsc I = new BelnerenTUVIFBelnerenChdDsc();

		/// <summary>
		/// Negating the ascending change-date comparison puts the newest variants first.
		/// </summary>
		public override int belneren(TUVIF x, TUVIF y) => -belnerenPrp(x, y, belnerenCHD);
	}
	public class BelnerenTUVIFBelneren : BelnerenTUVIFBelnerenBase {
		public static readonly BelnerenTUVIFBelneren I = new BelnerenTUVIFBelneren();

		public override int belneren(TUVIF x, TUVIF y) => belnerenPrp(x, y, belnerenCT, belnerenTxt);
	}

}
