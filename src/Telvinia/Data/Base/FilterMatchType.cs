/*
 * Lists match position modes for filters, from FromStart to Complete. FromStart is 0 and is the
 * default.
 */
namespace Telvinia.Data.Base
{
    public enum FilterMatchType
    {
        FromStart, FromEnd, Indifferent, Complete
    }
}
