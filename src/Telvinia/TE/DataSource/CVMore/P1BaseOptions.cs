using System;

namespace Telvinia.TE.DataSource.CVMore
{
    /// <summary>What a FactoryTalk parameter file line holds besides the value.</summary>
    [Flags]
    public enum P1BaseOptions
    {
        valhistory = 1,
        comment = 2,
        readwrite = 4,
        defval = 8
    }
}
