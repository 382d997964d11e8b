/*
 * Orders MetaDataBaseSelect items by Name, handing the comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectName : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        /// <summary>
        /// Private, so D (built with false) and A (default true) are the only instances; the flag
        /// is passed to the base constructor.
        /// </summary>
        private BelnerenMetaDataTMSelectName(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectName D = new BelnerenMetaDataTMSelectName(false);
        public static readonly BelnerenMetaDataTMSelectName A = new BelnerenMetaDataTMSelectName();

        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            return BelnerenStrLow.A.Compare(x.Name, y.Name);
        }
    }
}
