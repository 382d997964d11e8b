using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Util;
using System.Windows.Forms;
using Telvinia.AutoTranslation;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Client;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace System.Runtime.CompilerServices
{
    // C# module initializers on net48 (the attribute is not in its reference assemblies); Mono runs them.
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace TelviniaTE.Tests
{
    // Starts the loopback stand-in of the web hosts (stubs/webservices/webservices.py) on the port the
    // test App.config points the base addresses at, with the API key Key and texts up to 200 characters.
    public sealed class WebServicesStandIn : IDisposable
    {
        public const string Key = "test-key-1";
        private Process p;

        // Under Mono, HttpUtility's first encoding looks its encoder up in the web configuration, which installs
        // System.Web's configuration system; in a test AppDomain (no entry assembly) that one no longer reads this
        // assembly's .config, and the base addresses would be lost. The default encoder, set when the test assembly
        // loads (before any test encodes), avoids the lookup.
        [ModuleInitializer]
        internal static void SetEncoder() => HttpEncoder.Current = HttpEncoder.Default;

        public WebServicesStandIn()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs/webservices/webservices.py"))) dir = dir.Parent;
            // the port is shared with other runs on this machine: while another stand-in holds it, this one ends at
            // once (no "listening on ..." line); tried again for at most two minutes
            for (var end = DateTime.Now.AddMinutes(2); ; System.Threading.Thread.Sleep(1000))
            {
                p = Process.Start(new ProcessStartInfo("python3",
                    "stubs/webservices/webservices.py --port 18477 --key " + Key + " --max-chars 200")
                { WorkingDirectory = dir.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                RecordPid(p);
                if (p.StandardOutput.ReadLine() != null || DateTime.Now > end)
                    break;
                p.WaitForExit();
            }
        }

        public void Dispose()
        {
            if (!p.HasExited)
                p.Kill();
            p.WaitForExit();
        }

        // .ci/run ends the stand-in of a test host that crashed by this id (and no other run's stand-in)
        internal static void RecordPid(Process p) =>
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "webservices.pid"), p.Id.ToString());
    }

    // Auto translation (Telvinia.AutoTranslation) through each service's translater against the stand-in; the jobs of the main form's
    // windows on the tests' one UI thread (MainWindows.Run), as every form of this class.
    public class AutoTranslationTests : IClassFixture<WebServicesStandIn>
    {
        private static CulPair Pair(string src, string tgt) => new CulPair(CulFac.FromIETF(src), CulFac.FromIETF(tgt));

        [Fact]
        public void DeepLTranslatesWithMaskedText()
        {
            var at = new AutoTranslationImp(Pair("en-GB", "de-DE"));
            at.tg.init(WebServicesStandIn.Key, WebServicesStandIn.Key);
            at.TranslationService = TranslationServices.DeepL;
            Assert.Equal("Hallo & \"welt\"", at.Translate("Hello & \"world\""));
        }

        // an answer holding DeepL's message instead of translations is no translation
        [Fact]
        public void DeepLMessageIsNoTranslation() =>
            Assert.Null(new DeepLTranslater(WebServicesStandIn.Key).parseJSON("{\"message\": \"Quota exceeded\"}"));

        [Fact]
        public void GoogleTranslates()
        {
            var g = new GoogleTranslater(WebServicesStandIn.Key);
            g.DoWork(new TrnReqRemote("Open <valve> & pump", Pair("en-US", "de-DE")));
            Assert.Equal("Offen <ventil> & pumpe", g.Query.Result.translatedText);
        }

        [Fact]
        public void GoogleSendsTraditionalChineseAsSuch()
        {
            var g = new GoogleTranslater(WebServicesStandIn.Key);
            g.DoWork(new TrnReqRemote("error", Pair("en-GB", "zh-CHT")));
            Assert.Equal("錯誤", g.Query.Result.translatedText);
        }

        [Fact]
        public void MicrosoftTranslatesWithLanguagesFromServer()
        {
            var m = new MicrosoftTranslater();
            m.DoWork(new TrnReqRemote("Closed valve", Pair("en-GB", "fr-FR")));
            Assert.Equal("Fermé vanne", m.Query.Result.translatedText);
        }

        // the language list could not be had (createIETFs answers null): a message, no exception in the worker thread
        private sealed class MicrosoftUnreachable : MicrosoftTranslater
        {
            public override System.Collections.Generic.List<string> createIETFs() => null;
        }

        [Fact]
        public void MicrosoftWithoutLanguageListGivesItsMessage()
        {
            var m = new MicrosoftUnreachable();
            m.DoWork(new TrnReqRemote("Closed valve", Pair("en-GB", "fr-FR")));
            Assert.Equal(TranlateResultEnum.__cultureUnavailable__, m.Query.Result.Code);
            var tr = new TrnReqRemote("Closed valve", Pair("en-GB", "fr-FR"));
            m.DoWork2(tr);
            Assert.Equal(TranlateResultEnum.__langListMissing__, tr.Result.Code);
        }

        // the result code of each error; its text (ErrorTxt) depends on the UI texts loaded in the process and is
        // not checked here
        [Theory]
        [InlineData(TranslationServices.DeepL, "wrong-key", 10, TranlateResultEnum.__APIkeyinvalid__)]
        [InlineData(TranslationServices.Google, "wrong-key", 10, TranlateResultEnum.__APIkeyinvalid__)]
        [InlineData(TranslationServices.Google, "", 10, TranlateResultEnum.__NoAPIkey__)]
        [InlineData(TranslationServices.DeepL, WebServicesStandIn.Key, 300, TranlateResultEnum.__Toolarge__)]
        public void ErrorsGiveTheirResult(TranslationServices service, string key, int length, TranlateResultEnum code)
        {
            var tg = new TranslaterGroup();
            tg.init(key, key);
            var tr = new TrnReqRemote(("pump " + new string('x', length)).Substring(0, length), Pair("en-GB", "de-DE"));
            tg.trs[service].DoWork(tr);
            Assert.Equal(code, tg.trs[service].Query.Result.Code);
        }

        private static string[] targets(MainWindows mw) =>
            Enumerable.Range(0, mw.Grid.RowCount).Select(i => mw.Grid["txt|en-US", i].FormattedValue.ToString()).ToArray();

        // the dialog of a bulk operation, OK
        private static void ok<T>() where T : Form => MainWindows.OnDialog<T>(f => UiAnswers.Press(MainWindows.Ctl<Control>(f, "btnOK")));

        [Fact]
        public void WindowSuggestsForTheCurrentRowAndADoubleClickTakesOne() => MainWindows.Run(mw =>
        {
            mw.Options(f => MainWindows.Ctl<TextBox>(f, "txtDeeplAPIkey").Text = MainWindows.Ctl<TextBox>(f, "txtGoogleAPIkey").Text = WebServicesStandIn.Key);
            mw.Open("Pumpe offen;", "Ventil;");
            var at = mw.Add(new WindowAutoTranslationContext(mw.S), DockState.DockBottom);
            mw.Notify(WindowInfo.DataContentsChanged);
            mw.Notify(WindowInfo.WindowActivated, mw.Trn);
            mw.Grid.CurrentCell = mw.Grid["txt|en-US", 1];
            DataGridView dgv = at.Controls.OfType<DataGridView>().Single();
            MainWindows.Pump(() => dgv.RowCount == 3 && dgv[4, 2].Value as string != "");
            Assert.Equal(new[] { "Valve", "Valve", "Valve" }, Enumerable.Range(0, 3).Select(i => dgv[4, i].Value));

            dgv.CurrentCell = dgv[4, 0];
            Cursor.Position = dgv.PointToScreen(dgv.GetCellDisplayRectangle(4, 0, false).Location + new System.Drawing.Size(5, 5));
            typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dgv, new object[] { EventArgs.Empty });
            mw.Grid.EndEdit();
            Assert.Equal(new[] { "", "Valve" }, targets(mw));
        });

        [Fact]
        public void EditMenuTranslatesTheRowsAndStopsWithTheServicesMessage() => MainWindows.Run(mw =>
        {
            mw.Options(f => MainWindows.Ctl<TextBox>(f, "txtDeeplAPIkey").Text = WebServicesStandIn.Key);
            mw.Open("Pumpe offen;", "Klappe;Shutter", "Motor;");
            ok<frmAutoTranslate>();
            mw.Click("mnuEditTextAutoTranslate");
            Assert.Equal(new[] { "Pump open", "Shutter", "Motor" }, targets(mw));
            Assert.Empty(mw.Msgs);

            mw.Options(f => MainWindows.Ctl<TextBox>(f, "txtDeeplAPIkey").Text = "wrong-key");
            MainWindows.OnDialog<frmAutoTranslate>(f =>
            {
                MainWindows.Ctl<ucCheckInput>(f, "ckReplace").Checked = true;
                UiAnswers.Press(MainWindows.Ctl<Control>(f, "btnOK"));
            });
            mw.Click("mnuEditTextAutoTranslate");
            Assert.Equal(new[] { "error.GenericError WindowAutoTranslationContext.InvalidAPIkey" }, mw.Msgs);
        });

        [Fact]
        public void EditMenuDummyTranslatesTheRows() => MainWindows.Run(mw =>
        {
            mw.Open("Pumpe offen;", "Ventil;");
            ok<frmDummyTranslate>();
            mw.Click("mnuEditTextDummyTranslate");
            Assert.Empty(mw.Msgs);
            Assert.DoesNotContain("", targets(mw));
        });
    }
}
