/*
 * Orders MetaDataTrnSelect items by Org, handing the comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectOrg : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        private BelnerenMetaDataTrnSelectOrg(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectOrg D = new BelnerenMetaDataTrnSelectOrg(false);
        public static readonly BelnerenMetaDataTrnSelectOrg A = new BelnerenMetaDataTrnSelectOrg();

        /// <summary>
        /// The sign of the result comes straight from BelnerenStrLow.A; D and A share this method
        /// and differ only in their base flag.
        /// </summary>
        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            return BelnerenStrLow.A.Compare(x.Org, y.Org);
        }
    }
}
