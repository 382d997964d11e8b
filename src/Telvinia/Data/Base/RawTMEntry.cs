/*
 * Holds one row of the TM entries table, a translation unit. It keeps four GUIDs, a flag, a
 * project string, a content type, two DateTime values and two strings.
 */
using System;

namespace Telvinia.Data.Base
{
    /// <summary>a row of tbl_tm_entries: a translation unit linking a source and a target text</summary>
    public class RawTMEntry
    {
        /// <summary>
        /// Every argument is stored unchanged, with no checks. Guid.Empty, null strings and default
        /// dates therefore pass through as given.
        /// </summary>
        public RawTMEntry(Guid id, Guid gid, Guid sid, Guid tid, bool tmp, string prj, TEContentType ct,
            DateTime crd, DateTime chd, string cru, string chu)
        {
            ID = id;
            GID = gid;
            SID = sid;
            TID = tid;
            this.tmp = tmp;
            this.prj = prj;
            this.ct = ct;
            this.crd = crd;
            this.chd = chd;
            this.cru = cru;
            this.chu = chu;
        }

        public Guid ID { get; private set; }
        public Guid GID { get; private set; }
        public Guid SID { get; private set; }
        public Guid TID { get; private set; }
        public bool tmp { get; private set; }
        public string prj { get; private set; }
        public TEContentType ct { get; private set; }
        public DateTime crd { get; private set; }
        public DateTime chd { get; private set; }
        public string cru { get; private set; }
        public string chu { get; private set; }
    }
}
