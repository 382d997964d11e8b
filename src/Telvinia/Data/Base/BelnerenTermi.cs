using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenTermi : BelnerenAbsInvertibleCls<TerminologyIF>
    {
        public BelnerenTermi() : base(true) { }

        public override int belneren(TerminologyIF x, TerminologyIF y)
        {
            return BelnerenStr.A.Compare(x.NameFull, y.NameFull);
        }

        public static BelnerenTermi I = new BelnerenTermi();
    }
}
