using System;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares where a word match sits, and mid is zero, meaning no bit is set.
    /// </summary>
    [Flags]
    public enum WordMatchType
    {
        mid       = 0,
        leading   = 1,
        trailing  = 2,
    }
}
