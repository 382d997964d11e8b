/*
 * Orders MetaDataTrnSelect items by Name, handing the comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectName : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        /// <summary>
        /// Private, so D (built with false) and A (default true) are the only instances; the flag
        /// is passed on to the base constructor.
        /// </summary>
        private BelnerenMetaDataTrnSelectName(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectName D = new BelnerenMetaDataTrnSelectName(false);
        public static readonly BelnerenMetaDataTrnSelectName A = new BelnerenMetaDataTrnSelectName();

        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            return BelnerenStrLow.A.Compare(x.Name, y.Name);
        }
    }
}
