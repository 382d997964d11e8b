using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using OfficeOpenXml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using Xunit;

namespace TelviniaTE.Tests
{
    // File data sources: DSFac picks the format by extension and content, the data source loads the texts,
    // saves a changed target into the file (through its work copy) and the file reads back the same way.
    // Every test file holds the source text "Hallo" and the target "Hello" in its first row.
    // The file jobs of the main window run its actions on a session as frmMain fills it, without a licence (style Te):
    // what the licence gates is called past the check. They share the licence state with the licence tests.
    [Collection("LicData")]
    public class DataSourceFileTests
    {
        static readonly string data = Path.Combine(Path.GetDirectoryName(typeof(DataSourceFileTests).Assembly.Location), "data", "ds");

        static string dir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ds18", Path.GetRandomFileName());
            Directory.CreateDirectory(d);
            return d;
        }

        internal static string copy(params string[] files)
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
        [Fact] public void SimpleCsv() => roundTrip<SimpleCSVDataSource>(copy("simple.txt"), "Hi; \"there\"");
        [Fact] public void IntouchXmlWindows() => roundTrip<DSIntouchWin>(copy("intouchwin.xml"));
        [Fact] public void IntouchXmlAlarms() => roundTrip<DSIntouchAlm>(copy("intouchalm.xml"));
        [Fact] public void LanguageTexts() => roundTrip<LanguageTextDataSource>(copy("languagetexts.xml"));
        // EPLAN 5 loads and saves in the OEM code page of each language: "ü" must come back as "ü"
        [Fact] public void Eplan5() => roundTrip<EPlan5DataSource>(copy("eplan5.plc"), "Grün, hell");

        // a blank line inside a file or after the WinCC 7 languages ends neither
        [Fact]
        public void SimpleCsvWithABlankLine()
        {
            string fn = Path.Combine(dir(), "simple.txt");
            File.WriteAllText(fn, "de-DE;en-US\r\nHallo;Hello\r\n\r\nWelt;World\r\n");
            Assert.Equal(2, open(fn).Tbl.Rows.Count);
        }
        [Fact]
        public void WinCC7WithABlankLineAfterTheLanguages()
        {
            string fn = copy("wincc7_Texts.csv", "wincc7_Languages.csv");
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(fn), "wincc7_Languages.csv"), "\r\n");
            roundTrip<WinCC7DataSourceCSV>(fn);
        }

        // a WinCC VF tooltip line with fewer cells than languages loads, its missing text empty
        [Fact]
        public void WinCCVFShortTooltipLine()
        {
            string fn = copy("winccVF.txt");
            File.WriteAllText(fn, File.ReadAllText(fn).Replace("[EndPicture]", "Tip1;T;Tipp\r\n[EndPicture]"));
            FileDataSource ds = open(fn);
            Assert.Equal(3, ds.Tbl.Rows.Count);
            Assert.Equal(("Tipp", ""), (ds.Tbl.Rows[2].getTxtFF(culs(ds)[0]), ds.Tbl.Rows[2].getTxtFF(culs(ds)[1])));
            ds.Close();
        }

        // an EPLAN 5 row with fewer cells than languages loads, and its missing text can be given and saved
        [Fact]
        public void Eplan5RowWithoutTarget()
        {
            string fn = Path.Combine(dir(), "short.plc");
            File.WriteAllText(fn, "\"1:deutsch\",\"2:englisch\"\r\nHallo,Hello\r\nWelt\r\n");
            FileDataSource ds = open(fn);
            Assert.Equal(2, ds.Tbl.Rows.Count);
            ds.Tbl.Rows[1][culs(ds)[1].ColNameText] = "World";
            ds.SaveTranslations(culs(ds), false, BackupFileFormat.BakCsv, PrgSinkDummy.I);
            ds.Close();
            Assert.Equal("\"1:deutsch\",\"2:englisch\"\r\nHallo,Hello\r\nWelt,World\r\n", File.ReadAllText(fn));
        }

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

        // WinCC TL keeps the ANSI code page of each language
        [Fact]
        public void WinCCTextLibrarySavesInTheAnsiCodePage()
        {
            string fn = copy("winccTL.txt");
            roundTrip<WinCCTLDataSource>(fn, "Grün");
            Assert.Contains("1;Hallo;Gr\u00FCn\r\n", File.ReadAllText(fn, System.Text.Encoding.GetEncoding(1252)));
        }

        [Fact]
        public void UnknownExtensionIsAFileTypeError()
        {
            string fn = Path.Combine(dir(), "texts.abc");
            File.WriteAllText(fn, "de-DE;en-US\r\nHallo;Hello\r\n");
            Assert.EndsWith(ExLngTxts.ExlngDefTxt("session.FileTypeError"), Assert.Throws<DataSourceException>(() => DSFac.CreateFileDatasource(fn, false, false)).Message);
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

        #region jobs of the main window's File menu
        private class Msgs : TEMessageBoxIF
        {
            public readonly List<string> Ids = new List<string>();
            public void Invoke(Action a) => a();
            public void Invoke(Action a, object o) => a();
            public string Version => "";
            public object Main => null;
            public void ShowError(string textid, params object[] p) => Ids.Add(textid);
            public void ShowInfoW(object win, string id, params object[] p) => Ids.Add(id);
            public void ShowInfo(string id, params object[] p) => Ids.Add(id);
            public void ShowWarning(string id, params object[] p) => Ids.Add(id);
            public bool ShowYesNo(string hd, string id, params object[] p) => true;
            public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) => DiaRes.Yes;
            public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) => DiaRes.Negativ2;
            public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) => false;
            public void ShowStacktrace(Exception x) { }
        }

        private readonly Msgs msgs = new Msgs();

        public DataSourceFileTests()
        {
            ExTEMessageBoxIF.ActiveUIFB = msgs;
        }

        // File > Open as frmMain.OpenFile and InitializeData do it
        static Session openAsMain(string fn)
        {
            var s = new Session(new TEUserSettings("Te")) { SpellDicManager = new SpellDicManager(Path.Combine(Path.GetTempPath(), "no-dictionaries")) };
            var (ds, proj) = DSFac.CreateFileDatasource(fn, false, false);
            s.Set(ds, proj);
            ExIniObject.InitIni(s);
            ExIniObject.SetCulturesInIni(s);
            s.DS.GetTranslations(PrgSinkDummy.I);
            (s.DS as DataSourceBase).SetSourceAndTargetCulturesFromIni();
            s.DS.IniObject.Save(false);
            return s;
        }

        static void setTgt(SessionIF s, int row, string txt) => s.DS.Tbl.Rows[row][s.DS.EffTgtCul.ColNameText] = txt;

        static string tgts(SessionIF s) => string.Join("|", s.DS.Tbl.Rows.Cast<DataRow>().Select(r => r.getTxtRaw(s.DS.EffTgtCul)));

        static bool run(BWEventHandlerBase job)
        {
            var pg = new PGWDialogwKey(job, "actions.SaveData");
            pg.DoWorkerAndWait(false);
            return pg.Success;
        }

        // a file opened the first time takes its first language as the source and the next as the target, kept in <file>.te3.ini
        [Fact]
        public void OpenChoosesSourceAndTargetAndWritesTheSideFile()
        {
            string fn = copy("winccTL.txt");
            SessionIF s = openAsMain(fn);
            Assert.Equal(("de-DE", "en-US", "Hello|World"), (s.DS.EffSrcCul.Name, s.DS.EffTgtCul.Name, tgts(s)));
            Assert.Contains("TargetCulture=en-US", File.ReadAllText(fn + ".te3.ini"));
            s.DS.Close();
        }

        // Save: unlicensed AsyncSave leaves the file alone; past the check the file gets the edit and the old file a numbered backup
        [Fact]
        public void SaveWritesTheEditAndRotatesBackups()
        {
            string fn = copy("winccTL.txt");
            Session s = openAsMain(fn);
            setTgt(s, 0, "Hi");
            Assert.True(run(new AsyncSave(s, new object(), false)));
            Assert.Contains("1;Hallo;Hello", File.ReadAllText(fn));

            var f = (FileDataSource)s.DS;
            f.SaveTranslations(s.DS.EffTgtCul.exToList(), true, BackupFileFormat.BakCsv, PrgSinkDummy.I);
            setTgt(s, 0, "Hey");
            f.SaveTranslations(s.DS.EffTgtCul.exToList(), true, BackupFileFormat.BakCsv, PrgSinkDummy.I);
            Assert.False(s.DS.HasChanged);
            s.DS.Close();
            string stem = Path.Combine(Path.GetDirectoryName(fn), "winccTL");
            Assert.Contains("1;Hallo;Hello", File.ReadAllText(stem + ".000.bak.txt"));
            Assert.Contains("1;Hallo;Hi", File.ReadAllText(stem + ".001.bak.txt"));
            Assert.Equal("Hey|World", tgts(openAsMain(fn)));
        }

        // Save As: the side file goes along; past the check the new file holds the edit and the data source works on it
        [Fact]
        public void SaveAsWritesANewFileAndSwitchesToIt()
        {
            string fn = copy("winccTL.txt"), fn2 = Path.Combine(Path.GetDirectoryName(fn), "copy.txt");
            Session s = openAsMain(fn);
            setTgt(s, 1, "Earth");
            Assert.True(run(new AsyncSaveAs(s, fn2, new object())));
            Assert.True(File.Exists(fn2 + ".te3.ini") && !File.Exists(fn2));

            ((DSFileIF)s.DS).SaveTranslations(PrgSinkDummy.I, fn2, s.DS.EffTgtCul.exToList());
            Assert.Equal(fn2, s.DS.Filename);
            s.DS.Close();
            Assert.Contains("2;Welt;World", File.ReadAllText(fn));
            Assert.Equal("Hello|Earth", tgts(openAsMain(fn2)));
        }

        // Save As onto a file that is there already (the save dialog asked to replace it) replaces the file and its side file
        [Fact]
        public void SaveAsReplacesAnExistingFile()
        {
            string fn = copy("winccTL.txt"), fn2 = Path.Combine(Path.GetDirectoryName(fn), "old.txt");
            File.WriteAllText(fn2, "old");
            File.WriteAllText(fn2 + ".te3.ini", "old");
            Session s = openAsMain(fn);
            setTgt(s, 1, "Earth");
            Assert.True(run(new AsyncSaveAs(s, fn2, new object())));
            Assert.Contains("TargetCulture=en-US", File.ReadAllText(fn2 + ".te3.ini"));
            ((DSFileIF)s.DS).SaveTranslations(PrgSinkDummy.I, fn2, s.DS.EffTgtCul.exToList());
            s.DS.Close();
            Assert.Equal("Hello|Earth", tgts(openAsMain(fn2)));
        }

        // Autosave writes the work copy only; after a crash the file opens again recovered, with the edit
        [Fact]
        public void AutosaveKeepsEditsInTheWorkCopyForRecovery()
        {
            string fn = copy("winccTL.txt");
            Session s = openAsMain(fn);
            setTgt(s, 0, "Hi");
            ((FileDataSource)s.DS).Autosave(PrgSinkDummy.I, s.GetLicensedCultures(true).Where(p => !p.isRef).ToList());
            s.DS.Dispose();
            Assert.Contains("1;Hallo;Hello", File.ReadAllText(fn));

            s = openAsMain(fn);
            Assert.True(((FileDataSource)s.DS).Recovered && s.DS.HasChanged);
            Assert.Equal("Hi|World", tgts(s));
            s.DS.Close();
            Assert.False(File.Exists(fn + ".tmp"));
        }

        // Export for translators to XLSX and import the translated workbook back; a workbook in other languages is refused
        [Fact]
        public void ExportToXlsxAndImportTheTranslations()
        {
            string fn = copy("winccTL.txt"), xlsx = Path.Combine(Path.GetDirectoryName(fn), "ToTranslate.xlsx");
            Session s = openAsMain(fn);
            Assert.True(run(new AsyncExpXls(s, xlsx, false)));
            using (var p = new ExcelPackage(new FileInfo(xlsx)))
            {
                var ws = p.Workbook.Worksheets[1];
                Assert.Equal(("de-DE", "en-US", "Welt", "World"), (ws.Cells[3, 1].Text, ws.Cells[3, 2].Text, ws.Cells[5, 1].Text, ws.Cells[5, 2].Text));
                ws.Cells[5, 2].Value = "Earth";
                p.Save();
            }
            Assert.True(run(new AsyncImpTrn(s, xlsx, true, null)));
            Assert.Equal("Hello|Earth", tgts(s));

            string other = workbook("other.xlsx", false, new[] { "", "" }, new[] { "", "" }, new[] { "fr-FR", "it-IT", "ContentType" }, new[] { "Welt", "Mondo", "Text" });
            Assert.False(run(new AsyncImpTrn(s, other, true, null)));
            Assert.Equal("error.LoadImportFileError", msgs.Ids.Last());
            s.DS.Close();
        }

        // Import from another data source file: the texts of its source and target language; without overwrite only empty targets
        [Fact]
        public void ImportTranslationsFromAnotherFile()
        {
            string fn = copy("winccTL.txt"), other = copy("simple.txt");
            File.WriteAllText(other, "de-DE;en-US\r\nHallo;Howdy\r\nWelt;Globe\r\n");
            Session s = openAsMain(fn);
            setTgt(s, 1, "");
            Assert.True(run(new AsyncImpDS(s, other, false, null, null)));
            Assert.Equal("Hello|Globe", tgts(s));
            Assert.True(run(new AsyncImpDS(s, other, true, null, null)));
            Assert.Equal("Howdy|Globe", tgts(s));
            s.DS.Close();
        }

        // the translations of a term (context window of a terminology entry): the rows whose source holds it as a word
        [Fact]
        public void TranslationsMatchingATermHoldItAsAWord()
        {
            string fn = copy("simple.txt");
            File.WriteAllText(fn, "de-DE;en-US\r\nMotor 1 an;Motor 1 on\r\nMotorschutz;Motor guard\r\n");
            Session s = openAsMain(fn);
            Assert.Equal(new[] { "Motor 1 an" }, s.DS.GetTranslationsMatchingTerm(null, "motor", s.DS.EffCuls).Select(t => t.tp.Src));
            s.DS.Close();
        }

        // Statistics of a file: the dialog shows the data source's statistics text, without the database export button
        [Fact]
        public void StatisticsDialogShowsTheFileStatistics()
        {
            string fn = copy("winccTL.txt");
            SessionIF s = openAsMain(fn);
            using (var fp = new frmStatistics())
            {
                fp.txtStatistics.Lines = s.DS.GetStatisticsText();
                Assert.StartsWith(fn + ", ", fp.txtStatistics.Lines[0]);
                Assert.Empty(fp.Controls.Find("btnExport", true));
            }
            s.DS.Close();
        }

        // Project properties: another target language goes into the side file and the data source, and the file reopens with it
        [Fact]
        public void PropertiesChangeTheTargetLanguage()
        {
            string fn = copy("simple.txt");
            File.WriteAllText(fn, "de-DE;en-US;fr-FR\r\nHallo;Hello;Salut\r\n");
            SessionIF s = openAsMain(fn);
            IniObject ini = s.DS.IniObject;
            using (var fp = new frmProperties(s, false, ini))
            {
                var cbx = (ComboBox)fp.Controls.Find("cbxTargetLanguage", true)[0];
                cbx.SelectedItem = cbx.Items.Cast<Cul>().Single(c => c.Name == "fr-FR");
                fp.FrmToIni(ini);
                s.DS.IniObject.Save(false);
                s.DS.CulCol.HideAll();
                s.DS.CulCol.SetSrc(fp.SrcCul1);
                s.DS.CulCol.SetVisible(fp.SrcCul2, fp.SrcCul2 != null);
                s.DS.CulCol.SetTgt(fp.TgtCul);
            }
            Assert.Equal("Salut", tgts(s));
            s.DS.Close();
            Assert.Equal("fr-FR", openAsMain(fn).DS.EffTgtCul.Name);
        }

        // Recent files: an opened file comes first in File > Recent, is kept in the registry and its item carries the path
        [Fact]
        public void RecentFilesAreKeptNewestFirst()
        {
            string key = @"Software\TELVINIA global GmbH\TELVINIA TE test " + Guid.NewGuid();
            var mnu = new ToolStripMenuItem();
            var mru = new MRUList(null, key, mnu, 10, o => true);
            mru.Add("a.txt", true);
            mru.Add("b.txt", true);
            mru.Add("a.txt", true);

            var mnu2 = new ToolStripMenuItem();
            string clicked = null;
            new MRUList(null, key, mnu2, 10, o => true).MRUItemClicked += (o, e) => clicked = ((ToolStripMenuItem)o).Text;
            Registry.CurrentUser.DeleteSubKeyTree(key);
            Assert.Equal(new[] { "a.txt", "b.txt" }, mnu2.DropDownItems.Cast<ToolStripItem>().Select(p => p.Text));
            mnu2.DropDownItems[1].PerformClick();
            Assert.Equal("b.txt", clicked);
        }
        #endregion
    }

    // The File menu of the main window itself, as Program.Main makes it (style Te: a viewer), on the tests' UI thread:
    // File › Open of a WinCC TL file answered in the file dialog
    [Collection("LicData")]
    public class FileMenuTests
    {
        static object field(frmMain f, string name) => typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        static void withFile(Action<frmMain, SessionIF, UiAnswers, string> job, Action<UiAnswers> dialogs = null)
        {
            string fn = DataSourceFileTests.copy("winccTL.txt");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.GetDirectoryName(fn));
            var ui = new UiAnswers().File(fn);
            dialogs?.Invoke(ui);
            ui.Run(() =>
            {
                LanguageTexts.DONTFETCHTEXTS = true;
                LicData.I.clrData();
                frmMain f = Program.CreateMainForm();
                try
                {
                    frmSplash.CloseForm();
                    ExTEMessageBoxIF.ActiveUIFB = ui;
                    var s = (SessionIF)field(f, "Session_");
                    s.UserSettings.ValidateLanguages = false;
                    s.UserSettings.AutosaveInterval = 1; // Options: autosave every minute
                    f.Show();
                    Application.DoEvents(); // Shown opened the test host's first argument as a file
                    ui.Ids.Clear();
                    ((ToolStripItem)field(f, "mnuFileOpen")).PerformClick();
                    Application.DoEvents();
                    Assert.Equal("frmMain.LicNotValid", ui.Ids.Single());
                    ui.Ids.Clear();
                    job(f, s, ui, fn);
                }
                finally { f.Dispose(); }
            });
        }

        // the rows show in the translation grid; Close of an edited file asks: No keeps it open, Yes closes it unsaved
        [Fact]
        public void OpenShowsTheRowsAndCloseAsksForTheUnsavedEdit() => withFile((f, s, ui, fn) =>
        {
            var trn = (WindowTranslation)field(f, "wndTrn");
            int src = ((DataGridViewColumn)typeof(WindowTranslation).GetProperty("colSrc0", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(trn)).Index;
            int tgt = ((DataGridViewColumn)typeof(WindowTranslation).GetField("colTgt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(trn)).Index;
            var grid = trn.Controls.OfType<DataGridView>().First();
            Assert.Equal(new[] { "Hallo|Hello", "Welt|World" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[src].Value + "|" + r.Cells[tgt].Value));

            s.DS.Tbl.Rows[0][s.DS.EffTgtCul.ColNameText] = "Hi";
            var close = (ToolStripItem)field(f, "mnuFileClose");
            ui.Answer_ = DiaRes.Negativ2;
            close.PerformClick();
            Assert.NotNull(s.DS);
            ui.Answer_ = DiaRes.Yes;
            close.PerformClick();
            Assert.Null(s.DS);
            Assert.Equal(new[] { "info.InfoUnsavedChanges", "info.InfoUnsavedChanges" }, ui.Ids);
            Assert.Contains("1;Hallo;Hello", File.ReadAllText(fn));
        });

        // Close, open another file, Close again and Exit (the grid painted after each Close, as the File menu closing over
        // it has it painted): the grid closed paints no more rows, the next shows its own
        [Fact]
        public void CloseOpenAnotherCloseAndExit()
        {
            string second = GridMain.TextLibrary("1\tStop\tStop\r\n2\tSeite\tPage\r\n3\tAus\tOff\r\n");
            withFile((f, s, ui, fn) =>
            {
                var trn = (WindowTranslation)field(f, "wndTrn");
                var grid = trn.Controls.OfType<DataGridView>().First();
                int tgt = ((DataGridViewColumn)typeof(WindowTranslation).GetField("colTgt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(trn)).Index;
                ((ToolStripItem)field(f, "mnuFileClose")).PerformClick();
                grid.Refresh();
                ((ToolStripItem)field(f, "mnuFileOpen")).PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { "Stop", "Page", "Off" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[tgt].Value));
                ((ToolStripItem)field(f, "mnuFileClose")).PerformClick();
                grid.Refresh();
                ((ToolStripItem)field(f, "mnuFileExit")).PerformClick();
                Application.DoEvents();
                Assert.True(f.IsDisposed);
            }, ui => ui.File(second));
        }

        // the autosave timer runs every minute set; unlicensed its tick does not autosave (the messages window stays silent)
        [Fact]
        public void AutosaveTimerSkipsAnUnlicensedFile() => withFile((f, s, ui, fn) =>
        {
            var timer = f.AutosaveTimer;
            Assert.Equal((60000.0, true), (timer.Interval, timer.Enabled));
            typeof(frmMain).GetMethod("HandleAutosaveTimer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { timer, null });
            var msg = field(f, "wndMsg");
            Assert.DoesNotContain("info.Autosaving", ((Control)msg.GetType().GetField("tb", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(msg)).Text);
            s.DS.Close();
        });

        // File › Print preview: the preview's document prints the grid's rows (ink between the column header line and
        // the footer) on one page. Mono previews only for an installed printer (CUPS); without one the program's error shows.
        [Fact]
        public void PrintPreviewDrawsTheGridRows()
        {
            PrintDocument doc = null;
            bool printer = PrinterSettings.InstalledPrinters.Count > 0;
            withFile((f, s, ui, fn) =>
            {
                ((ToolStripItem)field(f, "mnuFilePrintPreview")).PerformClick();
                if (!printer)
                {
                    Assert.StartsWith("error.GenericError", ui.Ids.Single());
                    s.DS.Close();
                    return;
                }
                Assert.Empty(ui.Ids);
                var pc = new PreviewPrintController();
                doc.PrintController = pc;
                doc.Print();
                var page = (Bitmap)pc.GetPreviewPageInfo().Single().Image;
                Func<int, int> ink = y => Enumerable.Range(0, page.Width).Count(x => page.GetPixel(x, y).R < 100);
                int line = Enumerable.Range(0, page.Height).First(y => ink(y) > page.Width / 2); // under the column headers
                int unit = page.Height / doc.DefaultPageSettings.PaperSize.Height; // pixels per 1/100 inch
                Assert.Contains(Enumerable.Range(line + 2, 20 * unit), y => ink(y) > 0); // the rows under it
                Assert.DoesNotContain(Enumerable.Range(line + 100 * unit, 700 * unit), y => ink(y) > 0); // and no more
                s.DS.Close();
            }, ui => { if (printer) ui.Form<PrintPreviewDialog>(d => { doc = d.Document; d.Close(); }); });
        }

        // File › Exit of an edited file asks: No keeps the program open, Yes closes it (and the file) unsaved
        [Fact]
        public void ExitAsksForTheUnsavedEdit() => withFile((f, s, ui, fn) =>
        {
            s.DS.Tbl.Rows[0][s.DS.EffTgtCul.ColNameText] = "Hi";
            var exit = (ToolStripItem)field(f, "mnuFileExit");
            ui.Answer_ = DiaRes.Negativ2;
            exit.PerformClick();
            Assert.False(f.IsDisposed);
            ui.Answer_ = DiaRes.Yes;
            exit.PerformClick();
            Application.DoEvents(); // the quit message Exit posts
            Assert.True(f.IsDisposed);
            Assert.Null(s.DS);
            Assert.Equal(new[] { "info.InfoUnsavedChanges", "info.InfoUnsavedChanges" }, ui.Ids);
            Assert.Contains("1;Hallo;Hello", File.ReadAllText(fn));
        });
    }
}
