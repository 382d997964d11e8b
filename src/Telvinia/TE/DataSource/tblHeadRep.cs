using System.Collections.Generic;

namespace Telvinia.TE.DataSource
{
    /// <summary>the rows of tbl_translation_header of one imported file</summary>
    public class tblHeadRep : List<tblHeadRow>
    {
        public tblHeadRep(IEnumerable<tblHeadRow> rows) : base(rows) { }
    }

    /// <summary>one row of tbl_translation_header: id, line number in the file and text id (or null)</summary>
    public class tblHeadRow
    {
        public tblHeadRow(int trnid, int lineno, string tid)
        {
            TrnID = trnid;
            LineNO = lineno;
            TID = tid;
        }

        public int TrnID { get; }
        public int LineNO { get; }
        public string TID { get; }
    }

    /// <summary>orders header rows as in the file: by line number, then by id</summary>
    public class BelnerenTblHeadRow : IComparer<tblHeadRow>
    {
        public int Compare(tblHeadRow x, tblHeadRow y)
        {
            int c = x.LineNO.CompareTo(y.LineNO);
            return c != 0 ? c : x.TrnID.CompareTo(y.TrnID);
        }
    }
}
