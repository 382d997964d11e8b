/*
 * Declares the DatabaseRights flags and the DictionaryType kinds.
 */
using System;
namespace Telvinia.Data.Base
{
    /// <summary>
    /// Admin is int.MaxValue, so every bit below the sign bit is set. As a result, Admin includes
    /// Read through Compress and any other positive bit.
    /// </summary>
    [Flags]
    public enum DatabaseRights { Read = 1, Write = 2, Add = 4, Delete = 8, ImExport = 16, Compress = 32, Admin = int.MaxValue }

    public enum DictionaryType
    {
        PGTerm,
        PGTM,
        DummyTerm,
    }

}
