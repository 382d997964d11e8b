/*
 * Orders MetaDataBaseSelect items by the Chd value inside CreChgUsrDate, handing the comparison to
 * BelnerenTime.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectChd : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        /// <summary>
        /// Private, so D (flag false) and A (default true) are the only instances; the flag goes to
        /// the base constructor.
        /// </summary>
        private BelnerenMetaDataTMSelectChd(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectChd D = new BelnerenMetaDataTMSelectChd(false);
        public static readonly BelnerenMetaDataTMSelectChd A = new BelnerenMetaDataTMSelectChd();

        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            return BelnerenTime.A.Compare(x.CreChgUsrDate.Chd, y.CreChgUsrDate.Chd);
        }
    }
}
