using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using OfficeOpenXml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource;
using Xunit;

namespace TelviniaTE.Tests
{
    // 018 file data sources: DSFac picks the format by extension and content, the data source loads the texts,
    // saves a changed target into the file (through its work copy) and the file reads back the same way.
    // Every test file holds the source text "Hallo" and the target "Hello" in its first row.
    public class DataSourceFileTests
    {
        static readonly string data = Path.Combine(Path.GetDirectoryName(typeof(DataSourceFileTests).Assembly.Location), "data", "ds");

        static string dir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ds18", Path.GetRandomFileName());
            Directory.CreateDirectory(d);
            return d;
        }

        static string copy(params string[] files)
        {
            string d = dir();
            foreach (string f in files)
                File.Copy(Path.Combine(data, f), Path.Combine(d, f));
            return Path.Combine(d, files[0]);
        }

        static FileDataSource open(string fn)
        {
            FileDataSource ds = DSFac.CreateFileDatasource(fn, false, false, PrgSinkDummy.I).Item1;
            ds.GetTranslations(PrgSinkDummy.I);
            return ds;
        }

        static List<Cul> culs(FileDataSource ds) => ds.CulCol.getAllCuls().Select(p => p.Eff).ToList();

        static string txt(FileDataSource ds, int c) => ds.Tbl.Rows[0].getTxtFF(culs(ds)[c]);

        // opens, checks the first row, changes its target, saves, closes and opens again
        static void roundTrip<T>(string fn, string text = "Hi, there")
        {
            FileDataSource ds = open(fn);
            Assert.IsType<T>(ds);
            int rows = ds.Tbl.Rows.Count;
            Assert.Equal("Hallo", txt(ds, 0));
            Assert.Equal("Hello", txt(ds, 1));

            ds.Tbl.Rows[0][culs(ds)[1].ColNameText] = text;
            ds.SaveTranslations(culs(ds), false, BackupFileFormat.BakCsv, PrgSinkDummy.I);
            ds.Close();

            ds = open(fn);
            Assert.Equal(rows, ds.Tbl.Rows.Count);
            Assert.Equal("Hallo", txt(ds, 0));
            Assert.Equal(text, txt(ds, 1));
            ds.Close();
        }

        [Fact] public void WinCC7Csv() => roundTrip<WinCC7DataSourceCSV>(copy("wincc7_Texts.csv", "wincc7_Languages.csv"));
        [Fact] public void WinCC7Txt() => roundTrip<WinCC7DataSourceTxt>(copy("wincc7tab_Texts.txt", "wincc7tab_Languages.txt"));
        [Fact] public void WinCCTextLibrary() => roundTrip<WinCCTLDataSource>(copy("winccTL.txt"));
        [Fact] public void WinCCVF() => roundTrip<WinCCVFDataSource>(copy("winccVF.txt"));
        [Fact] public void WinCCFlex2005Csv() => roundTrip<WinCCFlex2005CSVDataSource>(copy("flex2005.txt"));
        [Fact] public void IntouchCsv() => roundTrip<IntouchDataSource>(copy("intouch.csv"));
        [Fact] public void EplanNeu() => roundTrip<DSEplanNeu>(copy("eplanneu.csv"));
        [Fact] public void SimpleCsv() => roundTrip<SimpleCSVDataSource>(copy("simple.txt"));
        [Fact] public void IntouchXmlWindows() => roundTrip<DSIntouchWin>(copy("intouchwin.xml"));
        [Fact] public void IntouchXmlAlarms() => roundTrip<DSIntouchAlm>(copy("intouchalm.xml"));
        [Fact] public void LanguageTexts() => roundTrip<LanguageTextDataSource>(copy("languagetexts.xml"));
        // EPLAN 5 loads and saves in the OEM code page of each language: "ü" must come back as "ü"
        [Fact] public void Eplan5() => roundTrip<EPlan5DataSource>(copy("eplan5.plc"), "Grün, hell");

        static string workbook(string name, bool xls, params string[][] rows)
        {
            string fn = Path.Combine(dir(), name);
            if (xls)
            {
                var wb = new HSSFWorkbook();
                var sh = wb.CreateSheet("Sheet1");
                for (int r = 0; r < rows.Length; r++)
                {
                    var row = sh.GetRow(r) ?? sh.CreateRow(r);
                    for (int c = 0; c < rows[r].Length; c++)
                        row.CreateCell(c).SetCellValue(rows[r][c]);
                }
                using (var fs = File.Create(fn)) wb.Write(fs);
            }
            else
                using (var p = new ExcelPackage(new FileInfo(fn)))
                {
                    var ws = p.Workbook.Worksheets.Add("Sheet1");
                    for (int r = 0; r < rows.Length; r++)
                        for (int c = 0; c < rows[r].Length; c++)
                            ws.Cells[r + 1, c + 1].Value = rows[r][c];
                    if (name.StartsWith("tia")) p.Workbook.Properties.SetCustomPropertyValue("TIA_Version", "1.3");
                    p.Save();
                }
            return fn;
        }

        [Fact] public void SimpleXlsx() => roundTrip<SimpleXLSDataSourceXML>(workbook("simple.xlsx", false, new[] { "de-DE", "en-US" }, new[] { "Hallo", "Hello" }, new[] { "Welt", "World" }));
        [Fact] public void SimpleXls() => roundTrip<SimpleXLSDataSourceXML>(workbook("simple.xls", true, new[] { "de-DE", "en-US" }, new[] { "Hallo", "Hello" }, new[] { "Welt", "World" }));
        [Fact] public void WinCCFlex2005Xls() => roundTrip<WinCCFlex2005XLSDataSource>(workbook("flex2005.xls", true,
            new[] { "$_Languages" }, new[] { "7(1) German", "9(1) English" }, new[] { "$_Typ" }, new[] { "Hallo", "Hello" }, new[] { "Welt", "World" }));
        [Fact] public void FactoryTalk() => roundTrip<DSFactoryTalk>(workbook("factorytalk.xlsx", false,
            new[] { "Server", "Component Type", "Component Name", "Description", "de-DE", "en-US" }, new[] { "srv", "Display", "Main", "d", "Hallo", "Hello" }));
        [Fact] public void TiaPortal() => roundTrip<DSTIA>(workbook("tia.xlsx", false,
            new[] { "Category", "ViewPath", "Internal ID", "Substitutions", "de-DE", "en-US" }, new[] { "Screens", "HMI/Screen_1", "1", "", "Hallo", "Hello" }));

        [Fact]
        public void UnknownExtensionIsAFileTypeError()
        {
            string fn = Path.Combine(dir(), "texts.abc");
            File.WriteAllText(fn, "de-DE;en-US\r\nHallo;Hello\r\n");
            Assert.Throws<DataSourceException>(() => DSFac.CreateFileDatasource(fn, false, false));
        }

        // WinCC VF keeps a font per language and text; SetFonts changes the font name of one language in every text
        [Fact]
        public void WinCCVFSetFontsChangesTheFontOfOneLanguage()
        {
            string fn = copy("winccVF.txt");
            FileDataSource ds = open(fn);
            CultureEntry en = ds.CulCol.getAllCuls().ElementAt(1);
            ds.SetFonts(new Dictionary<CultureEntry, FontSimpleEx> { { en, new FontSimpleEx("Tahoma", 10) } }, false, BackupFileFormat.BakCsv, PrgSinkDummy.I);
            ds.Close();
            string all = File.ReadAllText(fn);
            Assert.Contains("Text1;S;Hallo;Arial;10;False;False;False;Hello;Tahoma;10", all);
            Assert.Contains("Text2;S;Welt;Arial;10;False;False;False;World;Tahoma;10", all);
        }

        // a history of a file data source undoes and redoes cell edits in memory
        [Fact]
        public void HistoryUndoesAndRedoesAnEdit()
        {
            FileDataSource ds = open(copy("winccTL.txt"));
            string col = culs(ds)[1].ColNameText;
            HistIF h = ds.History;
            ds.Tbl.Rows[0][col] = "Hi";
            Assert.True(h.CanUndo);
            Assert.Equal(col, h.Undo().Column);
            Assert.Equal("Hello", ds.Tbl.Rows[0][col]);
            h.Redo();
            Assert.Equal("Hi", ds.Tbl.Rows[0][col]);
            ds.Close();
        }
    }
}
