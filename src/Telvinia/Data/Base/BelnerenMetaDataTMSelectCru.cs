/*
 * Orders MetaDataBaseSelect items by the Cru value inside CreChgUsrDate, handing the comparison to
 * BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectCru : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        private BelnerenMetaDataTMSelectCru(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectCru D = new BelnerenMetaDataTMSelectCru(false);
        public static readonly BelnerenMetaDataTMSelectCru A = new BelnerenMetaDataTMSelectCru();

        /// <summary>
        /// The sign of the result comes straight from BelnerenStrLow.A; D and A share this method
        /// and differ only in their base flag.
        /// </summary>
        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            return BelnerenStrLow.A.Compare(x.CreChgUsrDate.Cru, y.CreChgUsrDate.Cru);
        }
    }
}
