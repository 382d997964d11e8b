using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Xunit;

namespace TelviniaTE.Tests
{
    // Translation databases (trans_<n>) on PostgreSQL: made from the shipped SQLCreateDB scripts at
    // version 15, upgraded to 16, opened, read and written through PostgreSQLDataSource.
    public class TranslationDBTests : IDisposable
    {
        private readonly PgTestDBs pg = new PgTestDBs();

        public void Dispose() => pg.Dispose();

        private PostgreSQLDataSource Create(int version = 15)
        {
            string n = pg.NewName("t");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.Translation, false);
            var ds = new PostgreSQLDataSource(null, pg.TEM, n);
            AdaDBDS.I.PrepareDatabase(ds.dbf__, version, null);
            return ds;
        }

        [Fact]
        public void MadeAtVersion15AndUpgradedTo16()
        {
            using (var ds = Create())
            {
                Assert.Equal(15, ds.GetDatabaseVersion());
                new UpgradeDBTrn(ds).UpgradeDatabase(PrgSinkDummy.I);
                Assert.Equal(16, ds.GetDatabaseVersion());
                using (var dbc = ds.dbf__.OpenConnection())
                    Assert.Equal(0, dbc.ExCmdReadLong("select count(*) from tbl_expand where uncompressed"));
            }
        }

        [Fact]
        public void UpgradeFrom14FindsTermsAsWords()
        {
            using (var ds = Create(14))
            {
                new UpgradeDBTrn(ds).UpgradeDatabase(PrgSinkDummy.I);
                using (var dbc = ds.dbf__.OpenConnection())
                {
                    Assert.True(dbc.ExCmdRead<bool>("select contains_term('Das ist ein Test', 'test')"));
                    Assert.False(dbc.ExCmdRead<bool>("select contains_term('Testlauf', 'test')"));
                }
            }
        }

        private static TrnGrp Pack()
        {
            var grp = new TrnGrp();
            foreach (var (tid, txt) in new[] { (1, "Motor 1 an"), (2, "motor 2 an"), (3, "Pumpe an"), (4, "Stufe 1 von 1"), (5, "Stufe 1 von 2") })
                grp.Add(new Trn(tid, tid, txt, TEContentType.Text, null));
            return grp;
        }

        // Import with compression: texts equal but for their numbers share the row of the first; where
        // the numbers do not map one to one ("1 von 1" - "1 von 2") the text stays apart, or joins and
        // is marked when ambiguous texts are compressed too.
        [Fact]
        public void TextsEqualButForTheirNumbersAreCompressed()
        {
            var de = CulFac.FromIETF("de-DE");
            Assert.Equal(new[] { 1, 1, 3, 4, 5 }, Static.CompressTranslations(Pack(), PrgSinkDummy.I, false, false, de).trns.Select(p => p.compressid));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Static.CompressTranslations(Pack(), PrgSinkDummy.I, true, false, de).trns.Select(p => p.compressid));
            var amb = Static.CompressTranslations(Pack(), PrgSinkDummy.I, false, true, de).trns;
            Assert.Equal(new[] { 1, 1, 3, 4, 4 }, amb.Select(p => p.compressid));
            Assert.Equal(new[] { false, false, false, true, true }, amb.Select(p => p.ambiguous));
        }

        static string Tag(int handle, int length = 4) => $"<field type=\"tag\"><handle>{handle}</handle><length>{length}</length></field>";

        // A text of a compressed row takes the row's translation with its own numbers and fields
        // (StringOpsXML2.transitiveTranslation): a field behind one inside a format takes the second field, a
        // field the translator changed stays as translated.
        [Fact]
        public void TranslationOfACompressedRowTakesTheFieldsOfEachText()
        {
            var tp = new TxtPair($"<text><b>Motor {Tag(7)}</b> 1 an {Tag(9)}</text>", $"<text><b>motor {Tag(7)}</b> 1 on {Tag(9)}</text>");
            Assert.Equal($"<text><b>motor {Tag(8)}</b> 2 on {Tag(10)}</text>",
                StringOpsXML2.transitiveTranslation($"<text><b>Motor {Tag(8)}</b> 2 an {Tag(10)}</text>", tp, TEContentType.WinCCFlex));
            tp = new TxtPair($"<text>Motor {Tag(7)} an {Tag(9)}</text>", $"<text>motor {Tag(7)} on {Tag(9, 6)}</text>");
            Assert.Equal($"<text>motor {Tag(8)} on {Tag(9, 6)}</text>",
                StringOpsXML2.transitiveTranslation($"<text>Motor {Tag(8)} an {Tag(10)}</text>", tp, TEContentType.WinCCFlex));
        }

        [Fact]
        public void WhatIsWrittenIsReadBackOnOpen()
        {
            string n;
            using (var ds = Create())
            {
                n = ds.DatabaseName;
                var p = ds.DBProperties;
                p.OrgName = "Werk Süd";
                p.KundenNummer = 4711;
                ds.DBProperties = p;
                ds.Open(false, PrgSinkDummy.I);
                ds.ChangedFromCurrentRevision = false;
            }
            using (var ds = new PostgreSQLDataSource(null, pg.TEM, n))
            {
                ds.Open(false, PrgSinkDummy.I);
                Assert.Equal("Werk Süd", ds.DBProperties.OrgName);
                Assert.Equal(4711, ds.DBProperties.KundenNummer);
                Assert.False(ds.ChangedFromCurrentRevision);
                Assert.Empty(ds.ImportedFiles);
            }
        }
    
        #region the Database menu's jobs (behind the licence check: the handlers' actions, the dialogs' answers given)

        private readonly Answers answers = new Answers();

        // Database > Create (ActionsDSTrn.CreatePGDSDialog after frmCreateDB gave the name), then open as
        // frmMain.OpenDB2 does, the properties dialog's answer stored, and Database > Delete (renamed to del_…).
        [Fact]
        public void CreateOpenPropertiesAndDelete()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            string n = pg.NewName("t");
            using (var made = PgTestDBs.OnUI(() => ActionsDSTrn.CreatePGDSSilent(s, n)))
                Assert.Equal(16, made.GetDatabaseVersion());

            var ds = new PostgreSQLDataSource(s, s.TEMaster, n);
            var prj = new ProjectPropsPG(s, ds);
            Assert.True(frmMain.CheckDatabaseVersion(s, prj, ds, false));
            ds.Open(PrgSinkDummy.I);
            s.Set(ds, prj);
            var props = ds.DBProperties;
            props.ProjektNummer = "P-17";
            ds.DBProperties = props;
            Assert.Equal("P-17", new PostgreSQLDataSource(s, s.TEMaster, n).DBProperties.ProjektNummer);

            Assert.True(ActionsDS.DropTrn(s.TEMaster, s, ds, () => { s.DS.Close(); s.Set(); }));
            Assert.False(s.TEMaster.TranslationDatabaseExists(n));
            Assert.True(s.TEMaster.DatabaseExists("del_trans_" + n));
            Assert.Equal(new[] { "actions.DeleteDatabase" }, answers.Shown);
        }

        // a new DB made and opened as Database > Create does it (frmMain.HandleClickDatabaseCreate, then OpenDB2)
        private PostgreSQLDataSource CreateAndOpen(SessionIF s)
        {
            string n = pg.NewName("t");
            PgTestDBs.OnUI(() => ActionsDSTrn.CreatePGDSSilent(s, n)).Dispose();
            var ds = new PostgreSQLDataSource(s, s.TEMaster, n);
            var prj = new ProjectPropsPG(s, ds);
            Assert.True(frmMain.CheckDatabaseVersion(s, prj, ds, false));
            ds.Open(PrgSinkDummy.I);
            s.Set(ds, prj);
            return ds;
        }

        private static readonly Cul de = CulFac.FromIETF("de-DE"), en = CulFac.FromIETF("en-US");

        // the file imported as File > Import/Export files does (ActionsUI.ImportExportFiles with frmImportFile's
        // choice: the file, de-DE to en-US, its default options)
        private string Import(SessionIF s, PostgreSQLDataSource ds, params string[] rows)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), pg.NewName("imp"))).FullName;
            string fn = Path.Combine(dir, "winccTL.txt");
            File.WriteAllText(fn, string.Join("\r\n", new[] { "\uFEFFTEXT LIBRARY;;", "Export;;", ";;", "Text-ID;German (Germany);English (United States)",
                "1;Hallo;Hello", "2;Welt;World" }.Concat(rows)) + "\r\n");
            var f = (DSFileIF)DSFac.CreateFileDatasource(fn, true, forDB: true, ps: PrgSinkDummy.I).Item1;
            Assert.Equal(SourceExistState.No, ds.FileExists(f));
            Assert.True(Run(new AsyncImpFile(s, ds, f, OptsImpFile.DEFAULT, new CulPair(de, en))), string.Join("\n", answers.Shown));
            return fn;
        }

        // a job behind the progress dialog (PGWDialogwKey), as the menus start them
        private static bool Run(BWEventHandlerBase job) =>
            PgTestDBs.OnUI(() => { var p = new PGWDialogwKey(job, "progress.Test"); p.DoWorkerAndWait(false); return p.Success; });

        private static System.Data.DataRow Row(PostgreSQLDataSource ds, string src) =>
            ds.GetTranslations(PrgSinkDummy.I).Rows.Cast<System.Data.DataRow>().Single(r => r.getTxtRaw(de) == src);

        // Import: the file is stored in the DB and its texts imported; a target edited in the grid is written to
        // the DB; Restore and export (frmImportFile) writes the stored file back with the edit.
        [Fact]
        public void FileImportedEditedThenRestoredAndExported()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var ds = CreateAndOpen(s);
            string fn = Import(s, ds);
            Row(ds, "Hallo")[en.ColNameText] = "Hello, world";
            Assert.Equal(SourceExistState.Identical, ds.FileExists((DSFileIF)DSFac.CreateFileDatasource(fn, true, forDB: true, ps: PrgSinkDummy.I).Item1));

            string outDir = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(fn), "out")).FullName;
            Assert.True(PgTestDBs.OnUI(() => s.RestoreExport(ds, de, new List<Cul> { en }, outDir, ds.ImportedFiles.Select(p => p.FileName).ToList(), true, PrgSinkDummy.I)));
            Assert.Contains("1;Hallo;Hello, world", File.ReadAllText(Path.Combine(outDir, "winccTL.txt")));
            Assert.Empty(answers.Shown);
        }

        // an EPLAN file imported is listed with its type, as the DB's list of imported files shows it (LVDatasources)
        [Fact]
        public void ImportedEplanFileIsListedWithItsType()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var ds = CreateAndOpen(s);
            var f = (DSFileIF)DSFac.CreateFileDatasource(DataSourceFileTests.copy("eplanneu.csv"), true, forDB: true, ps: PrgSinkDummy.I).Item1;
            Assert.True(Run(new AsyncImpFile(s, ds, f, OptsImpFile.DEFAULT, new CulPair(de, en))), string.Join("\n", answers.Shown));
            Assert.Equal("EPlanNeu (CSV)", ds.ImportedFiles.Single().TypeFull);
        }

        // Database > Revisions (frmRevisions: create with frmRevisionText's comment, switch, delete) and the
        // revision window's history and old text of a row (WindowRevisionContext, GetRevisionText).
        [Fact]
        public void RevisionsCreatedSwitchedAndDeletedWithTheHistoryOfARow()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var ds = CreateAndOpen(s);
            Import(s, ds);
            Assert.True(Run(new AsyncRevCreate(ds, "imported")));
            var first = ds.Revisions.Current;
            int tid = Row(ds, "Hallo").getTrnIDInt();
            Row(ds, "Hallo")[en.ColNameText] = "Hi";
            Assert.True(s.isRevisionAllowed("frmRevisions.RevisionChangeNotAllowed"));
            Assert.True(Run(new AsyncRevCreate(ds, "edited")));
            var second = ds.Revisions.Current;

            Assert.Equal("Hello", ds.GetRevisionText(tid, de, en, first.RevisionNumber).TargetText);
            var hist = ds.GetRevisionHistory(tid, de, "Hallo", en, "Hi there");
            Assert.Equal(new[] { ("Hi", "edited"), ("Hello", "imported") }, hist.Select(p => (p.TargetText, p.RevisionText)));

            Assert.True(Run(new BWEventHandlerDel(wa => ds.SwitchToRevision(first, false, wa.ps))));
            Assert.Equal("Hello", Row(ds, "Hallo").getTxtRaw(en));
            PgTestDBs.OnUI(() => { ActionsRev.RevDel(ds, second); return 0; });
            using (var again = new PostgreSQLDataSource(s, s.TEMaster, ds.DatabaseName))
            {
                again.Open(false, PrgSinkDummy.I);
                Assert.Equal((first.ID, null), (again.Revisions[first.RevisionNumber]?.ID, again.Revisions[second.RevisionNumber]));
            }
            Assert.Equal(new[] { "frmRevisions.DeleteRevision: 2" }, answers.Shown);
        }

        // Two clients on one DB, as the grid edits a cell (LockCell when the edit starts, the row written in edit mode,
        // UnlockCell at its end): the other client's lock is refused and its edit of the cell too, the change reaches it
        // through the change log, and the editor's Undo (HistoryDB) writes the old text back to the DB.
        [Fact]
        public void TwoClientsLockCellsSeeEachOthersEditsAndUndo()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var a = CreateAndOpen(s);
            Import(s, a);
            using (var b = new PostgreSQLDataSource(pg.Session(), s.TEMaster, a.DatabaseName))
            {
                b.Open(PrgSinkDummy.I);
                var seen = new System.Collections.Concurrent.BlockingCollection<(int, string, object)>();
                b.evDataUpdate += (hid, col, val) => { if (col == en.ColNameText) seen.Add((hid, col, val)); };
                var rowA = Row(a, "Hallo");
                var rowB = Row(b, "Hallo");
                int tid = rowA.getTrnIDInt();
                Assert.True(SpinWait.SpinUntil(() => a.PID != 0 && b.PID != 0, 10000));

                Assert.True(a.LockCell("tbl_translation", tid, "txt", en.Name));
                Assert.False(b.LockCell("tbl_translation", tid, "txt", en.Name));
                Assert.Throws<LockedCellException>(() => rowB[en.ColNameText] = "Servus");
                var undo = a.History;
                rowA.BeginEdit();
                rowA[en.ColNameText] = "Hi";
                rowA.EndEdit();
                a.UnlockCell("tbl_translation", tid, "txt", en.Name);
                Assert.True(b.LockCell("tbl_translation", tid, "txt", en.Name));
                b.UnlockCell("tbl_translation", tid, "txt", en.Name);

                Assert.True(seen.TryTake(out var chg, 10000));
                Assert.Equal((tid, en.ColNameText, (object)"Hi"), chg);
                Assert.True(undo.CanUndo);
                undo.Undo();
                Assert.True(seen.TryTake(out chg, 10000));
                Assert.Equal((tid, en.ColNameText, (object)"Hello"), chg);
            }
        }

        // a client that opens the DB after another client's edit has nothing of its own to undo (HistoryDB keeps
        // to its session's entries)
        [Fact]
        public void UndoOfALaterClientLeavesTheEditOfAnother()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var a = CreateAndOpen(s);
            Import(s, a);
            Assert.True(SpinWait.SpinUntil(() => a.PID != 0, 10000));
            var undoA = a.History;
            Row(a, "Welt")[en.ColNameText] = "Earth";
            Assert.True(undoA.CanUndo);
            using (var b = new PostgreSQLDataSource(pg.Session(), s.TEMaster, a.DatabaseName))
            {
                b.Open(PrgSinkDummy.I);
                Assert.True(SpinWait.SpinUntil(() => b.PID != 0, 10000));
                Assert.Equal("Earth", Row(b, "Welt").getTxtRaw(en));
                Assert.False(b.History.CanUndo);
            }
        }

        // Database > Backup and Restore (ActionsDS.Backup/Restor, frmDumpDatabase/frmRestoreDatabase: all three DBs
        // in one file) with the PostgreSQL client tools of this system in Options' PGDumpPath. The restore puts back the
        // texts, TM and terminology of the backup, the replaced DBs kept as del_…, the connections pointing at the new.
        [Fact]
        public void BackupAndRestoreWithTMAndTerminology()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session(Path.GetDirectoryName(new[] { "/usr/lib/postgresql/15/bin/pg_dump", "/usr/bin/pg_dump" }.First(File.Exists)));
            var ds = CreateAndOpen(s);
            Import(s, ds);
            var tm = ActionsTM.CreatePrepSafe(s, pg.NewName("tm"), de);
            s.Prj.AddTranslationMemoryConnection(tm);
            s.TM = tm;
            Assert.True(Run(new AsyncTMOpen(tm, s.Culs)));
            var trm = ActionsTrm.CreateUpgradeTermiUncaught2(s.TEMaster, de, pg.NewName("trm"), PrgSinkDummy.I);
            PgTestDBs.OnUI(() => { ActionsTrm.TermiAdd(s, trm); return 0; });
            s.Terminologies.SelectedName = trm.NameFull;
            string file = Path.Combine(Path.GetTempPath(), pg.NewName("bak") + ".tebak");

            PgTestDBs.OnUI(() =>
            {
                PgTestDBs.Answer<Telvinia.UIForms.TE.frmDumpDatabase>(f =>
                {
                    PgTestDBs.Ctl<ucCheckInput>(f, "ckTrm").Checked = PgTestDBs.Ctl<ucCheckInput>(f, "ckTM").Checked = true;
                    PgTestDBs.Ctl<ucRequireFile>(f, "ucFile").Val = file;
                });
                ActionsDS.Backup(s);
                return 0;
            });
            Assert.Equal(new[] { "info.BackupCompleted" }, answers.Shown);
            Row(ds, "Hallo")[en.ColNameText] = "changed after the backup";

            PgTestDBs.OnUI(() =>
            {
                PgTestDBs.Answer<Telvinia.UIForms.TE.frmRestoreDatabase>(f =>
                {
                    PgTestDBs.Ctl<ucCheckInput>(f, "ckTrm").Checked = PgTestDBs.Ctl<ucCheckInput>(f, "ckTM").Checked = true;
                    PgTestDBs.Ctl<ucRequireFile>(f, "ucFile").Val = file;
                });
                ActionsDS.Restor(s, () => { s.DS.Close(); s.Set(); s.TM = null; s.Terminologies = null; }); // frmMain.CloseFile
                return 0;
            });
            Assert.Equal(new[] { "info.BackupCompleted", "info.RestoreCompleted" }, answers.Shown);
            foreach (var n in new[] { "trans_" + ds.DatabaseName, "term_" + trm.NameShrt, "tm_" + ((PostgresDBTranslationMemory)tm).DBName })
                Assert.True(s.TEMaster.DatabaseExists("del_" + n) && s.TEMaster.DatabaseExists(n), n);
            var back = new PostgreSQLDataSource(s, s.TEMaster, ds.DatabaseName);
            back.Open(false, PrgSinkDummy.I);
            Assert.Equal("Hello", Row(back, "Hallo").getTxtRaw(en));
            var prj = new ProjectPropsPG(s, back);
            Assert.Equal(tm.Name, prj.GetConnectedTranslationMemory().Name);
            Assert.Equal(new[] { trm.NameFull }, prj.GetConnectedTerminologies().All.Select(p => p.NameFull));
        }

        // File > Export statistics (frmMain.ExportStats, an .xlsx file): the ExportVorlage workbook filled with the DB's
        // properties, word counts and files.
        [Fact]
        public void StatisticsExportedIntoTheTemplate()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var ds = CreateAndOpen(s);
            Import(s, ds, "3;Pumpe läuft;");
            var p = ds.DBProperties;
            p.ProjektNummer = "P-4711";
            ds.DBProperties = p;
            string xlsx = Path.Combine(Path.GetTempPath(), pg.NewName("stat") + ".xlsx");
            Assert.True(Run(new AsyncExpStats(s, xlsx)));
            using (var pkg = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
            {
                var sh = pkg.Workbook.Worksheets.First();
                Assert.Equal(("P-4711", "winccTL", 4.0), (sh.Cells["B3"].Text, sh.Cells["D10"].Text, Convert.ToDouble(sh.Cells["D9"].Value)));
            }
            Assert.Equal(new[] { "info.StatsExportSuccess: " + Path.GetFileName(xlsx) }, answers.Shown);
        }

        // Texts equal but for their numbers share one row (import with compression); the compression window lists the
        // row's texts and "Uncompress all texts" gives each its own row in the DB and the grid.
        [Fact]
        public void CompressedTextsListedAndUncompressed()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var ds = CreateAndOpen(s);
            Import(s, ds, "3;Motor 1 an;Motor 1 on", "4;Motor 2 an;");
            Assert.Equal(3, ds.GetTextCount(PrgSinkDummy.I));
            int tid = Row(ds, "Motor 1 an").getTrnIDInt();
            Assert.Equal(2, ds.GetCompressedItems(tid).RowCnt);
            var rows = PgTestDBs.OnUI(() => ds.UncompressItems(tid));
            Assert.Equal(new[] { "Motor 2 on" }, rows.Select(r => r.getTxtRaw(en)));
            Assert.Equal(4, ds.GetTextCount(PrgSinkDummy.I));
        }

        // Context information (WindowContextInformation: files attached, an entry linked to a text by drag and drop,
        // shown by WindowContextContent for that text, removed): kept in the DB.
        [Fact]
        public void ContextFilesAttachedShownAndRemoved()
        {
            ExTEMessageBoxIF.ActiveUIFB = answers;
            var s = pg.Session();
            var ds = CreateAndOpen(s);
            Import(s, ds);
            string png = Path.Combine(Path.GetTempPath(), pg.NewName("ctx") + ".png");
            using (var bmp = new System.Drawing.Bitmap(3, 2))
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            var ctx = ds.GetContextInformation();
            Assert.True(Run(new AsyncStoreFiles(ctx, new[] { png })));
            int cid = ctx.GetAllContentAsList().Single().Id;
            int tid = Row(ds, "Hallo").getTrnIDInt();
            ctx.SetContentReference(tid, cid);

            var again = new PostgreSQLDataSource(s, s.TEMaster, ds.DatabaseName).GetContextInformation();
            var shown = again.GetReferencedContent(tid).Single();
            Assert.True(ContentStream.IsTypImageS(shown.DataType));
            Assert.Equal(File.ReadAllBytes(png), ((MemoryStream)shown.Stream).ToArray());
            again.RemoveContentReference(tid, cid);
            again.RemoveContent(cid);
            Assert.Empty(ds.GetContextInformation().GetAllContentAsList());
        }

        #endregion
    }
}
