/*
 * Orders TxtPair items by Src, then by Tgt, both ordinally, through the single instance I.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenTxtPair : BelnerenAbsInvertibleCls<TxtPair>
    {
        static public readonly BelnerenTxtPair I = new BelnerenTxtPair();
        private BelnerenTxtPair(bool asc = true) : base(asc) { }
        private int belnerenSrc(TxtPair x, TxtPair y) => string.CompareOrdinal(x.Src, y.Src);
        private int belnerenTgt(TxtPair x, TxtPair y) => string.CompareOrdinal(x.Tgt, y.Tgt);
        public override int belneren(TxtPair x, TxtPair y)
        {
            return belnerenPrp(x, y, belnerenSrc, belnerenTgt);
        }
        /// <summary>
        /// Pairs equal in both parts hash alike, and a null pair hashes to 0; the newline between
        /// the parts keeps ("ab","c") and ("a","bc") apart unless a part contains one.
        /// </summary>
        public override int GetHashCode(TxtPair obj) => obj == null ? 0 : (obj.Src + "\n" + obj.Tgt).GetHashCode();
    }
}
