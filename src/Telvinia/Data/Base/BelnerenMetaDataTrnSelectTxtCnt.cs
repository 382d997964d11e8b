/*
 * Orders MetaDataTrnSelect items by their integer TxtCnt; D and A share the comparison and differ
 * only in their base flag.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectTxtCnt : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        private BelnerenMetaDataTrnSelectTxtCnt(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectTxtCnt D = new BelnerenMetaDataTrnSelectTxtCnt(false);
        public static readonly BelnerenMetaDataTrnSelectTxtCnt A = new BelnerenMetaDataTrnSelectTxtCnt();

        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            // Subtracts the counts: TxtCnt 10 against 4 gives 6, so y sorts first; equal counts
            // give 0.
            return x.TxtCnt - y.TxtCnt;
        }
    }
}
