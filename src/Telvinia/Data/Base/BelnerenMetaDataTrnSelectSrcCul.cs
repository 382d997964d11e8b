/*
 * Orders MetaDataTrnSelect items by their Lng text through BelnerenStrLow.A, with instance D built
 * with false and instance A with the default true.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectSrcCul : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        private BelnerenMetaDataTrnSelectSrcCul(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectSrcCul D = new BelnerenMetaDataTrnSelectSrcCul(false);
        public static readonly BelnerenMetaDataTrnSelectSrcCul A = new BelnerenMetaDataTrnSelectSrcCul();

        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            return BelnerenStrLow.A.Compare(x.Lng, y.Lng);
        }
    }
}
