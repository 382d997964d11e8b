/*
 * Exercises translation memory databases end to end against PostgreSQL: creating them, upgrading
 * an old layout, writing entries and finding fuzzy matches, then driving the TM menu commands,
 * ActionsTM jobs and the grid windows the way the main form does. xUnit builds a new instance of
 * the class for every test, so each test gets its own PgTestDBs and culture pair, and Dispose
 * releases them afterwards. Dialogs are answered ahead of time by UiAnswers: Form<T> and File
 * queue the answers, Run executes the code that raises the dialogs, and Ids and Filters are
 * compared against the message ids and file dialog filters that were expected. The Collection
 * attribute places the class in the "LicData" xUnit collection, so these tests do not run in
 * parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TelviniaTE.Tests
{
    // Translation memories (tm_<n>) on PostgreSQL: made from the shipped SQLCreateDBTranslationMemory
    // scripts (version 5), entries written and found again as fuzzy matches; the TM jobs as the TM window's menu,
    // ActionsTM and the Telvinia.TE.Ops workers run them for an open translation DB (behind the licence gate: the menu's handlers).
    [Collection("LicData")]
    public class TranslationMemoryDBTests : IDisposable
    {
        /// <summary>
        /// Created fresh for each test because xUnit makes a new class instance per test; Dispose
        /// below releases it.
        /// </summary>
        private readonly PgTestDBs pg = new PgTestDBs();
        /// <summary>
        /// German source and US English target; the "de-DE" and "en-US" strings checked below, and
        /// the grid column keys "txt|de-DE" and "txt|en-US", come from this pair.
        /// </summary>
        private readonly CulPair cp = new CulPair(CulFac.FromIETF("de-DE"), CulFac.FromIETF("en-US"));

        public void Dispose() => pg.Dispose();

        [Fact]
        public void MadeThenEntriesAreWrittenAndMatched()
        {
            string n = pg.NewName("tm");
            // Only the empty database exists after this call; PrepareTranslationMemory builds its
            // schema for the given source culture.
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var tm = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                tm.PrepareTranslationMemory(cp.Src);
                // The freshly prepared schema has to report the latest version and must not need
                // an upgrade.
                Assert.Equal(tm.LatestVersion, tm.GetDatabaseVersion());
                tm.Open(PrgSinkDummy.I);
                // Open comes before Open2, and Open2 receives the culture pair that the writes and
                // lookups below use.
                tm.Open2(PrgSinkDummy.I, cp);
                var doc = new List<KeyValuePair<TEContentType, TxtPair>> {
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Motor 1 läuft", "Motor 1 running")),
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Not-Aus betätigt", "Emergency stop pressed")) };
                // CreateEntries returns the number of units it wrote: one for each source/target
                // pair in the list.
                Assert.Equal(2, tm.CreateEntries(PrgSinkDummy.I, "prj", cp, doc));

                // "Motor 2 läuft" differs from the first entry by a single digit, so that entry
                // must be the best match at index 0; the emergency-stop entry has nothing in
                // common with it and must not be returned at all.
                var sim = tm.GetSimilarTranslations(PrgSinkDummy.I, "Motor 2 läuft", TEContentType.Text, cp, false, "prj");
                Assert.Equal("Motor 1 running", sim[0].tp.Tgt);
                Assert.DoesNotContain(sim, p => p.tp.Tgt == "Emergency stop pressed");
            }
        }

        // a TM from before the info table (all its texts in tbl_translationmemory) is upgraded with German as its source language
        [Fact]
        public void TMWithoutAnInfoTableIsUpgraded()
        {
            string n = pg.NewName("tm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            // Raw SQL builds the old layout: a single table where one row per culture shares an
            // id, here id 1 for both the German and the English text.
            using (var dbf = pg.TEM.GetTelviniaDbFactoryTM(n))
                dbf.exNon("create table tbl_translationmemory (id integer, txt text, culture text, isxml boolean, sourcefilename text, createdate timestamp, createid text, changedate timestamp, changeid text);"
                    + "insert into tbl_translationmemory values (1, 'Pumpe', 'de-DE', false, 'a.txt', null, 'u', null, 'u'), (1, 'pump', 'en-US', false, 'a.txt', null, 'u', null, 'u')");
            using (var tm = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                // The upgrade has to bring this old layout to LatestVersion and keep the old pair;
                // the exact lookup of "Pumpe" below proves the pair survived.
                new UpgradeDBTMPG(tm).UpgradeDatabase(PrgSinkDummy.I);
                Assert.Equal(tm.LatestVersion, tm.GetDatabaseVersion());
                tm.Open(PrgSinkDummy.I);
                tm.Open2(PrgSinkDummy.I, cp);
                Assert.Equal("pump", tm.GetSimilarTranslations(PrgSinkDummy.I, "Pumpe", TEContentType.Text, cp, false, "prj")[0].tp.Tgt);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the TM is backed by anything other than
        /// PostgresDBTranslationMemory.
        /// </summary>
        private static string DBName(TranslationMemoryIF tm) => ((PostgresDBTranslationMemory)tm).DBName;

        // the TM window with the project open, as frmMain's Open reaches it
        private static WindowTranslationMemory Window(Session s)
        {
            var w = new WindowTranslationMemory(s);
            // Sends the window the same notification that opening a project sends, so its menu
            // handlers act on the session's project.
            w.Update("frmMain", WindowInfo.Open);
            return w;
        }

        [Fact]
        public void CreatedForTheProjectFilledRemovedAndConnectedAgain()
        {
            // The third row has an empty target, so the copy below must not carry it into the TM.
            var s = pg.NewProject(("Motor laeuft", "Motor running"), ("Pumpe aus", "Pump off"), ("Motor steht", ""));
            string n = pg.NewName("tm");
            var ui = new UiAnswers();
            // The create dialog is answered by typing the new name into its "brabevioTM" field and
            // confirming with OK.
            ui.Form<frmSelectCreateTranslationMemory>(f => { UiAnswers.Type(f, "brabevioTM", n); UiAnswers.Ok(f); });
            ui.Run(() =>
            {
                var w = Window(s);
                UiAnswers.Click(w, "mnuTranslationMemoryCreate");
                // Create connects an empty TM, and Copy then fills it from the project; only the
                // two translated rows arrive, as the sorted targets below show.
                UiAnswers.Click(w, "mnuTranslationMemoryCopy");
            });
            var tm = (PostgresDBTranslationMemory)s.TM;
            // A version of 5 means the TM was built from the shipped creation scripts.
            Assert.Equal((n, 5), (tm.DBName, tm.GetDatabaseVersion()));
            Assert.Equal(tm.Name, s.Prj.GetConnectedTranslationMemory().Name);
            Assert.Equal(new[] { "Motor running", "Pump off" }, s.TM.LoadedTM.Rows.Select(p => p.TxtPair.Tgt).OrderBy(p => p));

            // reload reads what another user wrote; remove leaves the project without TM; select connects it again
            using (var other = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                // This second handle stands for another user; it calls only Open2 before writing,
                // and its entry is stored under project "other".
                other.Open2(PrgSinkDummy.I, s.Culs);
                other.CreateEntries(PrgSinkDummy.I, "other", s.Culs, new List<KeyValuePair<TEContentType, TxtPair>> {
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Motor steht", "Motor stopped")) });
            }
            ui = new UiAnswers();
            ui.Form<frmSelectTM>(f => { UiAnswers.Type(f, "txtFilter", n); UiAnswers.Ok(f); });
            TranslationMemoryIF all = null;
            // Both dialog answers are queued before Run: the filter picks this TM in frmSelectTM,
            // and the list box in frmOpenTM is selected by database name.
            ui.Form<frmOpenTM>(f => { ((ListBox)f.Controls.Find("lstTM", true)[0]).SelectedItem = n; UiAnswers.Ok(f); });
            ui.Run(() =>
            {
                var w = Window(s);
                UiAnswers.Click(w, "mnuTMReload");
                // Three rows: the two copied from the project plus the one the other handle wrote,
                // which only a reload can see.
                Assert.Equal(3, s.TM.LoadedTM.Rows.Count);
                UiAnswers.Click(w, "mnuTranslationMemoryRemove");
                Assert.Null(s.TM);
                Assert.Null(s.Prj.GetConnectedTranslationMemory());
                UiAnswers.Click(w, "mnuTranslationMemorySelect");
                // OpenTM uses the queued frmOpenTM answer and returns the TM it opened,
                // independent of the one Select connected to the session.
                all = ActionsTM.OpenTM(s);
            });
            Assert.Equal(n, DBName(s.TM));
            Assert.Equal(s.TM.Name, s.Prj.GetConnectedTranslationMemory().Name);
            Assert.Equal(3, s.TM.LoadedTM.Rows.Count);
            Assert.Equal((n, "de-DE"), (DBName(all), all.cp.Src.Name));
            // The whole sequence must run without raising any message id.
            Assert.Empty(ui.Ids);
        }

        // a TM of the project's source culture with the entries given, connected as "Create Translation Memory" does
        private TranslationMemoryIF Connect(Session s, params (string src, string tgt)[] tus)
        {
            // The TM is created for the project's effective source culture, so lookups keyed on
            // the project's source texts can find its entries.
            var tm = ActionsTM.CreatePrepSafe(s, pg.NewName("tm"), s.DS.EffSrcCul);
            tm.Open2(PrgSinkDummy.I, s.Culs);
            // The entries are stored under project "other", so they do not count as the project's
            // own temporary entries.
            tm.CreateEntries(PrgSinkDummy.I, "other", s.Culs, tus.Select(p => new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair(p.src, p.tgt))).ToList());
            s.Prj.AddTranslationMemoryConnection(tm);
            // The assignment also returns tm, so the caller receives the TM the session now holds.
            return s.TM = tm;
        }

        /// <summary>
        /// Single throws unless exactly one row of the data source has this source text; the result
        /// is that row's current target text.
        /// </summary>
        private static string Tgt(Session s, string src) =>
            s.DS.GetTranslations(PrgSinkDummy.I).Rows.Cast<DataRow>().Single(r => r.getTxtRaw(s.Culs.Src) == src).getTxtRaw(s.Culs.Tgt);

        [Fact]
        public void PreTranslatesFromTheTMAndMakesTemporaryEntriesPermanent()
        {
            // The first row already has "Motor on" while the TM says "Motor running", so that row
            // tests the overwrite question.
            var s = pg.NewProject(("Motor laeuft", "Motor on"), ("Motor steht", ""), ("Pumpe aus", ""));
            Connect(s, ("Motor laeuft", "Motor running"), ("Motor steht", "Motor stopped"));
            var ui = new UiAnswers { Answer_ = DiaRes.Negativ2 };   // not overwriting translations
            // Negativ2 answers the overwrite question so that existing targets are kept: "Motor
            // on" stays, "Motor steht" is filled from the TM, and "Pumpe aus" stays empty because
            // the TM has no entry for it.
            ui.Run(() => UiAnswers.Click(Window(s), "mnuTranslationMemoryTranslate"));
            Assert.Equal(("Motor on", "Motor stopped", ""), (Tgt(s, "Motor laeuft"), Tgt(s, "Motor steht"), Tgt(s, "Pumpe aus")));
            Assert.Equal(new[] { "WindowTranslationMemory.OverwriteTranslations", "info.TMTranslateFinished" }, ui.Ids);

            // a translation typed into the grid goes into the TM as a temporary entry of the project
            var row = s.DS.GetTranslations(PrgSinkDummy.I).Rows.Cast<DataRow>().Single(r => r.getTxtRaw(s.Culs.Src) == "Pumpe aus");
            // Writing the target through the DataRow counts as a typed translation; the assertion
            // on the next line expects it to arrive in the TM as a temporary entry.
            row.setTxtRaw(s.Culs.Tgt, "Pump off");
            // Temporary entries are looked up by the data source's file name.
            Assert.True(s.TM.HasTemporaryEntries(s.DS.Filename));
            ui = new UiAnswers();
            // The fresh UiAnswers has to agree to the AskConvertTemporary question, because the
            // asserts that follow expect the conversion to have happened.
            ui.Run(() => UiAnswers.Click(Window(s), "mnuTranslationMemoryConvertTemporary"));
            Assert.False(s.TM.HasTemporaryEntries(s.DS.Filename));
            Assert.Contains(s.TM.LoadedTM.Rows, p => p.TxtPair.Src == "Pumpe aus" && p.TxtPair.Tgt == "Pump off");
            Assert.Equal(new[] { "WindowTranslationMemory.AskConvertTemporary" }, ui.Ids);
        }

        [Fact]
        public void NameOfAnExistingTMIsRefused()
        {
            var s = pg.NewProject(("Motor", "motor"));
            // Connect is called without entries here; only the database name is needed, so the
            // dialog can be given that exact name.
            string n = DBName(Connect(s));
            var ui = new UiAnswers();
            ui.Form<frmSelectCreateTranslationMemory>(f => { UiAnswers.Type(f, "brabevioTM", n); UiAnswers.Ok(f); });
            ui.Run(() => UiAnswers.Click(Window(s), "mnuTranslationMemoryCreate"));
            // Reusing an existing name must stop with TranslationMemoryExists and must not create
            // anything.
            Assert.Equal(new[] { "frmSelectCreateTranslationMemory.TranslationMemoryExists" }, ui.Ids);
            // The session still holds the original TM after the refusal.
            Assert.Equal(n, DBName(s.TM));
        }

        // TM entries as another user left them: made 2020, changed 2023
        private static readonly DateTime made = new DateTime(2020, 1, 2, 3, 4, 5), changed = new DateTime(2023, 6, 7, 8, 9, 10);

        /// <summary>
        /// Writes units straight through AdaDBTM in a single transaction rather than through
        /// CreateEntries, so each one carries the fixed creation and change stamps and users from
        /// the fields above.
        /// </summary>
        private void Write(TranslationMemoryIF tm, params (string src, string tgt)[] tus)
        {
            using (var dbf = pg.TEM.GetTelviniaDbFactoryTM(DBName(tm)))
            using (var con = dbf.OpenConnection())
            using (var tr = con.BeginTransaction())
            {
                // Each pair gets its own Guid and therefore becomes a separate unit, which the
                // duplicate tests rely on.
                foreach (var (src, tgt) in tus)
                    AdaDBTM.I.insTUTUVs(dbf, tr, Guid.NewGuid(), "other", TEContentType.Text, "anna", made, "bert", changed,
                        new TxtCulPair(new TxtPair(src, tgt), cp), false);
                // If the transaction is disposed without this commit, ADO.NET rolls it back and
                // none of the units are kept.
                tr.Commit();
            }
        }

        /// <summary>
        /// Queues the frmOpenTM answer that picks this TM by database name and returns the
        /// UiAnswers, so File calls can be chained onto it.
        /// </summary>
        private UiAnswers OpenTM(UiAnswers ui, TranslationMemoryIF tm) =>
            ui.Form<frmOpenTM>(f => { ((ListBox)f.Controls.Find("lstTM", true)[0]).SelectedItem = DBName(tm); UiAnswers.Ok(f); });

        [Fact]
        public void ExportedAsTmxAndXlsxAndRestoredFromItsBackupWithTheChangeDates()
        {
            var s = pg.NewProject(("Motor", "motor"));
            var tm = Connect(s);
            Write(tm, ("Pumpe", "pump"), ("Ventil", "valve"));
            tm.Reload(PrgSinkDummy.I, true);
            // Connect added no entries, so every row was written by Write and must carry its
            // creation date, change date and change user.
            Assert.All(tm.LoadedTM.Rows, p => Assert.Equal((made, changed, "bert"), (p.TUVPair.Tgt.crd, p.TUVPair.Tgt.chd, p.TUVPair.Tgt.chu)));

            // A directory unique to this test under the temp folder keeps the output files of
            // separate runs apart.
            string dir = Path.Combine(Path.GetTempPath(), "tmterm", pg.NewName("x"));
            Directory.CreateDirectory(dir);
            string f(string x) => Path.Combine(dir, x);
            var ui = new UiAnswers();
            OpenTM(ui, tm).File(f("tm.tmx"));
            OpenTM(ui, tm).File(f("tm.xlsx"));
            // The answers are queued in the order the calls below use them: open TM and TMX path,
            // open TM and XLSX path, then only a path for the backup, since TMBackup receives the
            // database name directly.
            ui.File(f("tm.tebak"));
            ui.Run(() =>
            {
                ActionsTM.TMExportTMX(s, true);
                ActionsTM.TMExportXLX(s, false);
                ActionsTM.TMBackup(s, DBName(tm));
            });
            // The three file dialogs appeared in call order, each with its own filter.
            Assert.Equal(new[] { "TMX (*.tmx)|*.tmx", "XLSX (*.xlsx)|*.xlsx", "TEBAK (*.tebak)|*.tebak" }, ui.Filters);
            // Each export reports the same finished id; the backup reports nothing.
            Assert.Equal(new[] { "WindowTerminology.ExportXMLFinished", "WindowTerminology.ExportXMLFinished" }, ui.Ids);
            string tmx = File.ReadAllText(f("tm.tmx"));
            Assert.Contains("<seg>valve</seg>", tmx);
            // The change date is written in UTC, in the format ExTMXToString produces.
            Assert.Contains($"changedate=\"{changed.ToUniversalTime().ExTMXToString()}\"", tmx);
            using (var x = new ExcelPackage(new FileInfo(f("tm.xlsx"))))
                Assert.Contains("valve", x.Workbook.Worksheets.First().Cells.Select(p => p.Text));

            // the backup brings back what was removed since, with its dates
            tm.RemoveEntry(tm.LoadedTM.Rows.First(p => p.TxtPair.Src == "Ventil").tuid);
            ui = new UiAnswers();
            ui.File(f("tm.tebak")).Run(() => ActionsTM.TMRestore(s, DBName(tm)));
            tm.Reload(PrgSinkDummy.I, true);
            var valve = tm.LoadedTM.Rows.Single(p => p.TxtPair.Src == "Ventil");
            // The restored unit must have its original creation and change dates, not the time of
            // the restore.
            Assert.Equal((made, changed, "valve"), (valve.TUVPair.Tgt.crd, valve.TUVPair.Tgt.chd, valve.TxtPair.Tgt));
            Assert.Empty(ui.Ids);
        }

        [Fact]
        public void DuplicatesAcrossEntriesRemovedKeepingTheLatestChange()
        {
            var s = pg.NewProject(("Motor", "motor"));
            var tm = Connect(s, ("Pumpe", "pump"));
            // Now "Pumpe" has two units with different translations, while "Ventil" has only one.
            Write(tm, ("Pumpe", "pump unit"), ("Ventil", "valve"));
            var ui = new UiAnswers();


            // Expected result: the "pump" unit written through Connect stays, "pump unit" goes,
            // and Ventil is left alone because it has no duplicate.
            ui.Run(() => ActionsTM.DelDuplExt(s, ActionsTM.getTMData(s, DBName(tm))));
            Assert.Equal(new[] { "pump", "valve" }, ActionsTM.getTMData(s, DBName(tm)).Rows.Select(p => p.TxtPair.Tgt).OrderBy(p => p));
            Assert.Empty(ui.Ids);
        }

        [Fact]
        public void DuplicatesWithTheSameTranslationKeepOneEntry()
        {
            var s = pg.NewProject(("Motor", "motor"));
            var tm = Connect(s, ("Pumpe", "pump"));
            // Both units have the same source and the same target, so removing duplicates must
            // leave exactly one.
            Write(tm, ("Pumpe", "pump"));
            var ui = new UiAnswers();

            ui.Run(() => ActionsTM.DelDuplExt(s, ActionsTM.getTMData(s, DBName(tm))));
            Assert.Equal("pump", ActionsTM.getTMData(s, DBName(tm)).Rows.Single().TxtPair.Tgt);
            Assert.Empty(ui.Ids);
        }

        [Fact]
        public void DuplicatesInsideAnEntryRemovedKeepingTheLatestChange()
        {
            var s = pg.NewProject(("Motor", "motor"));
            var tm = Connect(s, ("Pumpe", "pump"));
            Write(tm, ("Pumpe", "pump unit"));
            // both translations in one group: one unit with two translations into en-US
            using (var dbf = pg.TEM.GetTelviniaDbFactoryTM(DBName(tm)))
            using (var con = dbf.OpenConnection())
            using (var tr = con.BeginTransaction())
            {
                // Only the two Pumpe units exist, so ids[0] and ids[1] are those two units.
                var ids = ActionsTM.getTMData(s, DBName(tm)).Rows.Select(p => p.tuid).ToList();
                // Moves the second unit into the group of the first, giving one group with two
                // translations into en-US.
                AdaDBTM.I.updTU(dbf, tr, ids[1], AdaDBTM.I.getGroupID(dbf, tr, ids[0]), false);
                tr.Commit();
            }
            var data = ActionsTM.getTMData(s, DBName(tm));
            // The group now shows as a single row that counts one internal duplicate.
            Assert.Equal(1, data.Rows.Single().InternalDuplCount);
            var ui = new UiAnswers();
            // DelDuplInt removes the duplicate inside the group and keeps "pump".
            ui.Run(() => ActionsTM.DelDuplInt(s, data));
            Assert.Equal("pump", ActionsTM.getTMData(s, DBName(tm)).Rows.Single().TxtPair.Tgt);
            Assert.Empty(ui.Ids);
        }

        // TM maintenance as ActionsTM offers it (no menu of the main window calls it): the metadata list of the TMs on the
        // server (entries, temporary ones), and the checks one group per source text / one source text per group
        [Fact]
        public void MetadataListedAndGroupChecksFindWhatDisagrees()
        {
            var s = pg.NewProject(("Pumpe", "pump"), ("Motor", ""));
            var tm = Connect(s, ("Pumpe", "pump"), ("Ventil", "valve"));
            // Typing a target for "Motor" adds a temporary entry, so the metadata below counts one
            // temporary entry among three entries in total.
            s.DS.GetTranslations(PrgSinkDummy.I).Rows.Cast<DataRow>().Single(r => r.getTxtRaw(s.Culs.Src) == "Motor").setTxtRaw(s.Culs.Tgt, "motor");
            // The checks take the database name with the "tm_" prefix, unlike DBName.
            string db = "tm_" + DBName(tm);
            var ui = new UiAnswers();
            List<TMMetaData> metas = null;
            (bool, bool) checks() => (ActionsTM.CheckGrpIDToText(s, s.Culs.Src, db), ActionsTM.CheckTextToGrpID(s, s.Culs.Src, db));
            var found = new List<(bool, bool)>();
            ui.Run(() => { metas = ActionsTM.TMLoadMetas(s); found.Add(checks()); });
            var m = metas.Single(p => p.Name == DBName(tm));
            Assert.Equal((5, "de-DE", 3, 1), (m.Version, m.Src.Name, m.Cnt, m.TmpCnt));

            Write(tm, ("Pumpe", "pump unit"));   // another group for the same source text
            ui.Run(() => found.Add(checks()));
            using (var dbf = pg.TEM.GetTelviniaDbFactoryTM(DBName(tm)))
            using (var con = dbf.OpenConnection())
            using (var tr = con.BeginTransaction())
            {
                // First picks whichever Pumpe unit getTMData returns first, since there are two of
                // them by now.
                Guid id(string src) => ActionsTM.getTMData(s, DBName(tm)).Rows.First(p => p.TxtPair.Src == src).tuid;
                AdaDBTM.I.updTU(dbf, tr, id("Ventil"), AdaDBTM.I.getGroupID(dbf, tr, id("Pumpe")), false);   // Ventil in a group of Pumpe
                tr.Commit();
            }
            ui.Run(() => found.Add(checks()));
            // Traced: at the start both checks hold; after the second Pumpe group only the first
            // check fails; after Ventil joins a Pumpe group both fail.
            Assert.Equal(new[] { (true, true), (false, true), (false, false) }, found);
            Assert.Empty(ui.Ids);
        }

        // File › Import translations from XLSX (the workbook File › Export to XLSX wrote, CvXlxToTM): the translations
        // typed into it go into the project and, as temporary entries, into its TM
        [Fact]
        public void TranslationsImportedFromXlsxGoIntoTheTM()
        {
            var s = pg.NewProject(("Pumpe", "pump"), ("Ventil", ""));
            var tm = Connect(s);
            string xlsx = Path.Combine(Path.GetTempPath(), "tmterm", pg.NewName("x") + ".xlsx");
            Directory.CreateDirectory(Path.GetDirectoryName(xlsx));
            var ui = new UiAnswers();
            // The export runs as a worker behind a progress dialog and is waited for, so the file
            // exists before it is read.
            ui.Run(() => new PGWDialogwKey(new AsyncExpXls(s, xlsx, false), "progress.ExportXLS", "x").DoWorkerAndWait());
            using (var x = new ExcelPackage(new FileInfo(xlsx)))
            {
                var ws = x.Workbook.Worksheets.First();
                var c = ws.Cells.First(p => p.Text == "Ventil");
                // The translation is written into the cell right of the source text, where the
                // export puts the target column.
                ws.Cells[c.Start.Row, c.Start.Column + 1].Value = "valve";
                x.Save();
            }
            ui.Run(() => new PGWDialogwKey(new AsyncImpTrn(s, xlsx, false, null), "actions.ImportTranslations", "x").DoWorkerAndWait());
            Assert.Equal(("pump", "valve"), (Tgt(s, "Pumpe"), Tgt(s, "Ventil")));
            // The imported translation arrives in the TM as a temporary entry of this project,
            // just like a typed one.
            Assert.True(tm.HasTemporaryEntries(s.DS.Filename));   // temporary entries of the project, as typed translations
            Assert.Empty(ui.Ids);
        }

        // the quick filters of TM matches as frmMain runs them from the translation window's tool strip, for a file
        // with a TM connected (the dialog's settings taken with OK)
        [Fact]
        public void GridFiltersKeepTheRowsOfTheirTMMatches() => MainWindows.Run(mw =>
        {
            // Each string is "source;target" for one row of the opened file.
            mw.Open("Motor an;motor on", "Motor aus;engine off", "Pumpe;pump", "Ventil;valve");
            string n = pg.NewName("tm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            var tm = new PostgresDBTranslationMemory(null, pg.TEM, n);
            tm.PrepareTranslationMemory(mw.S.Culs.Src);
            tm.Open2(PrgSinkDummy.I, mw.S.Culs);
            void add(TEContentType ct, params (string, string)[] tus) => tm.CreateEntries(PrgSinkDummy.I, "other", mw.S.Culs,
                tus.Select(p => new KeyValuePair<TEContentType, TxtPair>(ct, new TxtPair(p.Item1, p.Item2))).ToList());
            add(TEContentType.Text, ("Motor an", "motor on"), ("Motor aus", "motor off"), ("Pumpe", "pumps"));
            // Pumpe now has two TM translations, both different from the file's "pump".
            add(TEContentType.WinCCFlex, ("Pumpe", "pump station"));   // a second translation, of another kind of text
            // Reload is needed so the filters see both writes.
            tm.Reload(PrgSinkDummy.I, false);
            mw.S.TM = tm;
            string kept(string tool)
            {
                // The filter dialog's answer has to be queued before each click, since every tool
                // opens it again.
                MainWindows.OnDialog<frmFilterTMMatch>(f => f.DialogResult = DialogResult.OK);
                mw.ClickTool(tool);
                string r = string.Join(",", Enumerable.Range(0, mw.Grid.RowCount).Select(i => mw.Grid["txt|de-DE", i].Value));
                // The filter is removed so the next tool starts from all four rows.
                mw.Trn.RemoveFilter();
                return r;
            }
            // Traced: "Motor aus" and "Pumpe" have TM entries whose translations differ from the
            // file; "Motor an" matches exactly; "Ventil" has no entry and appears in none of the
            // three results.
            Assert.Equal("Motor aus,Pumpe", kept("mnuViewFilterNoTMMatch"));
            Assert.Equal("Motor an", kept("mnuViewFilterTMMatch"));
            Assert.Equal("Pumpe", kept("mnuViewFilterTMMultiMatches"));
            // The TM is created without using, so it is disposed here after the last assertion.
            tm.Dispose();
        });

        // the TM context window beside the translation window as frmMain docks it: the fuzzy matches of the current
        // row, a double click on a match's translation puts it into the row
        [Fact]
        public void ContextWindowShowsTheFuzzyMatchesAndADoubleClickTakesOne() => MainWindows.Run(mw =>
        {
            // Both rows have empty targets, so the double click below is the only thing that fills
            // row 0.
            mw.Open("Motor 2 laeuft;", "Pumpe;");
            string n = pg.NewName("tm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var tm = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                tm.PrepareTranslationMemory(mw.S.Culs.Src);
                tm.Open2(PrgSinkDummy.I, mw.S.Culs);
                tm.CreateEntries(PrgSinkDummy.I, "other", mw.S.Culs, new List<KeyValuePair<TEContentType, TxtPair>> {
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Motor 1 laeuft", "Motor 1 running")) });
                mw.S.TM = tm;
                var tc = mw.Add(new WindowTranslationMemoryContext(mw.S), DockState.DockBottom);
                // The notifications play the main form's part: first the file has been opened,
                // then the translation window has become active.
                mw.Notify(WindowInfo.OnEndOpeningDataSource);
                mw.Notify(WindowInfo.SubWindowActivated, mw.Trn);
                mw.Grid.CurrentCell = mw.Grid["txt|en-US", 1];
                // Moving to row 1 first turns the move to row 0 into a real change of the current
                // cell, even if row 0 was already current.
                mw.Grid.CurrentCell = mw.Grid["txt|en-US", 0];
                DataGridView dgv = tc.Controls.OfType<DataGridView>().Single();
                int col = dgv.Columns["txt|en-US"].Index;
                // Pumps messages until the context grid shows rows, and only then reads them.
                MainWindows.Pump(() => dgv.RowCount > 0);
                // "Motor 1 laeuft" is the fuzzy match for "Motor 2 laeuft".
                Assert.Equal("Motor 1 running", dgv[col, 0].Value);

                dgv.CurrentCell = dgv[col, 0];
                // Places the pointer 5 pixels inside the cell's top-left corner, where a real
                // double click would land.
                Cursor.Position = dgv.PointToScreen(dgv.GetCellDisplayRectangle(col, 0, false).Location + new System.Drawing.Size(5, 5));
                // OnDoubleClick is protected, so it is invoked through reflection to raise the
                // grid's DoubleClick.
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dgv, new object[] { EventArgs.Empty });
                // Ends the edit so the value taken from the match is committed to the row before
                // it is read.
                mw.Grid.EndEdit();
                Assert.Equal("Motor 1 running", mw.Grid["txt|en-US", 0].Value);
            }
        });
    

        // the TM window as frmMain shows it beside the translation window: once the file is open it lists the entries of
        // the connected TM; its grid sorts by the chosen column's texts (context menu), copies (Edit › Copy), filters (View › Apply filter, OK) and
        // removes an entry (context menu on the selected row, Yes)
        [Fact]
        public void WindowListsTheEntriesAndSortsCopiesFiltersAndRemovesThem() => MainWindows.Run(mw =>
        {
            mw.Open("Motor;motor");
            string n = pg.NewName("tm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var tm = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                tm.PrepareTranslationMemory(mw.S.Culs.Src);
                tm.Open2(PrgSinkDummy.I, mw.S.Culs);
                tm.CreateEntries(PrgSinkDummy.I, "other", mw.S.Culs, new[] { ("Pumpe", "pump"), ("Ventil", "fitting"), ("Motor", "motor") }
                    .Select(p => new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair(p.Item1, p.Item2))).ToList());
                tm.Reload(PrgSinkDummy.I, false);
                mw.S.TM = tm;
                // Docked as a document, and then given the end-of-opening notification that makes
                // it list the TM entries.
                var w = mw.Add(new WindowTranslationMemory(mw.S), DockState.Document);
                mw.Notify(WindowInfo.OnEndOpeningDataSource);
                DataGridView dgv = w.Controls.OfType<DataGridView>().Single();
                string rows(string c) => string.Join(",", Enumerable.Range(0, dgv.RowCount).Select(i => dgv[c, i].Value));
                Assert.Equal(3, dgv.RowCount);

                dgv.CurrentCell = dgv["txt|de-DE", 0];
                // The sort uses the current cell's column, which is the source column here:
                // Ventil, Pumpe, Motor.
                dgv.ContextMenuStrip.Items["SortDescending"].PerformClick();
                Assert.Equal("Ventil,Pumpe,Motor", rows("txt|de-DE"));
                dgv.ContextMenuStrip.Items["SortAscending"].PerformClick();
                // The targets move together with their rows, so after sorting ascending row 2 is
                // Ventil/fitting.
                Assert.Equal(("Motor,Pumpe,Ventil", "motor,pump,fitting"), (rows("txt|de-DE"), rows("txt|en-US")));

                dgv.CurrentCell = dgv["txt|en-US", 2];
                w.Copy(null, EventArgs.Empty);
                // Copy puts the current cell's text on the clipboard.
                Assert.Equal("fitting", Clipboard.GetText());

                dgv.CurrentCell = dgv["txt|de-DE", 1];   // the column filtered
                MainWindows.OnDialog<frmFilter>(f => { UiAnswers.Type(f, "txtFilter", "ump"); UiAnswers.Ok(f); });
                w.Filter(null, EventArgs.Empty);
                // "ump" appears only in "Pumpe", so exactly one row remains.
                Assert.Equal("Pumpe", rows("txt|de-DE"));
                w.RemoveFilter(null, EventArgs.Empty);
                Assert.Equal(3, dgv.RowCount);

                dgv.ClearSelection();
                // After the ascending sort, row 1 is Pumpe; clearing the selection first makes it
                // the only row removed.
                dgv.Rows[1].Selected = true;
                dgv.ContextMenuStrip.Items["RemoveEntry"].PerformClick();
                Assert.Equal("Motor,Ventil", rows("txt|de-DE"));
                // Reload rereads the database, proving the removal reached the TM and not just the
                // grid.
                tm.Reload(PrgSinkDummy.I, true);
                Assert.DoesNotContain(tm.LoadedTM.Rows, p => p.TxtPair.Src == "Pumpe");
            }
        });
}
}
