/*
 * Holds a translation memory's metadata as read from the database itself: name, version, source
 * culture, two dates, an entry count and a count of temporary entries. The indexer exposes them as
 * table columns in a different order from the constructor: the counts come before the dates.
 * ToString gives the name.
 */
using System;

namespace Telvinia.Data.Base
{
    /// <summary>the metadata of a translation memory as read from the TM database itself</summary>
    public class TMMetaData
    {
        public TMMetaData(string name, int version, Cul src, DateTime crd, DateTime chd, int cnt, int tmpCnt)
        {
            Name = name;
            Version = version;
            Src = src;
            Crd = crd;
            Chd = chd;
            Cnt = cnt;
            TmpCnt = tmpCnt;
        }

        public string Name { get; private set; }
        public int Version { get; private set; }
        public Cul Src { get; private set; }
        public DateTime Crd { get; private set; }
        public DateTime Chd { get; private set; }
        public int Cnt { get; private set; }
        public int TmpCnt { get; private set; }

        /// <summary>columns: database, version, source, entries, temporary entries, creation, last change</summary>
        public object this[int c]
        {
            get
            {
                switch (c)
                {
                    case 0: return Name;
                    case 1: return Version;
                    case 2: return Src;
                    case 3: return Cnt;
                    case 4: return TmpCnt;
                    case 5: return Crd;
                    case 6: return Chd;
                    default: return null;
                }
            }
        }

        public override string ToString() { return Name; }
    }
}
