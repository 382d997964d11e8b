using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.LicenseCheck;
using Xunit;

namespace TelviniaTE.Tests
{
    // The main window as Program.Main makes it, with a data source opened in its translation grid and the message boxes
    // recorded; all on the tests' one UI thread (UiAnswers.Run): Mono's WinForms brings every worker's end (the progress
    // dialogs of the filters and bulk operations) back to the first thread that made a window.
    internal sealed class GridMain
    {
        public frmMain Frm;
        public UiAnswers Msgs;
        public WindowTranslation Trn => (WindowTranslation)field("wndTrn");
        public SessionIF Session => (SessionIF)field("Session_");
        public DataGridView Grid => Trn.Controls.OfType<DataGridView>().First();
        public object field(string name) => typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Frm);
        public void call(string name, params object[] args) => typeof(frmMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Frm, args);
        public ToolStripItem Item(string name) => all(((MenuStrip)field("mnuMainMenu")).Items).First(i => i.Name == name);
        private static IEnumerable<ToolStripItem> all(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? all(d.DropDownItems) : Enumerable.Empty<ToolStripItem>()));
        public void Click(string menuItem) => ((ToolStripItem)field(menuItem)).PerformClick();
        public int Tgt => ((DataGridViewColumn)typeof(WindowTranslation).GetField("colTgt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Trn)).Index;

        /// <summary>a folder of its own for a test's files and settings</summary>
        public static string NewDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "te-grid-" + Guid.NewGuid())).FullName;

        /// <summary>a WinCC 7 text library of the rows given (TextId, German, English) with its languages file; its name</summary>
        public static string TextLibrary(string rows)
        {
            string dir = NewDir(), fn = Path.Combine(dir, "p_Texts.txt");
            File.WriteAllText(fn, "\uFEFF<TextLibrary>\r\nTextId\tDeutsch\tEnglish\r\n" + rows);
            File.WriteAllText(Path.Combine(dir, "p_Languages.txt"), "\uFEFF<Languages>\r\nLanguage\tLCID\r\nDeutsch\t1031\r\nEnglish\t1033\r\n");
            return fn;
        }

        /// <summary>the main window with its settings in dir, the data source opened by open, then the job</summary>
        public static void Run(string dir, Action<GridMain> open, Action<GridMain> job, UiAnswers ui = null)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            ui = ui ?? new UiAnswers();
            ui.Run(() =>
            {
                LanguageTexts.DONTFETCHTEXTS = true;
                LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationEditor.xml"));
                LicData.I.clrData();
                var m = new GridMain { Frm = Program.CreateMainForm(), Msgs = ui };
                try
                {
                    frmSplash.CloseForm();
                    ExTEMessageBoxIF.ActiveUIFB = ui; // the main form set its own
                    m.Session.UserSettings.ValidateLanguages = false;
                    m.Frm.Show();
                    Application.DoEvents();
                    ExSession.SetDummyTaskRights(m.Session);
                    open(m);
                    Application.DoEvents();
                    ui.Ids.Clear(); // the first argument of the test host opened as a file, the licence's note (a viewer)
                    job(m);
                }
                catch (TargetInvocationException ti) { ExceptionDispatchInfo.Capture(ti.InnerException).Throw(); }
                finally
                {
                    m.Frm.Dispose();
                }
            });
        }

        /// <summary>Database › Open of a translation DB of the rows given (as frmMain.OpenDB opens it)</summary>
        public static void WithDB(Action<GridMain> job, UiAnswers ui, params (string, string)[] rows)
        {
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(rows);
                string db = ((DSDBIF)ps.DS).DatabaseName;
                ps.DS.Close();
                Run(NewDir(), m => { m.Session.TEMaster = dbs.TEM; Assert.True(m.Frm.OpenDB(db, false, false)); }, job, ui);
            }
        }
    }
}
