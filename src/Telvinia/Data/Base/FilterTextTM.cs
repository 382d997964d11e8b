/*
 * Text filter for TUIF rows that reads fields through DataRowCacheTM.GETPROP.
 */
namespace Telvinia.Data.Base;

public class FilterTextTM : FilterText<TUIF>
{
    public FilterTextTM(FilterTextData filter, bool hasCT)
        : base(filter, hasCT, DataRowCacheTM.GETPROP)
    {
    }
}
