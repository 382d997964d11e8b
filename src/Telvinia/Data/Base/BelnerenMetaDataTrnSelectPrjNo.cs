/*
 * Orders MetaDataTrnSelect items by PrjNo, handing the comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectPrjNo : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        private BelnerenMetaDataTrnSelectPrjNo(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectPrjNo D = new BelnerenMetaDataTrnSelectPrjNo(false);
        public static readonly BelnerenMetaDataTrnSelectPrjNo A = new BelnerenMetaDataTrnSelectPrjNo();

        /// <summary>
        /// The sign of the result comes straight from BelnerenStrLow.A; D and A share this method
        /// and differ only in their base flag.
        /// </summary>
        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            return BelnerenStrLow.A.Compare(x.PrjNo, y.PrjNo);
        }
    }
}
