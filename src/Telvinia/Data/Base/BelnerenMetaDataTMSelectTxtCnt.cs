/*
 * Orders MetaDataBaseSelect items by their integer TxtCnt; D and A share the comparison and differ
 * only in their base flag.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectTxtCnt : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        private BelnerenMetaDataTMSelectTxtCnt(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectTxtCnt D = new BelnerenMetaDataTMSelectTxtCnt(false);
        public static readonly BelnerenMetaDataTMSelectTxtCnt A = new BelnerenMetaDataTMSelectTxtCnt();

        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            // Subtracts the counts: TxtCnt 3 against 7 gives -4, so x sorts first; equal counts
            // give 0.
            return x.TxtCnt - y.TxtCnt;
        }
    }
}
