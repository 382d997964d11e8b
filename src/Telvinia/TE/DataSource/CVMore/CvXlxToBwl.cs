/*
 * Vice turns each data row with a non-blank key into an entry and takes the entry's file name from
 * the sheet name through sheetToFile. Vers does the reverse: one sheet per distinct file, in
 * first-seen order, with sheet names produced by fileToSheet. The name mappings default to
 * identity, and the row key defaults to the image-number cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    /// <summary>
    /// A strike list workbook: one sheet per file, a header row, then one row per image
    /// (number, name, check mark) in the columns the table format names.
    /// </summary>
    public class CvXlxToBwl : CvDocAbs<XlxDocAgg, BlackWhiteList>
    {
        private readonly Func<XlxRow, string> rowToKey;
        private readonly TblFmt fmt;
        private readonly Func<string, string> sheetToFile;
        private readonly Func<string, string> fileToSheet;

        public CvXlxToBwl(Func<XlxRow, string> rowToKey, TblFmt fmt, Func<string, string> sheetToFile, Func<string, string> fileToSheet)
            : base(new CvConf(FileExtEnum.xlsx, FmtEnum.streichliste_v1_jca))
        {
            // The default key reads column COLIMGNo + 1, the same +1 that cll applies to format
            // column indices.
            this.rowToKey = rowToKey ?? (r => r.getStr(fmt.COLIMGNo + 1));
            this.fmt = fmt;
            this.sheetToFile = sheetToFile ?? (s => s);
            this.fileToSheet = fileToSheet ?? (s => s);
        }

        /// <summary>
        /// Data starts below the later of the header row and SPARSE: Header 1 with SPARSE 0 gives
        /// data from row 2 on.
        /// </summary>
        private int firstRow => Math.Max(fmt.SPARSE, fmt.Header) + 1;

        /// <summary>
        /// Returns "" for a negative column, a missing cell or a null value, so entry fields never
        /// hold null.
        /// </summary>
        private string cll(XlxRow r, int col) => col >= 0 && r.Clls.ContainsKey(col + 1) ? r.getStr(col + 1) ?? "" : "";

        public override BlackWhiteList Vice(XlxDocAgg d, PrgSinkIF ps, DocHook<XlxDocAgg, BlackWhiteList> hook = null)
        {
            XlxDoc doc = d.First;
            List<BlackWhiteListEntry> ents = doc.Rows.Where(p => p.k.row >= firstRow && rowToKey(p).exIsNotNullOrWS())
                .Select(p => new BlackWhiteListEntry(sheetToFile(doc.sheetnames[p.k.sheet]), rowToKey(p), cll(p, fmt.COLIMGName), cll(p, fmt.COLCHECK)))
                .ToList();
            return new BlackWhiteList(doc.Src.First, ents);
        }

        public override XlxDocAgg Vers(BlackWhiteList d, PrgSinkIF ps)
        {
            List<string> files = d.Rows.Select(p => p.File).Distinct().ToList();
            List<XlxRow> rows = new List<XlxRow>();
            for (int si = 0; si < files.Count; si++)
            {
                // A header row is written only when fmt.Header is positive; data rows on each
                // sheet restart at firstRow.
                if (fmt.Header > 0)
                    rows.Add(row(si, fmt.Header, "ID", "Name", "Check"));
                int ri = firstRow;
                foreach (BlackWhiteListEntry e in d.Rows.Where(p => p.File == files[si]))
                    rows.Add(row(si, ri++, e.INumber, e.ImgName, e.Checked));
            }
            return new XlxDocAgg(new XlxDoc(files.Select(fileToSheet).ToList(), null, d.Src.First, rows));
        }

        private XlxRow row(int sheet, int r, string no, string name, string chk)
        {
            SortedDictionary<int, string> clls = new SortedDictionary<int, string>();
            clls[fmt.COLIMGNo] = no;
            // A negative index marks a column the format lacks, so that cell is left out.
            if (fmt.COLIMGName >= 0) clls[fmt.COLIMGName] = name;
            if (fmt.COLCHECK >= 0) clls[fmt.COLCHECK] = chk;
            return new XlxRow(new XlxKey(sheet, r), clls);
        }
    }
}
