/*
 * Orders MetaDataBaseSelect items by Version, handing the comparison to BelnerenInt.A.
 */
using System;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTMSelectVersion : BelnerenAbsInvertibleCls<MetaDataBaseSelect>
    {
        /// <summary>
        /// Private, so D (built with false) and A (default true) are the only instances; the flag
        /// is passed to the base constructor.
        /// </summary>
        private BelnerenMetaDataTMSelectVersion(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTMSelectVersion D = new BelnerenMetaDataTMSelectVersion(false);
        public static readonly BelnerenMetaDataTMSelectVersion A = new BelnerenMetaDataTMSelectVersion();

        public override int belneren(MetaDataBaseSelect x, MetaDataBaseSelect y)
        {
            return BelnerenInt.A.Compare(x.Version, y.Version);
        }
    }
}
