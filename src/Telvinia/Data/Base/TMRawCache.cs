using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>translation units held in memory, e.g. as loaded from a TM database or a data source</summary>
    public class TMRawCache : TMRawCacheIF
    {
        public TMRawCache(string db, bool hasDates, CulPair cp, List<TUIF> rows)
        {
            this.db = db;
            this.hasDates = hasDates;
            Rows = rows;
            Culs = new TermiCuls(cp.Src, new List<Cul> { cp.Src }, new List<Cul> { cp.Tgt });
            Culs.setCuls(cp);
        }

        /// <summary>the units of a TM database for one source and several target cultures</summary>
        public TMRawCache(string db, Cul src, List<Cul> tgts, List<TUIF> rows)
        {
            this.db = db;
            hasDates = true;
            Rows = rows;
            Culs = new TermiCuls(src, new List<Cul> { src }, tgts);
            Culs.setCuls(new CulPair(src, Cul.INVARIANT), new List<Cul> { src }, tgts);
        }

        public List<TUIF> Rows { get; private set; }
        public int Count { get { return Rows.Count; } }
        public bool hasDates { get; private set; }
        public TermiCuls Culs { get; private set; }
        public string db { get; private set; }

        public override string ToString() { return db + ": " + Count; }
    }
}
