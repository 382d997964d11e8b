/*
 * Orders MetaDataTrnSelect items by the Chd value inside CreChgUsrDate, handing the comparison to
 * BelnerenTime.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectChd : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        /// <summary>
        /// Private, so D (flag false) and A (default true) are the only instances; the flag goes to
        /// the base constructor.
        /// </summary>
        private BelnerenMetaDataTrnSelectChd(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectChd D = new BelnerenMetaDataTrnSelectChd(false);
        public static readonly BelnerenMetaDataTrnSelectChd A = new BelnerenMetaDataTrnSelectChd();

        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            return BelnerenTime.A.Compare(x.CreChgUsrDate.Chd, y.CreChgUsrDate.Chd);
        }
    }
}
