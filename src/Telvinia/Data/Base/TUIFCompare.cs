/*
 * Comparers for translation units built on BelnerenAbsInvertibleCls, with the ascending flag
 * passed to the base. The base class supplies field comparisons: source or target text, target
 * change date, id, target project, preparsed texts, a culture column read through DataRowCacheTM,
 * text pair and culture pair. Each subclass chains some of them through belnerenPrp, which decides
 * on the first non-zero result. Several subclasses expose a single shared instance I.
 */
using Telvinia;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public abstract class BelnerenTUIFBase : BelnerenAbsInvertibleCls<TUIF> {
		public BelnerenTUIFBase(bool asc) : base(asc) {
		}

		protected int belnerenSrcTxt(TUIF x, TUIF y) => x.TxtPair.Src.CompareTo(y.TxtPair.Src);

		protected int belnerenTgtChdAsc(TUIF x, TUIF y) => x.TUVPair.Tgt.chd.CompareTo(y.TUVPair.Tgt.chd);

		/// <summary>
		/// Negating the ascending comparison puts later change dates first.
		/// </summary>
		protected int belnerenTgtChdDsc(TUIF x, TUIF y) => -belnerenTgtChdAsc(x, y);

		protected int belnerenID(TUIF x, TUIF y) => x.tuid.CompareTo(y.tuid);

		protected int belnerenPrjTgt(TUIF x, TUIF y) => x.TUVPair.Tgt.prj.CompareTo(y.TUVPair.Tgt.prj);

		protected int belnerenTgtTxt(TUIF x, TUIF y) => x.TxtPair.Tgt.CompareTo(y.TxtPair.Tgt);

		protected int belnerenTgtSrcPP(TUIF x, TUIF y) => x.TUVPair.Src.preParsedText.CompareTo(y.TUVPair.Src.preParsedText);

		protected int belnerenTgtTxtPP(TUIF x, TUIF y) => x.TUVPair.Tgt.preParsedText.CompareTo(y.TUVPair.Tgt.preParsedText);

		/// <summary>
		/// Reads each unit's text column for culture c and compares it ignoring case under c.SGCul.
		/// </summary>
		protected int belnerenTxtPP(TUIF x, TUIF y, Cul c) => string.Compare((string)DataRowCacheTM.GETPROP(x, c.ColNameText), (string)DataRowCacheTM.GETPROP(y, c.ColNameText), true, c.SGCul);

		protected int belnerenTxtPair(TUIF x, TUIF y) => BelnerenTxtPair.I.Compare(x.TxtPair, y.TxtPair);

		protected int belnerenCulPair(TUIF x, TUIF y) => BelnerenCulPair.I.Compare(x.CulPair, y.CulPair);
	}
	public class BelnerenTUIFBaseByPrj : BelnerenTUIFBase {

		public BelnerenTUIFBaseByPrj(bool asc) : base(asc) {
		}

		public override int belneren(TUIF x, TUIF y) => belnerenPrp(x, y, this.belnerenPrjTgt);
	}
	public class BelnerenTUIFBaseByCulPreparsed : BelnerenTUIFBase {
		private readonly Cul c;
		private SortOrderEnum order;

		/// <summary>
		/// Only Ascending passes true to the base; Descending and None both pass false.
		/// </summary>
		public BelnerenTUIFBaseByCulPreparsed(Cul c, SortOrderEnum order) : base(order == SortOrderEnum.Ascending) {
			this.c = c;
			this.order = order;
		}

		private int belneren2(TUIF x, TUIF y) => belnerenTxtPP(x, y, c);

		/// <summary>
		/// With None every pair compares equal, so no order is imposed.
		/// </summary>
		public override int belneren(TUIF x, TUIF y) {
			switch (order) {
				case SortOrderEnum.None: return 0;
				default: return belnerenPrp(x, y, this.belneren2);
			}
		}
	}
	public class BelnerenTUIFBySrctxtascChddsc : BelnerenTUIFBase {

		public static readonly BelnerenTUIFBySrctxtascChddsc I = new BelnerenTUIFBySrctxtascChddsc();

		private BelnerenTUIFBySrctxtascChddsc() : base(true) {
		}

		/// <summary>
		/// Orders by source text, and within equal source text puts the newest target first.
		/// </summary>
		public override int belneren(TUIF x, TUIF y) => belnerenPrp(x, y, belnerenSrcTxt, belnerenTgtChdDsc);
	}
	public class BelnerenTUIFByIDTgttxt : BelnerenTUIFBase {
		public static readonly BelnerenTUIFByIDTgttxt I = new BelnerenTUIFByIDTgttxt();

		private BelnerenTUIFByIDTgttxt() : base(true) {
		}

		/// <summary>
		/// Orders by tuid, then by target text; TUBase.Equals and CompareTo use this instance.
		/// </summary>
		public override int belneren(TUIF x, TUIF y) => belnerenPrp(x, y, belnerenID, belnerenTgtTxt);
	}
	public class BelnerenTUIFByTgtTxtCulCTTgtPrj : BelnerenTUIFBase {
		public static BelnerenTUIFByTgtTxtCulCTTgtPrj I = new BelnerenTUIFByTgtTxtCulCTTgtPrj();
		private bool src;
		private bool tgt;
		private bool ct;
		private bool prj;
		private CulCompareModeEnum srccul;
		private CulCompareModeEnum tgtcul;

		/// <summary>
		/// The shared instance uses the defaults: all flags true and strict culture comparison.
		/// </summary>
		private BelnerenTUIFByTgtTxtCulCTTgtPrj(bool src = true, bool tgt = true, bool ct = true, bool prj = true, CulCompareModeEnum srccul = CulCompareModeEnum.Strict, CulCompareModeEnum tgtcul = CulCompareModeEnum.Strict) : base(true) {
			this.src = src;
			this.tgt = tgt;
			this.ct = ct;
			this.prj = prj;
			this.srccul = srccul;
			this.tgtcul = tgtcul;
		}

		/// <summary>
		/// When the ct flag is off, content type never separates two units.
		/// </summary>
		private int belnerenCT(TUIF x, TUIF y) => ct ? BelnerenCT.I.Compare(x.ct, y.ct) : 0;

		private int belnerenPrj(TUIF x, TUIF y) => prj ? BelnerenStr.A.Compare(x.TUVPair.Tgt.prj, y.TUVPair.Tgt.prj) : 0;

		/// <summary>
		/// Orders by text pair, then culture pair, then content type, then target project.
		/// </summary>
		public override int belneren(TUIF x, TUIF y) => belnerenPrp(x, y, belnerenTxtPair, belnerenCulPair, belnerenCT, belnerenPrj);

	}
}
