/*
 * Orders MetaDataBaseSelect items by the Crd value inside CreChgUsrDate, handing the comparison to
 * BelnerenTime.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectCrd : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        private BelnerenMetaDataTMSelectCrd(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectCrd D = new BelnerenMetaDataTMSelectCrd(false);
        public static readonly BelnerenMetaDataTMSelectCrd A = new BelnerenMetaDataTMSelectCrd();

        /// <summary>
        /// The sign of the result comes straight from BelnerenTime.A; D and A share this method and
        /// differ only in their base flag.
        /// </summary>
        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            return BelnerenTime.A.Compare(x.CreChgUsrDate.Crd, y.CreChgUsrDate.Crd);
        }
    }
}
