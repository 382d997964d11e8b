/*
 * Enumerates the formats a data source reports through DSIF.FileType. Unknown is 0 and is the
 * default.
 */
namespace Telvinia.Data.Base
{
    public enum FileType
    {
        Unknown,
        CSV,
        XML,
        ACCESS,
        DBA,
        POSTGRESQL,
        TXT,
        XLS,
        XLSX,
        EPLAN5,
        PROPERTIES,
    }
}
