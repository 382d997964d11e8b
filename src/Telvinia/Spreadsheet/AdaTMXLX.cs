/*
 * Exports translation memory rows to a new spreadsheet. WriteAll deletes any existing file at fn
 * and writes a header row naming the source culture, then each target culture. It then writes one
 * row per TUIF, with the source text in column 1 and each target in the column under its header.
 * Finally it passes the sheet to FormatterXlsxTMExport.All with the column and row counts, and
 * saves. src and tgts are read from tm.Culs on every access.
 */
using Telvinia.Data.Base;
using Telvinia.Component;
using System.Collections.Generic;
using System.IO;
using System;
namespace Telvinia.Spreadsheet
{
    public class AdaTMXLX
    {
        string fn;
        TMRawCacheIF tm { get; }
        Cul src
        {
            get
            {
                return tm.Culs.src;
            }
        }
        List<TUIF> rows { get; }

        List<Cul> tgts
        {
            get
            {
                return tm.Culs.allTgts;
            }
        }

        LoggerIF l;
        public AdaTMXLX(string fn, TMRawCacheIF tm, LoggerIF l, List<TUIF> rows)
        {
            this.fn = fn;
            this.l = l;
            this.rows = rows;
            this.tm = tm;

        }
        public void WriteAll()
        {
            int row;
            int col;
            if (File.Exists(fn))
                File.Delete(fn);
            var xls = new SpreadsheetXML(fn);
            row = FormatterXlsxTMExport.headrow;
            col = 1;
            xls.FirstSheet.SetValue(row, col++, src.DisplayName + " : " + src.IetfLanguageTag);

            foreach (Cul tgt in tgts)
                xls.FirstSheet.SetValue(row, col++, tgt.DisplayName + " : " + tgt.IetfLanguageTag);
            row++;
            foreach (TUIF tu in rows)
            {
                col = 1;
                xls.FirstSheet.SetValue(row, col++, tu[src].txt);

                foreach (Cul tgt in tgts)
                {

                    // The column advances even when the unit lacks this culture, so that cell
                    // stays blank and later targets stay under their own headers.
                    if (tu.hasCul(tgt))
                        xls.FirstSheet.SetValue(row, col, tu[tgt].txt);
                    col++;
                }
                // Reports the zero-based index of the unit just written: with headrow 1, the first
                // data row is 2 and reports 0.
                l.logProgMed(row - FormatterXlsxTMExport.headrow - 1);
                row++;
            }
            // The column count is the source column plus one per target, so three targets give 4.
            FormatterXlsxTMExport.All(xls, tm.db.Substring(3), false, tgts.Count + 1, rows.Count);
            xls.Save();
        }
    }
}
