/*
 * Comparers for cultures and culture pairs, built on a base class that takes an ascending flag. A
 * culture comparer picks its rule from a fixed mode. The pair comparer reuses the strict culture
 * comparer on the source culture and on the target culture.
 */
using System;

namespace Telvinia.Data.Base {
    public class BelnerenCulPair : Telvinia.Component.BelnerenAbsInvertibleCls<CulPair> {
        static public readonly BelnerenCulPair I = new BelnerenCulPair();
        private BelnerenCulPair(bool asc = true) : base(asc) { }
        private int belnerenSrc(CulPair x, CulPair y) => BelnerenCul.STRICT.Compare(x.Src, y.Src);
        private int belnerenTgt(CulPair x, CulPair y) => BelnerenCul.STRICT.Compare(x.Tgt, y.Tgt);
        public override int belneren(CulPair x, CulPair y) {
            // Hands both comparisons, source before target, to the inherited belnerenPrp.
            return belnerenPrp(x, y, belnerenSrc, belnerenTgt);
        }
    }

    public class BelnerenCul : Telvinia.Component.BelnerenAbsInvertibleCls<Cul> {
        private CulCompareModeEnum Mode { get; set; }
        public BelnerenCul(bool asc, CulCompareModeEnum mode) : base(asc) { Mode = mode; }
        /// <summary>
        /// ASCIETF and DSCIETF differ only in the ascending flag given to the base.
        /// </summary>
        public static readonly BelnerenCul ASCIETF = new BelnerenCul(true, CulCompareModeEnum.IETF);
        public static readonly BelnerenCul DSCIETF = new BelnerenCul(false, CulCompareModeEnum.IETF);
        public static readonly BelnerenCul DISP = new BelnerenCul(true, CulCompareModeEnum.DisplayName);
        public static readonly BelnerenCul STRICT = new BelnerenCul(true, CulCompareModeEnum.Strict);
        public override int belneren(Cul c1, Cul c2) {
            switch (Mode) {
                case CulCompareModeEnum.IETF:
                    return c1.CompLngReg(c2);
                case CulCompareModeEnum.DisplayName:
                    // String.Compare with two arguments uses the current culture and sorts a null
                    // name before any other name.
                    return String.Compare(c1.DisplayName, c2.DisplayName);
                case CulCompareModeEnum.Strict:
                    return c1.CompStrict(c2);
                default:
                    // A mode outside the three cases makes every two cultures compare as equal.
                    return 0;
            }
        }
    }
}
