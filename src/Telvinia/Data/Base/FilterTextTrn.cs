/*
 * Text filter for DataRow rows that reads fields through DataRowCacheTrn.GETPROP.
 */
using System.Data;

namespace Telvinia.Data.Base;

public class FilterTextTrn : FilterText<DataRow>
{
    public FilterTextTrn(FilterTextData filter, bool hasCT)
        : base(filter, hasCT, DataRowCacheTrn.GETPROP)
    {
    }
}
