/*
 * Orders MetaDataBaseSelect items by the Chu value inside CreChgUsrDate, handing the comparison to
 * BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectChu : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        /// <summary>
        /// Private, so D (built with false) and A (default true) are the only instances; the flag
        /// goes to the base.
        /// </summary>
        private BelnerenMetaDataTMSelectChu(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectChu D = new BelnerenMetaDataTMSelectChu(false);
        public static readonly BelnerenMetaDataTMSelectChu A = new BelnerenMetaDataTMSelectChu();

        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            return BelnerenStrLow.A.Compare(x.CreChgUsrDate.Chu, y.CreChgUsrDate.Chu);
        }
    }
}
