using System;
using System.IO;
using Telvinia.Spreadsheet;
using Xunit;

namespace TelviniaTE.Tests
{
    // 013: cells written through SpreadSheetFac come back from the saved file, .xls (olexlsf stand-in on NPOI) and .xlsx (EPPlus).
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
                var s = SpreadSheetFac.OpenOrCreate(fn, true, false);
                s.FirstSheet.SetValues(1, "Motor ein", "Motor on");
                s.FirstSheet.SetValue(2, 1, "Zeile 1\nZeile 2");
                s.Save();
                s.Close();
                var r = SpreadSheetFac.OpenOrCreate(fn, false, true).FirstSheet;
                Assert.Equal(new[] { "Motor ein", "Motor on" }, r.GetValues(1, 2));
                Assert.Equal("Zeile 1\nZeile 2", r.GetValue(2, 1));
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
            Assert.Throws<ArgumentException>(() => SpreadSheetFac.OpenOrCreate("texts.csv", false, true));
        }
    }
}
