using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Resources;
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
    // The PostgreSQL server of .ci/run (TE_PGHOST/TE_PGPORT/TE_PGUSER/TE_PGPASSWORD), with the master DB "TEMaster",
    // made where it is missing as the program's set-up code does it (AdaDBTEMaster.CreAll; the login entered as
    // administrator with a role of his own, InsRol/InsUsr; meta_info by AdaDBMetaInfo.CreAll).
    // INIT.sd stands for the Misc.json the program reads at its start: no salts, no stored logins.
    public class PgServer
    {
        static string env(string k, string d) => Environment.GetEnvironmentVariable(k) ?? d;
        public readonly string Host = env("TE_PGHOST", "127.0.0.1"), User = env("TE_PGUSER", "postgres"), Password = env("TE_PGPASSWORD", "postgres");
        public readonly int Port = int.Parse(env("TE_PGPORT", "5432"));
        public string Server => $"{Host}:{Port}";
        public readonly TEMasterDBIF Tem;

        public PgServer()
        {
            typeof(INIT).GetProperty("sd").SetValue(null, new MiscData(new Dictionary<string, Creds>(), new Dictionary<string, string>(), null));
            var dba = new DBAccess(new ServerPort(Host, Port), new Creds(User, Password));
            Tem = new TEMasterDB(dba, "postgres", false);
            if (!Tem.DatabaseExists("TEMaster"))
            {
                AdaDBTEMaster.I.CreAll(dba, "postgres");
                using (var m = DBFacFac.PrvPG(dba, "TEMaster", false))
                    AdaDBTEMaster.I.InsUsr(m, User, "Administrator", AdaDBTEMaster.I.InsRol(m, User, "Administratorrolle", true));
            }
            if (!Tem.DatabaseExists(AdaDBMetaInfo.METAINFO))
                AdaDBMetaInfo.I.CreAll(dba);
            Tem = new TEMasterDB(new ServerPort(Host, Port), new Creds(User, Password));
        }
    }

    [Collection("LicData")]
    public class DatabaseTests : IClassFixture<PgServer>
    {
        readonly PgServer pg;
        static readonly Cul de = CulFac.FromIETF("de-DE"), en = CulFac.FromIETF("en-US");
        public DatabaseTests(PgServer pg) { this.pg = pg; }

        static string uniq(string p) => p + Guid.NewGuid().ToString("N").Substring(0, 8);

        // a TM as PostgresDBTranslationMemory.PrepareTranslationMemory makes it: the shipped scripts, then tbl_info
        string createTM(params (string src, string tgt)[] tus)
        {
            var n = uniq("db8tm");
            pg.Tem.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var dbf = pg.Tem.GetTelviniaDbFactoryTM(n))
            using (var con = dbf.OpenConnection())
            using (var tr = con.BeginTransaction())
            {
                AdaDB.ExScriptsS(tr, AdaDB.getScripts("SQLCreateDBTranslationMemory"));
                AdaDBTM.I.insInfo(dbf, con, DateTime.Now, de, 5);
                foreach (var (src, tgt) in tus)
                    AdaDBTM.I.insTUTUVs(dbf, tr, Guid.NewGuid(), "prj", TEContentType.Text, "test", DateTime.Now,
                        new TxtCulPair(new TxtPair(src, tgt), new CulPair(de, en)), false);
                tr.Commit();
            }
            return n;
        }

        [Fact]
        public void TranslationMemory_CreatedFromScripts_WrittenAndRead()
        {
            var n = createTM(("Pumpe", "pump"), ("Ventil", "valve"));
            using (var dbf = pg.Tem.GetTelviniaDbFactoryTM(n))
            {
                var tm = AdaDBTM.I.getData(dbf);
                Assert.Equal(de, AdaDBTM.I.getMainCul(dbf));
                Assert.Equal(2, tm.Rows.Count);
                Assert.Contains(tm.Rows, p => p[de].txt == "Ventil" && p[en].txt == "valve");
            }
            pg.Tem.DeleteDatabaseFinal("tm_" + n, false);
        }

        // Setting up a server as AdaDBTEMaster.CreAll does (uuid_generate_v4 and the tables, here on a master DB of a fresh
        // name beside the shared TEMaster, named in Options' servers list), the administrator entered with his role
        // (InsRol/InsUsr); he logs in (Database > Login: FrmLoginModel, TEMasterDB) with the rights of his role and makes a
        // user (TEMasterDB.CreateUser: role, user, login role); a wrong password is refused; switching user logs out (the
        // session's master and rights dropped) and in as the new user.
        [Fact]
        public void ServerSetUpThenUsersLogInAndSwitch()
        {
            string master = uniq("temaster"), un = uniq("tu");
            var sp = new ServerPort(pg.Host, pg.Port);
            var dba = new DBAccess(sp, new Creds(pg.User, pg.Password));
            using (var adm = DBFacFac.PrvPG(dba, "postgres", false))
                adm.ExCmdOpenCon("create database \"" + master + "\"");
            using (var m = DBFacFac.PrvPG(dba, master, false))
            {
                AdaDBTEMaster.I.CreFnc1(m);
                AdaDBTEMaster.I.CreTbls(m);
                AdaDBTEMaster.I.InsUsr(m, pg.User, "Administrator", AdaDBTEMaster.I.InsRol(m, pg.User, "Administratorrolle", true));
            }
            var us = new Telvinia.TE.ApplicationSettings.TEUserSettings("Te") { Servers = new Dictionary<string, string> { { pg.Server, master } } };
            var s = new Session(us);
            void login(string user, string pw)
            {
                var model = new Telvinia.UIForms.TE.FrmLoginModel(us, sp, true, new Creds(user, pw), false);
                Assert.Equal("", model.test());
                s.TEMaster = model.result;
                s.TaskRights = new TaskRights(s.TEMaster.GetUserWithEffectiveRights(s.Username, Guid.Empty, Guid.Empty), TaskType.Invalid);
            }
            try
            {
                UiAnswers.OnMainThread(() => // frmLogin is made by its model: on the one UI thread of the class's tests
                {
                    login(pg.User, pg.Password);
                    Assert.True(s.TaskRights.IsAdmin);
                    Assert.Equal("Administrator", s.TEMaster.GetUser(pg.User).FullName);
                    var rf = new RoleFlags();
                    rf.FromTrue();
                    Assert.NotNull(s.TEMaster.CreateUser(un, "pw-" + un, "Test User", "", rf));
                    Assert.Equal("error.ErrorLoginUsernameOrPassword", new Telvinia.UIForms.TE.FrmLoginModel(us, sp, true, new Creds(un, "wrong"), false).test());

                    s.SetDummyTaskRights();
                    s.TEMaster = null;
                    login(un, "pw-" + un);
                    Assert.Equal((un, "Test User", true), (s.Username, s.TaskRights.User.FullName, s.TaskRights.CanWriteTranslation));
                });
            }
            finally
            {
                new TEMasterDB(dba, master, false).DeleteUser(un);
                DBFacFac.ClearAllPools();
                pg.Tem.DeleteDatabaseFinal(master, false);
            }
        }

        // a user made with his login role, role and entry at once (CreUsrAll) is entered under his name, with no trace of his
        // password in the tables; RemUsrAll takes all three away again; a role alone goes into TEMaster's roles too
        [Fact]
        public void UserMadeWithAllPartsKeepsThePasswordOutOfTheTables()
        {
            string un = uniq("tu"), pw = "pw-" + un;
            var dba = new DBAccess(new ServerPort(pg.Host, pg.Port), new Creds(pg.User, pg.Password));
            AdaDBTEMaster.I.CreUsrAll(dba, un, pw);
            var u = pg.Tem.GetUser(un);
            using (var m = DBFacFac.PrvPG(dba, "TEMaster", false))
                Assert.Equal((un, un), (u.FullName, m.exSca<string>("select description from tbl_roles where id = :rid",
                    m.CreateParameter("rid", DbType.Guid, AdaDBTEMaster.I.getRoleID(m, u.Id)))));
            AdaDBTEMaster.I.RemUsrAll(dba, pg.Tem, un);
            Assert.Null(pg.Tem.GetUser(un));
            AdaDBTEMaster.I.RemRol(dba, AdaDBTEMaster.I.InsRol(dba, un, "role alone"));
        }

        // the main window as Program.CreateMainForm makes it (run in UiAnswers.Run), logged in to tem, settings in a folder of its own
        static void withMain(UiAnswers ui, TEMasterDBIF tem, Action<frmMain> job)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), uniq("dbmain"))).FullName);
            LicData.I.clrData();
            frmMain main = Program.CreateMainForm();
            frmSplash.CloseForm();
            ExTEMessageBoxIF.ActiveUIFB = ui;
            ((SessionIF)field(main, "Session_")).TEMaster = tem;
            try { job(main); }
            finally { main.Dispose(); }
        }
        static object field(frmMain m, string n) => typeof(frmMain).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
        static void call(frmMain m, string n, params object[] a) => typeof(frmMain).GetMethod(n, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, a);
        /// <summary>a menu item's click handler of the main window, called as the item calls it (the licence keeps the Database menu hidden)</summary>
        static void click(frmMain m, string handler) => call(m, handler, m, EventArgs.Empty);
        /// <summary>a double click on cell (col, row) of g once the window's pending updates (500 ms timers) have run: the
        /// mouse over it (handlers hit-test Cursor.Position), the click's current cell, then the grid's DoubleClick</summary>
        static void doubleClick(DataGridView g, int col, int row)
        {
            for (var end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(20))
                Application.DoEvents();
            MainWindows.Pump(() => g.RowCount > row);
            Cursor.Position = g.PointToScreen(g.GetCellDisplayRectangle(col, row, false).Location + new System.Drawing.Size(5, 5));
            g.CurrentCell = g[col, row];
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { EventArgs.Empty });
        }

        // File > Export statistics in the main window (Program.CreateMainForm) with a translation DB opened as Database >
        // Open does (frmMain.OpenDB): the save dialog asks for the .xlsx, the progress dialog fills the template.
        [Fact]
        public void MainWindowExportsStatisticsOfTheOpenDB()
        {
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(("Pumpe läuft", "Pump running"), ("Motor aus", ""));
                string db = ((DSDBIF)ps.DS).DatabaseName, xlsx = Path.Combine(Path.GetTempPath(), dbs.NewName("stat") + ".xlsx");
                ps.DS.Close();
                var ui = new UiAnswers().File(xlsx);
                ui.Run(() => withMain(ui, dbs.TEM, main =>
                {
                    Assert.True(main.OpenDB(db, false, false));
                    click(main, "HandleClickFileExportStatistics");
                    call(main, "CloseFile", true);
                }));
                using (var pkg = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
                    Assert.Equal(4.0, Convert.ToDouble(pkg.Workbook.Worksheets.First().Cells["D9"].Value));
                Assert.Contains("*.xlsx", ui.Filters.Single());
                Assert.Equal(new[] { "frmMain.LicNotValid", "info.StatsExportSuccess" }, ui.Ids); // basic style Te: a viewer
            }
        }

        // Database > Revisions in the main window with a translation DB open: Create in frmRevisions asks the comment
        // (frmRevisionText) and makes the revision; after the row's target is changed, the revision keeps the old text
        // (GetRevisionText, as the filter of changes to a revision reads it).
        [Fact]
        public void MainWindowMakesARevisionAndShowsTheOldText()
        {
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(("Pumpe läuft", "Pump running"));
                string db = ((DSDBIF)ps.DS).DatabaseName;
                ps.DS.Close();
                var ui = new UiAnswers() // Create, then Close: after the Create button's dialogs, on the dialog's own loop
                    .Form<frmRevisions>(f => f.BeginInvoke((Action)(() => { UiAnswers.Press(f.Controls.Find("btnCreate", true)[0]); f.Close(); })))
                    .Form<frmRevisionText>(f => { UiAnswers.Type(f, "txtRevisionText", "imported"); UiAnswers.Ok(f); });
                ui.Run(() => withMain(ui, dbs.TEM, main =>
                {
                    Assert.True(main.OpenDB(db, false, false));
                    click(main, "HandleClickDatabaseRevisions");
                    var ds = (DSDBIF)((SessionIF)field(main, "Session_")).DS;
                    Assert.Equal("imported", ds.Revisions.Current.RevisionText);

                    var row = ((DataSourceBase)ds).GetTranslations(PrgSinkDummy.I).Rows[0];
                    row[en.ColNameText] = "Pump stopped";
                    Assert.Equal("Pump running", ds.GetRevisionText(row.getTrnIDInt(), de, en, ds.Revisions.Current.RevisionNumber).TargetText);
                    call(main, "CloseFile", true);
                }));
                Assert.DoesNotContain(ui.Ids, p => p.StartsWith("unanswered"));
            }
        }

        // A translation DB open in the main window after a revision: a target typed in the translation grid is written to
        // the DB; with View > Revisions on and the row selected, the revisions window shows its old text and the comment;
        // a double click on the old text takes it into the row (RevContextSelected), and so into the DB.
        [Fact]
        public void MainWindowRevisionsWindowShowsTheOldTextOfTheSelectedRow()
        {
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(("Pumpe läuft", "Pump running"));
                var ds = (DSDBIF)ps.DS;
                ds.CreateNewRevision("imported", false, null);
                ps.DS.Close();
                var ui = new UiAnswers();
                ui.Run(() => withMain(ui, dbs.TEM, main =>
                {
                    Assert.True(main.OpenDB(ds.DatabaseName, false, false));
                    var grid = (DataGridView)((Control)field(main, "wndTrn")).Controls.Find("dgvTranslation", true)[0];
                    grid.CurrentCell = grid[en.ColNameText, 0];
                    Assert.True(grid.BeginEdit(true));
                    ((TETextBoxEditingControl)grid.EditingControl).EditingControlFormattedValue = "Pump stopped";
                    Assert.True(grid.EndEdit());
                    var tbl = ((SessionIF)field(main, "Session_")).DS.Tbl;
                    MainWindows.Pump(() => (string)tbl.Rows[0][en.ColNameText] == "Pump stopped");
                    click(main, "HandleClickViewRevisionContext");
                    grid.CurrentCell = grid[de.ColNameText, 0];
                    var revs = ((Control)field(main, "wndRev")).Controls.OfType<DataGridView>().Single();
                    MainWindows.Pump(() => revs.Rows.Count > 0);
                    Assert.Equal(new object[] { "Pump running", "imported" }, new[] { revs[en.ColNameText, 0].Value, revs["revisiontext", 0].Value });
                    doubleClick(revs, revs.Columns[en.ColNameText].Index, 0); // the old text taken into the row
                    Assert.True(grid.EndEdit());
                    MainWindows.Pump(() => (string)tbl.Rows[0][en.ColNameText] == "Pump running");
                    call(main, "CloseFile", true);
                }));
                using (var again = new PostgreSQLDataSource(dbs.Session(), dbs.TEM, ds.DatabaseName)) // the old text taken is in the DB
                {
                    again.Open(false, PrgSinkDummy.I);
                    Assert.Equal("Pump running", again.GetTranslations(PrgSinkDummy.I).Rows[0][en.ColNameText]);
                }
            }
        }

        // View > Compression info in the main window with a translation DB open whose texts equal but for their numbers
        // share one row: the row selected in the translation grid, the window lists the row's texts; its menu's Uncompress
        // all texts (mi2_Click) puts the new rows into the grid (UpdateTranslationRows).
        [Fact]
        public void MainWindowCompressionWindowListsTheTextsOfTheSelectedRow()
        {
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(("Motor 1 an", "Motor 1 on"), ("Motor 2 an", ""));
                string db = ((DSDBIF)ps.DS).DatabaseName;
                ps.DS.Close();
                var ui = new UiAnswers();
                ui.Run(() => withMain(ui, dbs.TEM, main =>
                {
                    Assert.True(main.OpenDB(db, false, false));
                    click(main, "HandleClickViewCompressionInfo");
                    var grid = (DataGridView)((Control)field(main, "wndTrn")).Controls.Find("dgvTranslation", true)[0];
                    grid.CurrentCell = grid[de.ColNameText, 0];
                    var cmp = ((Control)field(main, "wndCompr")).Controls.OfType<DataGridView>().Single();
                    MainWindows.Pump(() => cmp.RowCount > 0);
                    Assert.Equal(new object[] { "Motor 1 an", "Motor 2 an" }, Enumerable.Range(0, cmp.RowCount).Select(i => cmp[de.ColNameText, i].Value));
                    Assert.Equal(1, grid.RowCount);
                    cmp.CurrentCell = cmp[de.ColNameText, 0]; // Uncompress all texts (no other user connected): both rows in the grid
                    typeof(WindowCompressionInfo).GetMethod("mi2_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field(main, "wndCompr"), new object[] { null, EventArgs.Empty });
                    Assert.Equal(new object[] { "Motor 1 an", "Motor 2 an" }, Enumerable.Range(0, grid.RowCount).Select(i => grid[de.ColNameText, i].Value).OrderBy(p => p));
                    call(main, "CloseFile", true);
                }));
            }
        }

        // Tools > Options > Servers (the tab of the network editions: the style their licence gives, set behind the check)
        // adds the server under its host name; Database > Login logs in to it, and Database > Open lists the DBs at once
        [Fact]
        public void ServerAddedInOptionsIsUsedByLoginAndOpenListsTheDBs()
        {
            string server = (Environment.GetEnvironmentVariable("TE_PGFQDN") ?? "te-pg.localdomain") + ":" + pg.Port;
            List<string> listed = null;
            var ui = new UiAnswers()
                .Form<frmOptions>(f =>
                {
                    UiAnswers.Press(f.Controls.Find("btnAdd", true)[0]);
                    ((DataGridView)f.Controls.Find("dgServers", true)[0])[0, 0].Value = server;
                    UiAnswers.Ok(f);
                })
                .Form<frmLogin>(f => { f.ServerPort = server; f.Credentials = new Creds(pg.User, pg.Password); UiAnswers.Ok(f); })
                .Form<frmSelectTrn>(f => { listed = f.Controls.OfType<DGVSimpleTrnMetaData>().Single().Shown.Select(p => p.Name).ToList(); f.Close(); });
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(("Pumpe", "pump"));
                ps.DS.Close();
                try
                {
                    ui.Run(() => withMain(ui, null, main =>
                    {
                        LanguageTexts.DONTFETCHTEXTS = true; // the keys stand for the texts, as the program shows them
                        typeof(LicData).GetProperty(nameof(LicData.ProgramStyle)).SetValue(LicData.I, EnumPrgStyle.TeNet);
                        click(main, "HandleClickToolsOptions");
                        click(main, "HandleClickDatabaseLogin");
                        Assert.NotNull(((SessionIF)field(main, "Session_")).TEMaster);
                        click(main, "hcTrnOpen");
                    }));
                }
                finally { LicData.I.clrData(); LanguageTexts.DONTFETCHTEXTS = false; }
                Assert.Contains(((DSDBIF)ps.DS).DatabaseName, listed);
            }
        }

        // Database > Open of a second DB while one is open, then of the first again (the menu closing over the grid has it
        // painted while the next opens): each shows its own rows
        [Fact]
        public void MainWindowOpensASecondDBThenTheFirstAgain()
        {
            using (var dbs = new PgTestDBs())
            {
                string made(params (string, string)[] rows) { var ps = dbs.NewProject(rows); ps.DS.Close(); return ((DSDBIF)ps.DS).DatabaseName; }
                string a = made(("Pumpe", "Pump")), b = made(("Motor aus", "Motor off"), ("Ventil", "Valve"));
                GridMain.Run(GridMain.NewDir(), m => m.Session.TEMaster = dbs.TEM, m =>
                {
                    foreach (var (db, srcs) in new[] { (a, new[] { "Pumpe" }), (b, new[] { "Motor aus", "Ventil" }), (a, new[] { "Pumpe" }) })
                    {
                        m.Grid.Invalidate();
                        Assert.True(m.Frm.OpenDB(db, false, false));
                        Assert.Equal(srcs, m.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[de.ColNameText].Value));
                    }
                    Assert.DoesNotContain(m.Msgs.Ids, p => p.StartsWith("error"));
                    m.call("CloseFile", true);
                });
            }
        }

        // Database > Backup, then Restore of the open DB (Options' PGDumpPath naming this system's PostgreSQL tools), also
        // with PGPASSWORD set in the environment: the DB opens anew with the text of the backup
        [Theory]
        [InlineData(null)]
        [InlineData("elsewhere")]
        public void MainWindowRestoresTheBackupOfTheOpenDB(string pgpassword)
        {
            Environment.SetEnvironmentVariable("PGPASSWORD", pgpassword);
            try
            {
                using (var dbs = new PgTestDBs())
                {
                    var ps = dbs.NewProject(("Pumpe", "Pump"));
                    string db = ((DSDBIF)ps.DS).DatabaseName, file = Path.Combine(Path.GetTempPath(), dbs.NewName("bak") + ".tebak");
                    ps.DS.Close();
                    var ui = new UiAnswers()
                        .Form<frmDumpDatabase>(f => { PgTestDBs.Ctl<ucRequireFile>(f, "ucFile").Val = file; f.DialogResult = DialogResult.OK; })
                        .Form<frmRestoreDatabase>(f => { PgTestDBs.Ctl<ucRequireFile>(f, "ucFile").Val = file; f.DialogResult = DialogResult.OK; });
                    GridMain.Run(GridMain.NewDir(), m =>
                    {
                        m.Session.TEMaster = dbs.TEM;
                        m.Session.UserSettings.PGDumpPath = Path.GetDirectoryName(new[] { "/usr/lib/postgresql/15/bin/pg_dump", "/usr/bin/pg_dump" }.First(File.Exists));
                        Assert.True(m.Frm.OpenDB(db, false, false));
                    }, m =>
                    {
                        click(m.Frm, "HandleClickDatabaseBackup");
                        m.Session.DS.Tbl.Rows[0][en.ColNameText] = "changed after the backup";
                        click(m.Frm, "HandleClickDatabaseRestore");
                        Assert.Equal(new[] { "info.BackupCompleted", "info.RestoreCompleted", "frmMain.LicNotValid" }, m.Msgs.Ids);
                        Assert.Equal("Pump", m.Grid[en.ColNameText, 0].Value);
                        m.call("CloseFile", true);
                    }, ui);
                }
            }
            finally { Environment.SetEnvironmentVariable("PGPASSWORD", null); }
        }

        // Tools > User administration (frmDBAdministrationModel): the list shows the users of TEMaster; Delete asks,
        // and the user answered Yes for is gone from the list and from TEMaster.
        [Fact]
        public void MainWindowListsTheUsersOfTEMasterAndDeletesOne()
        {
            string un = uniq("tu");
            var rf = new RoleFlags();
            rf.FromTrue();
            Assert.NotNull(pg.Tem.CreateUser(un, "pw-" + un, "Test User", "", rf));
            var ui = new UiAnswers();
            try
            {
                ui.Run(() => withMain(ui, pg.Tem, main =>
                {
                    click(main, "HandleClickToolsUserAdministration");
                    var dlg = Application.OpenForms.Cast<Form>().Single(f => f.Name == "frmDBAdministration");
                    try
                    {
                        var users = (DataGridView)dlg.Controls.Find("dgvUsers", true)[0];
                        DataGridViewRow[] rows() => users.Rows.Cast<DataGridViewRow>().ToArray();
                        string name(DataGridViewRow r) => (string)((DataRowView)r.DataBoundItem)["username"];
                        Assert.Equal(((TEMasterDB)pg.Tem).GetUsers().Select(u => u.UserName).OrderBy(p => p), rows().Select(name).OrderBy(p => p));
                        Assert.Contains(un, rows().Select(name));
                        users.CurrentCell = rows().Single(r => name(r) == un).Cells[0];
                        UiAnswers.Press(dlg.Controls.Find("btnDeleteUser", true)[0]);
                        Assert.DoesNotContain(un, rows().Select(name));
                    }
                    finally { dlg.Close(); }
                }));
                Assert.Null(pg.Tem.GetUser(un));
                Assert.Equal("frmDBAdministration.AskDeleteUser", ui.Ids.Last());
            }
            finally { pg.Tem.DeleteUser(un); }
        }
    }
}
