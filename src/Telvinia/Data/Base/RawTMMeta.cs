/*
 * Holds one row of a TM database's info table: a version number, a culture and two DateTime
 * values, all stored unchanged.
 */
using System;

namespace Telvinia.Data.Base
{
    /// <summary>a row of a TM database's tbl_info</summary>
    public class RawTMMeta
    {
        public RawTMMeta(int version, Cul lng, DateTime crd, DateTime chd)
        {
            Version = version;
            this.lng = lng;
            this.crd = crd;
            this.chd = chd;
        }

        public int Version { get; private set; }
        public Cul lng { get; private set; }
        public DateTime crd { get; private set; }
        public DateTime chd { get; private set; }
    }
}
