using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Client;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TelviniaTE.Tests
{
    // The main window and its collection run alone: they set the process-wide UI texts, message boxes and licence data.
    [CollectionDefinition("LicData", DisableParallelization = true)]
    public class LicDataCollection { }

    // The update server's stand-in (stubs/webservices/webservices.py) on the port the test App.config points
    // UpdateBaseAddress at, offering a version newer than any installed one.
    public sealed class UpdateServerStandIn : IDisposable
    {
        public const string Version = "99.0.0.0";
        private readonly Process p;

        public UpdateServerStandIn()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs/webservices/webservices.py"))) dir = dir.Parent;
            p = Process.Start(new ProcessStartInfo("python3", "stubs/webservices/webservices.py --port 18477 --version " + Version)
            { WorkingDirectory = dir.FullName, UseShellExecute = false, RedirectStandardOutput = true });
            WebServicesStandIn.RecordPid(p);
            p.StandardOutput.ReadLine(); // "listening on ..."
        }

        public void Dispose()
        {
            if (!p.HasExited)
                p.Kill();
            p.WaitForExit(5000);
        }
    }

    // The start (Telvinia.TE.Client) and the main window's own tools, as Program.Main starts it (without a licence: style Te), each
    // through the menu item, toolbar button or handler the user reaches; message boxes are recorded.
    [Collection("LicData")]
    public class ClientTests : IClassFixture<UpdateServerStandIn>, IDisposable
    {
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
            public bool ShowYesNo(string hd, string id, params object[] p) { Ids.Add(id); return true; }
            public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) => DiaRes.Negativ2;
            public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) => DiaRes.Negativ2;
            public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) => true;
            public void ShowStacktrace(Exception x) => Ids.Add(x.Message);
        }

        private readonly Msgs msgs = new Msgs();
        private readonly string dir = Path.Combine(Path.GetTempPath(), "te-client-" + Guid.NewGuid());

        public ClientTests()
        {
            // the user's settings in a folder of their own (Mono's ApplicationData); the UI texts as Main has them
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationEditor.xml"));
            LanguageTexts.DONTFETCHTEXTS = true;
        }

        public void Dispose()
        {
            LanguageTexts.DefaultTexts = null;
            LanguageTexts.DONTFETCHTEXTS = false;
            ExTEMessageBoxIF.ActiveUIFB = null;
        }

        // the translation window's write worker must be started from the main thread, named as Main names it: the tests'
        // one UI thread (Mono sends every window-thread callback to the first thread that made a window)
        private static void onMainThread(Action a) => UiAnswers.OnMainThread(a);

        private frmMain start()
        {
            LicData.I.clrData();
            frmMain main = Program.CreateMainForm();
            frmSplash.CloseForm();
            ExTEMessageBoxIF.ActiveUIFB = msgs;
            return main;
        }

        private void withMain(Action<frmMain> a) => onMainThread(() =>
        {
            frmMain main = start();
            try { a(main); }
            finally { main.Dispose(); }
        });

        private static object field(object o, string name) =>
            o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private static object call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        private static SessionIF session(frmMain main) => (SessionIF)field(main, "Session_");

        private static ToolStripItem item(frmMain main, string name) => (ToolStripItem)field(main, name);

        private static bool shown(frmMain main, string window) =>
            ((DockContent)field(main, window)).DockPanel != null && !((DockContent)field(main, window)).IsHidden;

        // a WinCC 7 export (Hallo/Welt → Hello/World) and its ini naming source and target language
        private string project()
        {
            Directory.CreateDirectory(dir);
            foreach (var f in new[] { "wincc7_Texts.csv", "wincc7_Languages.csv" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ds", f), Path.Combine(dir, f), true);
            File.WriteAllText(Path.Combine(dir, "wincc7_Texts.csv.te3.ini"), "[Languages]\r\nSourceCulture=de-DE\r\nTargetCulture=en-US\r\n");
            return Path.Combine(dir, "wincc7_Texts.csv");
        }

        // the dialog of the given type (that is ready) the action opens, at once or soon after: looked at, then closed;
        // after 20 s without it every modal form is closed and the test fails
        private static void onDialog<T>(Action open, Action<T> look, Func<T, bool> ready = null) where T : Form
        {
            Exception failure = null;
            bool done = false;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var waited = Stopwatch.StartNew();
            timer.Tick += (o, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => ready?.Invoke(f) ?? true);
                if (dlg == null && waited.ElapsedMilliseconds > 10000)
                    dlg = Application.OpenForms.OfType<T>().LastOrDefault();
                if (dlg == null && waited.ElapsedMilliseconds > 20000)
                {
                    done = true;
                    timer.Stop();
                    failure = new TimeoutException("no " + typeof(T).Name + " opened");
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        f.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (dlg == null)
                    return;
                done = true;
                timer.Stop();
                try { look(dlg); }
                catch (Exception ex) { failure = ex; }
                if (dlg.DialogResult == DialogResult.None)
                    dlg.DialogResult = DialogResult.Cancel;
            };
            try
            {
                timer.Start();
                open();
                while (!done && waited.ElapsedMilliseconds < 25000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            finally { timer.Dispose(); }
            if (!done)
                throw new TimeoutException("no " + typeof(T).Name + " opened");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        // File › Open as the user confirms the languages the file is opened with
        private static void open(frmMain main, string file) => onDialog<frmValidateLanguages>(() => call(main, "OpenFile", file),
            dlg => ((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick());

        // a WinCC flexible export: "Pumpe" with a tag named with a non-ASCII letter, "Hallo"
        private string flexProject()
        {
            Directory.CreateDirectory(dir);
            string fn = Path.Combine(dir, "flex.txt");
            File.WriteAllText(fn, "$_Languages;\r\n7(1) German;9(1) English\r\n$_Typ;\r\n//$_Export Texte\r\n"
                + "<text>Pumpe <field><handle>T\u00fcr1</handle></field></text>;<text>Pump <field><handle>T\u00fcr1</handle></field></text>\r\n"
                + "Hallo;Hello\r\n", new UTF8Encoding(true));
            File.WriteAllText(fn + ".te3.ini", "[Languages]\r\nSourceCulture=de-DE\r\nTargetCulture=en-US\r\n");
            return fn;
        }

        [Fact]
        public void MainWindowOpensInBasicStyleWithoutDatabaseMenu() => withMain(main =>
        {
            Assert.Equal(EnumPrgStyle.Te, LicData.I.ProgramStyle);
            Assert.False(main.MainMenuStrip.Items["mnuDatabase"].Available);
            Assert.False(item(main, "mnuToolsUserAdministration").Available);
            Assert.True(main.MainMenuStrip.Items["mnuFile"].Available);
            // the translation window's format operations joined the main form's Format menu
            Assert.NotEmpty(((ToolStripMenuItem)main.MainMenuStrip.Items["mnuFormat"]).DropDownItems);
            // the licence message of the message boxes
            Assert.EndsWith(", demo]", ExTEMessageBoxIF.GetVersionFormatString(msgs));
        });

        // View: default layout, each window shown and hidden, the layouts of the toolbar; the layout and window size
        // are kept at close and come back at the next start.
        [Fact]
        public void ViewShowsHidesAndLaysOutWindowsAndKeepsTheLayout()
        {
            string file = project();
            withMain(main =>
            {
                open(main, file);
                Assert.True(shown(main, "wndTrn") && shown(main, "wndExp") && !shown(main, "wndMsg"));

                item(main, "mnuViewMessages").PerformClick();
                Assert.True(shown(main, "wndMsg"));
                item(main, "mnuViewMessages").PerformClick();
                Assert.False(shown(main, "wndMsg"));

                item(main, "tsbtnLayoutTransDetailTermTM").PerformClick();
                Assert.True(shown(main, "wndExp") && shown(main, "wndTrmCtx") && shown(main, "wndTMCtx"));
                item(main, "tsbtnLayoutTransTM").PerformClick();
                Assert.True(!shown(main, "wndExp") && !shown(main, "wndTrmCtx") && shown(main, "wndTMCtx"));

                item(main, "mnuViewMessages").PerformClick();
                main.Size = new System.Drawing.Size(900, 700);
                call(main, "HandlefrmMainFormClosing", main, new FormClosingEventArgs(CloseReason.UserClosing, false));
            });
            withMain(main =>
            {
                Assert.Equal(new System.Drawing.Size(900, 700), session(main).UserSettings.WindowSize);
                open(main, file);
                Assert.True(shown(main, "wndMsg") && shown(main, "wndTrn"));
            });
        }

        // Options: what the dialog takes is saved and used at the next start.
        [Fact]
        public void OptionsAreSavedAndUsedAfterRestart()
        {
            string file = project();
            withMain(main => onDialog<frmOptions>(() => item(main, "mnuToolsOptions").PerformClick(), dlg =>
            {
                ((TextBox)dlg.Controls.Find("txtDeeplAPIkey", true)[0]).Text = "MYKEY";
                ((CheckBox)dlg.Controls.Find("chkAutosave", true)[0]).Checked = true;
                ((NumericUpDown)dlg.Controls.Find("numAutosaveInterval", true)[0]).Value = 5;
                dlg.DialogResult = DialogResult.OK;
            }));
            withMain(main =>
            {
                onDialog<frmOptions>(() => item(main, "mnuToolsOptions").PerformClick(),
                    dlg => Assert.Equal("MYKEY", dlg.DeeplAPIkey));
                open(main, file);
                Assert.Equal(5 * 60000, main.AutosaveTimer.Interval);
                call(main, "CloseFile", false);
            });
        }

        // Options › Servers (network edition, behind the licence check): the test button reaches the local PostgreSQL under
        // a dotted host name (TE_PGFQDN, put in /etc/hosts by .ci/run) and names what is wrong with a server (an IP address
        // is not the host name the check asks for).
        [Fact]
        public void OptionsServerTestReachesThePostgreSqlAndNamesTheFault() => withMain(main =>
        {
            string fqdn = Environment.GetEnvironmentVariable("TE_PGFQDN") ?? "te-pg.localdomain";
            session(main).UserSettings.Servers = new Dictionary<string, string> { [fqdn + ":5432"] = "TEMaster", ["127.0.0.1:5432"] = "TEMaster" };
            using (var dlg = new frmOptions(new[] { CulFac.FromSG(new System.Globalization.CultureInfo("en-US")) }, true, session(main)))
            {
                call(dlg, "btnTest_Click", dlg, EventArgs.Empty);
                var rows = ((DataGridView)dlg.Controls.Find("dgServers", true)[0]).Rows;
                Assert.Equal(new[] { (fqdn + ":5432", (string)null, System.Drawing.Color.LightGreen), ("127.0.0.1:5432", "HostState.WRONG_FORMAT", System.Drawing.Color.DarkRed) },
                    rows.Cast<DataGridViewRow>().Take(2).Select(r => ((string)r.Cells[0].Value, r.Cells[0].ErrorText, r.Cells[0].Style.BackColor)));
            }
        });

        // Messages window: the data source's warnings; context links: the words of the row's source text with their
        // look-up addresses.
        [Fact]
        public void MessagesAndContextLinksComeFromTheRow()
        {
            string file = flexProject();
            withMain(main =>
            {
                open(main, file);
                Assert.Contains("Tags with characters outside ASCII: ", ((WindowMessages)field(main, "wndMsg")).Controls[0].Text);

                item(main, "mnuViewContextLinks").PerformClick();
                var grid = (DataGridView)((Control)field(main, "wndTrn")).Controls.Find("dgvTranslation", true)[0];
                grid.CurrentCell = grid.Rows[1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                var links = ((Control)field(main, "wndCtxLinks")).exAllControls().OfType<LinkLabel>();
                Assert.Equal(new[] { "Google hallo", "Leo.org hallo" }, links.Select(l => l.Text + " " + l.Links[0].LinkData));
            });
        }

        // Help › Check for updates against the update server's stand-in, and the same check at start.
        [Fact]
        public void UpdateCheckShowsTheNewerVersionFromMenuAndAtStart()
        {
            withMain(main => onDialog<frmVersionCheck>(() => item(main, "mnuHelpUpdateCheck").PerformClick(), dlg =>
            {
                Assert.Equal(UpdateServerStandIn.Version, dlg.Controls.Find("lblReleasedVersion", true)[0].Text);
                Assert.Equal("Version " + UpdateServerStandIn.Version, dlg.Controls.Find("lblLinkLatest", true)[0].Text);
                // the updater is not installed beside the program
                ((Button)dlg.Controls.Find("btnUpdateVersion", true)[0]).PerformClick();
                Assert.Equal(new[] { "frmVersionCheck.UpdateVersion", "frmVersionCheck.UpdaterNotFound" }, msgs.Ids);
            }, dlg => dlg.Controls.Find("btnUpdateVersion", true)[0].Enabled));

            onMainThread(() =>
            {
                var s = new Telvinia.TE.ApplicationSettings.TEUserSettings("Te") { CheckForUpdates = true };
                s.Save();
                frmMain main = null;
                try
                {
                    onDialog<frmVersionCheck>(() => { main = start(); main.Show(); },
                        dlg => Assert.Equal(UpdateServerStandIn.Version, dlg.Controls.Find("lblReleasedVersion", true)[0].Text),
                        dlg => dlg.Controls.Find("btnUpdateVersion", true)[0].Enabled);
                }
                finally { main?.Dispose(); }
            });
        }

        // Help › Contents: the Windows help viewer (its stand-in) finds no help; Help › About: edition, licence and the
        // components' licence texts.
        [Fact]
        public void HelpContentsAndAboutShowWhatTheyHave() => withMain(main =>
        {
            item(main, "mnuHelpContents").PerformClick();
            Assert.Equal(new[] { "frmMain.HelpNotFound" }, msgs.Ids);
            onDialog<Form>(() => item(main, "mnuHelpAbout").PerformClick(), dlg =>
            {
                Assert.Equal("frmAbout", dlg.Name);
                Assert.Equal(Dispatch.getLicTxtAll(), dlg.Controls["txtLicenses"].Text);
            }, dlg => dlg.Name == "frmAbout");
        });

        // A database address sent by the companion program through the pipe "tepipe" with WM_USER leads to the login
        // at its server.
        [Fact]
        public void DatabaseAddressFromTheCompanionLeadsToTheLogin() => withMain(main =>
        {
            var companion = new Thread(() =>
            {
                using (var pipe = new NamedPipeServerStream("tepipe"))
                {
                    if (!pipe.WaitForConnectionAsync().Wait(20000))
                        return;
                    byte[] b = Encoding.UTF8.GetBytes("trans_demo@127.0.0.1:5432");
                    pipe.Write(b, 0, b.Length);
                }
            }) { IsBackground = true };
            companion.Start();
            string server = null;
            onDialog<frmLogin>(() => call(main, "WndProc", Message.Create(main.Handle, (int)WindowsMessages.USER, IntPtr.Zero, IntPtr.Zero)),
                dlg => server = dlg.ServerPort);
            companion.Join(5000);
            Assert.Equal("127.0.0.1:5432", server);
        });
    }
}
