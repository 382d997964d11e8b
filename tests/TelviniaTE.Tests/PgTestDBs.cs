using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.DataSource;

namespace TelviniaTE.Tests
{
    // The PostgreSQL of the tests (TE_PGHOST, TE_PGPORT, TE_PGUSER, TE_PGPASSWORD, as .ci/run sets them),
    // reached as the program reaches a server, with databases of fresh names that Dispose drops again.
    internal sealed class PgTestDBs : IDisposable
    {
        private readonly List<string> made = new List<string>();

        // one for all tests: the first TEMasterDB of a server makes its tbl_meta
        private static readonly Lazy<TEMasterDBIF> tem = new Lazy<TEMasterDBIF>(() =>
        {
            // Misc.json as beside the exe, with no salt for this server: logins send the password as it is.
            typeof(INIT).GetProperty(nameof(INIT.sd)).SetValue(null, new MiscData(new Dictionary<string, Creds>(), new Dictionary<string, string>(), null));
            var sp = new ServerPort(Env("TE_PGHOST", "127.0.0.1"), int.Parse(Env("TE_PGPORT", "5432")));
            return new TEMasterDB(sp, new Creds(Env("TE_PGUSER", "postgres"), Env("TE_PGPASSWORD", "postgres")), "postgres", false);
        });

        public TEMasterDBIF TEM => tem.Value;

        /// <summary>a session logged in to the test server (Options' servers list naming it), with the rights of a local user</summary>
        public Session Session(string pgDumpPath = "") => new Session(new TEUserSettings("Te")
        {
            Servers = new Dictionary<string, string> { { TEM.ServerPort.ToString(), "postgres" } },
            PGDumpPath = pgDumpPath,
        }) { TEMaster = TEM, TaskRights = TaskRights.getDummy() };

        /// <summary>runs f as the main window's thread would: the progress dialogs' workers report back through its message loop</summary>
        public static T OnUI<T>(Func<T> f)
        {
            var old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try { return f(); }
            finally { SynchronizationContext.SetSynchronizationContext(old); }
        }

        /// <summary>
        /// answers the next dialog of type T the job (run in OnUI) shows, as a user would: fill sets its inputs,
        /// then it closes with OK
        /// </summary>
        public static void Answer<T>(Action<T> fill) where T : Form
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (o, e) =>
            {
                var f = Application.OpenForms.OfType<T>().FirstOrDefault(p => p.Visible);
                if (f == null) return;
                t.Dispose();
                fill(f);
                f.DialogResult = DialogResult.OK;
            };
            t.Start();
        }

        /// <summary>the control named n of the form f</summary>
        public static T Ctl<T>(Control f, string n) where T : Control => (T)f.Controls.Find(n, true).Single();

        private static string Env(string name, string def) => Environment.GetEnvironmentVariable(name) ?? def;

        /// <summary>a database name (without prefix) no test used before, dropped with every prefix on Dispose</summary>
        public string NewName(string stem)
        {
            string n = stem + Guid.NewGuid().ToString("N").Substring(0, 10);
            made.Add(n);
            return n;
        }

        /// <summary>
        /// a translation DB made from the shipped scripts with the rows given (source de-DE, target en-US, imported from a
        /// WinCC text library), opened into a session as frmMain.OpenDB2 opens it (with local rights)
        /// </summary>
        public Session NewProject(params (string src, string tgt)[] rows)
        {
            string n = NewName("t");
            TEM.CreateDatabase(n, EnumTelviniaDBType.Translation, false);
            var ds = new PostgreSQLDataSource(null, TEM, n);
            AdaDBDS.I.PrepareDatabase(ds.dbf__, 15, null);
            new UpgradeDBTrn(ds).UpgradeDatabase(PrgSinkDummy.I);
            ds.Open(false, PrgSinkDummy.I);
            string dir = Path.Combine(Path.GetTempPath(), "tmterm", n);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, n + "_Languages.csv"), "\uFEFF<Languages>\r\nLanguage;LCID\r\nDeutsch;1031\r\nEnglish;1033\r\n");
            File.WriteAllText(Path.Combine(dir, n + "_Texts.csv"), "\uFEFF<TextLibrary>\r\nTextId;Deutsch;English\r\n"
                + string.Concat(rows.Select((r, i) => $"{i + 1};{r.src};{r.tgt}\r\n")));
            ActionsDSFile.Import(PrgSinkDummy.I, ds, Path.Combine(dir, n + "_Texts.csv"));

            var s = new Session(new TEUserSettings("Te")) { TEMaster = TEM };
            var pro = new ProjectPropsPG(s, ds);
            s.Set(ds, pro);
            s.SetDummyTaskRights();
            s.Terminologies = pro.GetConnectedTerminologies();
            s.TM = pro.GetConnectedTranslationMemory();
            return s;
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            foreach (var n in made)
                foreach (var prefix in new[] { "trans_", "term_", "tm_", "del_trans_", "del_term_", "del_tm_" })
                    if (TEM.DatabaseExists(prefix + n))
                        TEM.DeleteDatabaseFinal(prefix + n, false);
        }
    }

    // The message boxes of the program (ExTEMessageBoxIF.ActiveUIFB) as a user who answers every question with Yes:
    // what was shown is kept, text key first.
    internal sealed class Answers : TEMessageBoxIF
    {
        public readonly List<string> Shown = new List<string>();
        private void add(string id, object[] p) => Shown.Add(id + (p.Length > 0 ? ": " + string.Join(", ", p) : ""));
        public void Invoke(Action a) => a();
        public void Invoke(Action a, object o) => a();
        public string Version => "test";
        public object Main => null;
        public void ShowError(string textid, params object[] p) => add(textid, p);
        public void ShowInfoW(object win, string id, params object[] p) => add(id, p);
        public void ShowInfo(string id, params object[] p) => add(id, p);
        public void ShowWarning(string id, params object[] p) => add(id, p);
        public bool ShowYesNo(string hd, string id, params object[] p) { add(id, p); return true; }
        public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) { add(id, p); return DiaRes.Yes; }
        public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) { add(id, p); return DiaRes.Yes; }
        public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) { add(id, p); return true; }
        public void ShowStacktrace(Exception x) => Shown.Add(x.ToString());
    }
}
