/*
 * Defines a read-only view of cached rows. It exposes a List of TUIF, its Count, a hasDates flag,
 * TermiCuls and a db string. DSIF.ImportTranslations takes one of these.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{

    public interface TMRawCacheIF
    {
        List<TUIF> Rows { get;}
        int Count { get; }
        bool hasDates { get; }
        TermiCuls Culs { get; }
        string db { get; }
    }
}
