/*
 * Records which source names a document came from and its format. Its text form is the names
 * joined by commas, then a bar, then the format name, and ToString and the string constructor
 * share that form. For example, a.csv,b.csv|csv gives two names and format csv.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class SrcData
    {
        public List<string> All { get; private set; }
        public string Lead { get => All.First(); }
        /// <summary>
        /// Unlike Lead, which returns the first name, this throws unless exactly one name is held.
        /// </summary>
        public string First
        {
            get {
                if (this.All.Count != 1)
                    throw null;
                return this.All.First();
            }
        }
        public FmtEnum Fmt { get; private set; }

        // FromString
        public SrcData(string all) : this(all.Split('|'))
        { }

        public SrcData(string[] all) : this(
            all[0].Split(','),
            (FmtEnum)Enum.Parse(typeof(FmtEnum), all[1])
        )
        { }

        public static SrcData FromSingleFile(string oriname, FmtEnum orifmt)
        {
            return new SrcData(ExIenumerable.exToList(oriname),orifmt);
        }


        /// <summary>
        /// Any name containing a colon is rejected with an exception.
        /// </summary>
        public SrcData(IEnumerable<string> oriname, FmtEnum oriformat)
        {
            if (oriname.Any(p => p.Contains(':')))
                throw null;

            All = new List<string>(oriname);
            Fmt = oriformat;
        }


        public override string ToString()
        {
            return string.Join("|", ExString.exJoin(",",All), Fmt.ToString());
        }
    }
}
