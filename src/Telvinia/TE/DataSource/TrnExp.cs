using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// texts of one header row written back to a file on export: header id, line number and the
    /// text of each culture (IETF tag)
    /// </summary>
    public class TrnExp
    {
        public TrnExp(int trnid, int lineno)
        {
            TrnID = trnid;
            LineNO = lineno;
        }

        public int TrnID { get; }
        public int LineNO { get; }
        public Dictionary<string, string> CulToTxt { get; } = new Dictionary<string, string>();
    }

    /// <summary>an exported row: its texts and its misc info</summary>
    public class tblExpRow
    {
        public tblExpRow(TrnExp trns, MiscInfo misc)
        {
            Trns = trns;
            Misc = misc;
        }

        public TrnExp Trns { get; }
        public MiscInfo Misc { get; }
    }
}
