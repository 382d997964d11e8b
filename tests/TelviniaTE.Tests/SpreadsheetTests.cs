/*
 * Writes spreadsheet cells through the library, saves them, reads them back from the file and
 * checks the result. Each test uses a fresh temp file named by a new Guid and deletes it in a
 * finally block, so a failed assertion leaves no file behind. The injection test builds one
 * workbook in stages: values, then formats, then sum formulas, each stage given only the file
 * path. The file is opened with EPPlus only after all stages have run.
 */
using System;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Spreadsheet;
using Xunit;

namespace TelviniaTE.Tests
{
    // Telvinia.Spreadsheet: cells written through SpreadSheetFac come back from the saved file, .xls (olexlsf stand-in on NPOI) and .xlsx (EPPlus).
    // Telvinia.Data.Base: values, formats and sum formulas injected into an existing workbook (ExtracInjecXlx*EPP).
    public class SpreadsheetTests
    {
        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void SpreadSheetFacRoundTrip(string ext)
        {
            var fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);
            try
            {
                // The first call gets flags (true, false) and creates the file; the read-back call
                // reverses them.
                var s = SpreadSheetFac.OpenOrCreate(fn, true, false);
                s.FirstSheet.SetValues(1, "Motor ein", "Motor on");
                s.FirstSheet.SetValue(2, 1, "Zeile 1\nZeile 2");
                s.Save();
                // Close follows Save so that the second OpenOrCreate reads the finished file.
                s.Close();
                var r = SpreadSheetFac.OpenOrCreate(fn, false, true).FirstSheet;
                Assert.Equal(new[] { "Motor ein", "Motor on" }, r.GetValues(1, 2));
                Assert.Equal("Zeile 1\nZeile 2", r.GetValue(2, 1));
                // Only rows 1 and 2 were written, so RowCount must be 2. The line break inside the
                // cell text must not add a row.
                Assert.Equal(2, r.RowCount);
            }
            finally
            {
                File.Delete(fn);
            }
        }

        [Fact]
        public void SpreadSheetFacRefusesOtherExtensions()
        {
            // Only .xls and .xlsx are accepted; any other extension throws before a sheet is
            // returned.
            Assert.Throws<ArgumentException>(() => SpreadSheetFac.OpenOrCreate("texts.csv", false, true));
        }

        [Fact]
        public void InjectValuesFormatsAndSumsIntoWorkbook()
        {
            var fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                fn.ExEPPCreateNew("Kalkulation");
                var vals = new XLXValList();
                // By the assertions below, the values 4 and 5 land in B3 and C3, which makes
                // SUM(B3:C3) = 9.
                vals.AddHor(2, 3, 4, 5);
                vals.Add(2, 4, "Summe");
                new ExtracInjecXlxEPP(fn).Inject(vals, PrgSinkDummy.I);
                var fmts = new XlxDocFmt(new XLXFmtList(), false);
                // The assertions expect this range to give B3 the 0% number format, and a
                // bold-italic font with a dotted line as read back through getFmt.
                fmts.FmtsCell.Add(new XlxRange(2, 3, 2, 1), XLXFmt.WTRNPRC);
                // Width 30 for column 2, checked through ws.Column(2).Width.
                fmts.AddColWidths(30, 2);
                new ExtracInjecXlxFmtEPP(fn).Inject(fmts, PrgSinkDummy.I);
                var sums = new XLXSumList();
                sums.Add(new XlxSumHorizontal(2, 3, 2));
                new ExtracInjecXlxSumEPP(fn).Inject(sums, PrgSinkDummy.I);

                Assert.Equal("Summe", fn.ExEPPGetVals("Kalkulation", 4, 2));
                using (var epp = fn.ExEPPOpenFI())
                {
                    var ws = epp.getWS(0);
                    // EPPlus keeps the formula without a computed value, so GetValue would not
                    // return 9 until Calculate runs.
                    ws.Calculate();
                    Assert.Equal(("SUM(B3:C3)", 9d), (ws.Cells[3, 4].Formula, ws.Cells[3, 4].GetValue<double>()));
                    XLXFmt f = new ExtracInjecXlxFmtEPP(fn).getFmt(epp, new XlxAddr(0, 3, 3)).val;
                    Assert.Equal((FontFlags.BI.ToString(), EnumLineType.dotted), (f.FontFlags.ToString(), f.Line));
                    Assert.Equal(("0%", 30d, false), (ws.Cells[3, 2].Style.Numberformat.Format, ws.Column(2).Width, ws.View.ShowGridLines));
                }
            }
            finally
            {
                File.Delete(fn);
            }
            // The file was deleted in finally, so injecting into the missing workbook throws
            // ExcFile.
            Assert.Throws<ExcFile>(() => new ExtracInjecXlxEPP(fn).Inject(new XLXValList(), PrgSinkDummy.I));
        }

        // the TM export to XLSX (CACmd exportTmXlsx): a title block, the cultures as header, one row per unit
        [Fact]
        public void TranslationMemoryToXlsx()
        {
            var fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var cp = new CulPair(CulFac.FromIETF("de-DE"), CulFac.FromIETF("en-US"));
            var tus = new System.Collections.Generic.List<TUIF> { new TUTE(Guid.NewGuid(), new TxtPair("Pumpe", "pump"), cp, TEContentType.Text, "prj", false) };
            try
            {
                new AdaTMXLX(fn, new TMRawCache("tm_plant", false, cp, tus), new Telvinia.TE.Ops.Logger2(Telvinia.TE.Ops.Timer2.I, true), tus).WriteAll();
                using (var epp = fn.ExEPPOpenFI())
                {
                    var ws = epp.getWS(0);
                    // The memory name "tm_plant" shows as "plant" in B2. Row 5 is the culture
                    // header and ends with the source culture, and the single unit fills row 6.
                    Assert.Equal(("plant", "de-DE", "Pumpe", "pump"), (ws.Cells["B2"].Text, ws.Cells["A5"].Text.Split(' ').Last(), ws.Cells["A6"].Text, ws.Cells["B6"].Text));
                    Assert.True(ws.Cells["B5"].Style.Font.Bold);
                }
            }
            finally
            {
                File.Delete(fn);
            }
        }
    }
}
