using System;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// bits of a translation's custom flags (customflags) telling how it was translated; TrnManual
    /// is the "imported" flag (bit 0) set when a translation is taken from a translation memory
    /// </summary>
    [Flags]
    public enum DSRowTranslatedTypeFlags : long
    {
        None = 0,
        TrnManual = 1L << 0,
    }
}
