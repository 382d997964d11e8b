/*
 * Holds the three tables of one TM database in memory, as read for backup and restore. It also
 * carries a source descriptor that names the database.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>the tables of a TM database as they are (for backup and restore)</summary>
    public class RawTM : DocIF
    {
        public RawTM(string name, RawTMMeta meta, List<RawTMTxt> txts, List<RawTMEntry> entries)
        {
            Name = name;
            Meta = meta;
            Txts = txts;
            Entries = entries;
            // The source has a single key, the database name, and the rawTM format.
            Src = new SrcData(new List<string> { name }, FmtEnum.rawTM);
        }

        public SrcData Src { get; set; }

        public string Name { get; private set; }
        public RawTMMeta Meta { get; private set; }
        public List<RawTMTxt> Txts { get; private set; }
        public List<RawTMEntry> Entries { get; private set; }
    }
}
