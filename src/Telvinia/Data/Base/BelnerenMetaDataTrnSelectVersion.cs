/*
 * Orders MetaDataTrnSelect items by Version; D and A share the comparison and differ only in their
 * base flag.
 */
using System;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTrnSelectVersion : BelnerenAbsInvertibleCls<MetaDataTrnSelect>
    {
        private BelnerenMetaDataTrnSelectVersion(bool a = true) : base(a) { }

        public static readonly BelnerenMetaDataTrnSelectVersion D = new BelnerenMetaDataTrnSelectVersion(false);
        public static readonly BelnerenMetaDataTrnSelectVersion A = new BelnerenMetaDataTrnSelectVersion();

        public override int belneren(MetaDataTrnSelect x, MetaDataTrnSelect y)
        {
            // Subtracts directly rather than calling BelnerenInt.A: Version 5 against 2 gives 3,
            // so y sorts first.
            return x.Version - y.Version;
        }
    }
}
