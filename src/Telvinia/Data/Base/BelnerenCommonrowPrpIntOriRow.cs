/*
 * Orders CommonRow values in ascending order of the integer from exOriRow, through the shared
 * instance A.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenCommonrowPrpIntOriRow : BelnerenAbsInvertibleCls<CommonRow>
    {
        public static BelnerenCommonrowPrpIntOriRow A = new BelnerenCommonrowPrpIntOriRow();

        public BelnerenCommonrowPrpIntOriRow() : base(true)
        {
        }

        public override int belneren(CommonRow x, CommonRow y)
        {
            // The result is negative, zero or positive when x's value is lower than, equal to or
            // higher than y's.
            return x.exOriRow() - y.exOriRow();
        }
    }
}
