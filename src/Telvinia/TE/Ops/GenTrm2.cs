/*
 * Builds terminology from one of three sources chosen by sel. Spreadsheet rows go to
 * termi.ImportTrm. Text pairs from the TM, or the raw texts of the open data source, go to a
 * TerminologyGenerator over the data source's effective cultures. readXls turns each data row into
 * a TermRawXlsRow, reading the source and target column groups through readHalf, and closes the
 * spreadsheet on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Spreadsheet;

namespace Telvinia.TE.Ops
{
    /// <summary>
    /// fills a terminology from the open data source, from the TM, or from a terminology spreadsheet (the layout
    /// AsyncTrmExpXls writes, columns XLSColumns, terms from row 5): the current translation copied text by text, or
    /// split into word pairs (TerminologyGenerator)
    /// </summary>
    partial class GenTrm2
    {
        /// <summary>
        /// This is the first spreadsheet row read as a term; the rows above it are skipped.
        /// </summary>
        const int firstRowXls = 5;

        public void Run(PrgSinkIF ps)
        {
            switch (sel)
            {
                case ButtonSelection.SimpleExcel:
                    termi.ImportTrm(ps, readXls(ps));
                    break;
                case ButtonSelection.TM:
                    // The TM branch always passes true as TrmGen's flag; the default branch passes
                    // true only for CurrentTranslation.
                    new TerminologyGenerator(s.DS.EffCuls, termi).TrmGen(ps, true, s.TM.toRawTxtPairs(ps, s.DS.EffCuls, s.DS.IniObject.useChkCul));
                    break;
                default:
                    new TerminologyGenerator(s.DS.EffCuls, termi).TrmGen(ps, sel == ButtonSelection.CurrentTranslation,
                        s.DS.getRawTxts(ps).Select(p => p.Value).ToList());
                    break;
            }
        }

        List<TermRawXlsRow> readXls(PrgSinkIF ps)
        {
            var rows = new List<TermRawXlsRow>();
            SpreadSheetBase ss = SpreadSheetFac.OpenOrCreate(fp, false, true);
            try
            {
                SheetBase sheet = ss.FirstSheet;
                ps.Reset(sheet.RowCount);
                // Reads rows firstRowXls through RowCount inclusive, so a sheet with fewer rows
                // yields an empty list.
                for (int i = firstRowXls; i <= sheet.RowCount; i++)
                {
                    ps.Inc();
                    string grp = sheet.GetValue(i, (int)XLSColumns.GROUP);
                    // An empty or whitespace GROUP cell gives no relation ID; any other value must
                    // be a GUID, or Guid.Parse throws. The no-word flag is set only by a cell that
                    // is exactly "x".
                    rows.Add(new TermRawXlsRow
                    {
                        rel_id = grp.exIsNullOrWS() ? (Guid?)null : Guid.Parse(grp),
                        src = readHalf(sheet, i, XLSColumns.SRCID, XLSColumns.SRC, XLSColumns.SRCABB, XLSColumns.SRCCOMMENT),
                        tgt = readHalf(sheet, i, XLSColumns.TGTID, XLSColumns.TGT, XLSColumns.TGTABB, XLSColumns.TGTCOMMENT),
                        tgtNoW = sheet.GetValue(i, (int)XLSColumns.TGTNOWORD) == "x"
                    });
                }
            }
            finally
            {
                // This runs even when a parse throws, so the spreadsheet is closed on every path.
                ss.Close();
            }
            return rows;
        }

        static TermRawXlsRowHalf readHalf(SheetBase sheet, int i, XLSColumns id, XLSColumns txt, XLSColumns abb, XLSColumns com)
        {
            // Same rule as the group cell: a blank ID gives null, and anything else must be a
            // GUID.
            string uid = sheet.GetValue(i, (int)id);
            return new TermRawXlsRowHalf
            {
                uid = uid.exIsNullOrWS() ? (Guid?)null : Guid.Parse(uid),
                txt = sheet.GetValue(i, (int)txt),
                abb = sheet.GetValue(i, (int)abb),
                com = sheet.GetValue(i, (int)com)
            };
        }
    }
}
