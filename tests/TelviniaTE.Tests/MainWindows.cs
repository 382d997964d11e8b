using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TelviniaTE.Tests
{
    // The main form's windows joined as frmMain joins them, for the jobs its menus start: the session with the user
    // settings, a file opened into the translation window, frmMain's observer hub (each window's news goes to the
    // others), the message boxes recorded. Runs on the tests' one UI thread (UiAnswers.OnMainThread: Mono sends every
    // window-thread callback to the first thread that made a window), named TEMain like the program's main thread (the
    // translation window's write worker checks the name), with the UI texts beside the assembly loaded.
    internal sealed class MainWindows : IObserver, TEMessageBoxIF
    {
        public readonly TEUserSettings Us = new TEUserSettings("Te");
        public readonly Session S;
        public readonly List<string> Msgs = new List<string>();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mainwindows", Path.GetRandomFileName());
        public WindowTranslation Trn { get; private set; }
        public WindowExpanded Exp { get; private set; }
        public SpellCheckDataGridView Grid => Trn.Controls.OfType<SpellCheckDataGridView>().First();
        private readonly Form main = new Form { Width = 1000, Height = 700 };
        private readonly DockPanel dock = new DockPanel { Dock = DockStyle.Fill, Theme = new PlainTheme(new DockPanelSkin()) };
        private readonly List<Window> wins = new List<Window>();

        private MainWindows()
        {
            S = new Session(Us) { TaskRights = TaskRights.getDummy() };
            Directory.CreateDirectory(Dir);
            Us.SpellCheckUserDictionaryPath = Dir;
            main.Controls.Add(dock);
            main.Show();
        }

        public static void Run(Action<MainWindows> job) => UiAnswers.OnMainThread(() =>
        {
            LanguageTexts.DONTFETCHTEXTS = true; // the keys stand for the texts, as without a text file
            LanguageTexts.DefaultTexts = new LanguageTexts(
                Path.Combine(Path.GetDirectoryName(typeof(MainWindows).Assembly.Location), "TranslationEditor.xml"));
            TEMessageBoxIF before = ExTEMessageBoxIF.ActiveUIFB;
            var mw = new MainWindows();
            ExTEMessageBoxIF.ActiveUIFB = mw;
            try { job(mw); }
            finally
            {
                mw.main.Dispose();
                (ExTEMessageBoxIF.ActiveUIFB, LanguageTexts.DefaultTexts, LanguageTexts.DONTFETCHTEXTS) = (before, null, false);
            }
        });

        // File › Open of a WinCC 7 text library of the rows "German;English" (source de-DE, target en-US chosen as in
        // frmValidateLanguages), with the dictionaries of the folder set in Options, shown in the translation window
        // and the expanded cell (the editor) that the main form always shows
        public void Open(params string[] rows)
        {
            File.WriteAllText(Path.Combine(Dir, "p_Texts.csv"), "\uFEFF<TextLibrary>\r\nTextId;Deutsch;English\r\n"
                + string.Concat(rows.Select((r, i) => (i + 1) + ";" + r + "\r\n")));
            File.WriteAllText(Path.Combine(Dir, "p_Languages.csv"), "\uFEFF<Languages>\r\nLanguage;LCID\r\nDeutsch;1031\r\nEnglish;1033\r\n");
            S.SpellDicManager = new SpellDicManager(Us.SpellCheckDictionaryPath);
            var (ds, prj) = DSFac.CreateFileDatasource(Path.Combine(Dir, "p_Texts.csv"), false, false, PrgSinkDummy.I);
            S.Set(ds, prj);
            ExIniObject.InitIni(S);
            ds.IniObject.Language.setLngSrc(CulFac.FromIETF("de-DE"));
            ds.IniObject.Language.setLngTgt(CulFac.FromIETF("en-US"));
            ExIniObject.SetCulturesInIni(S);
            ds.GetTranslations(PrgSinkDummy.I);
            (ds as DataSourceBase).SetSourceAndTargetCulturesFromIni();
            Trn = new WindowTranslation(main, S, () => null) { editContext = new EditContext() };
            Add(Trn, DockState.Document);
            Exp = Add(new WindowExpanded(S), DockState.DockTop);
            Trn.Update("frmMain", WindowInfo.WindowAdd);
            Notify(WindowInfo.DocumentActivated, Trn);
            Notify(WindowInfo.WindowActivated, Trn);
        }

        public T Add<T>(T w, DockState state) where T : Window
        {
            wins.Add(w);
            w.AddObs(this);
            w.Show(dock, state);
            return w;
        }

        // a menu item of the translation window (frmMain merges them into its menus), clicked once frmMain has set the
        // menu states for the active translation window
        public void Click(string name)
        {
            IEnumerable<ToolStripItem> all(ToolStripItem i) => new[] { i }.Concat(
                (i as ToolStripDropDownItem)?.DropDownItems.Cast<ToolStripItem>().SelectMany(all) ?? Enumerable.Empty<ToolStripItem>());
            Trn.UpdateMenuStates(new DSSignature(S, S.DS), Trn);
            ToolStripItem item = Trn.GetMenu().SelectMany(kv => kv.Value.Select(e => e.menuitem).Prepend(kv.Key)).SelectMany(all)
                .First(i => i.Name == name);
            Assert.True(item.Enabled, name + " is off");
            item.PerformClick();
        }

        // a button of the translation window's tool strips (frmMain shows them in its own), clicked as Click clicks a
        // menu item (also one the licence keeps hidden: its handler runs as the click's would)
        public void ClickTool(string name)
        {
            Trn.UpdateMenuStates(new DSSignature(S, S.DS), Trn);
            ToolStripItem item = Trn.GetToolStripMenus().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
            Assert.True(item.Enabled, name + " is off");
            typeof(ToolStripItem).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
        }

        // Tools › Options, OK
        public void Options(Action<frmOptions> edit)
        {
            using (var f = new frmOptions(new[] { CulFac.FromIETF("en-GB") }, false, S))
            {
                edit(f);
                f.ToSession(S);
            }
            Notify(WindowInfo.UserSettingsChanged);
        }

        public void Notify(WindowInfo info, params object[] data)
        {
            foreach (Window w in wins.ToArray())
                w.Update("frmMain", info, data);
        }

        public void Update(string name, WindowInfo info, params object[] data)
        {
            foreach (Window w in wins.ToArray())
                if (w.Name != name)
                    w.Update(name, info, data);
        }

        // runs the message loop until the condition holds (at most 20 s)
        public static void Pump(Func<bool> until)
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // answers the next modal dialog of type T once it shows
        public static void OnDialog<T>(Action<T> answer) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (o, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(p => p.Visible);
                if (f == null) return;
                timer.Dispose();
                answer(f);
            };
            timer.Start();
        }

        public static T Ctl<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        public void Invoke(Action a) => a();
        public void Invoke(Action a, object o) => a();
        public string Version => "";
        public object Main => main;
        public void ShowError(string textid, params object[] p) => Msgs.Add(string.Join(" ", new[] { textid }.Concat(p)));
        public void ShowInfoW(object win, string id, params object[] p) => Msgs.Add(id);
        public void ShowInfo(string id, params object[] p) => Msgs.Add(id);
        public void ShowWarning(string id, params object[] p) => Msgs.Add(id);
        public bool ShowYesNo(string hd, string id, params object[] p) => true;
        public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) => DiaRes.Yes;
        public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) => DiaRes.Yes;
        public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) => true;
        public void ShowStacktrace(Exception x) => Msgs.Add(x.ToString());
    }
}
