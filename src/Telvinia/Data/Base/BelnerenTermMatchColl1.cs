/*
 * Orders term match collections by DistPerc through the single shared instance I, passing true to
 * the invertible comparer base.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenTermMatchColl1 : BelnerenAbsInvertibleCls<TermMatchColl1IF>
    {
        public static readonly BelnerenTermMatchColl1 I = new BelnerenTermMatchColl1();

        private BelnerenTermMatchColl1() : base(true)
        {
        }

        public override int belneren(TermMatchColl1IF x, TermMatchColl1IF y)
        {
            // The result is negative, zero or positive by DistPerc, so 20 against 35 gives -15.
            return x.DistPerc - y.DistPerc;
        }
    }
}
