using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Client;
using Telvinia.TE.LicenseCheck;
using Xunit;
using Xunit.Abstractions;

namespace TelviniaTE.Tests
{
    [Collection("LicData")]
    public class ScratchStart
    {
        readonly ITestOutputHelper o;
        public ScratchStart(ITestOutputHelper o)
        {
            this.o = o;
            string dir = Path.Combine(Path.GetTempPath(), "te-client-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            if (LanguageTexts.DefaultTexts == null)
                LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationEditor.xml"));
        }
        private class Msgs : TEMessageBoxIF
        {
            public readonly List<string> Ids = new List<string>();
            public void Invoke(System.Action a) => a();
            public void Invoke(System.Action a, object o) => a();
            public string Version => "";
            public object Main => null;
            public void ShowError(string textid, params object[] p) => Ids.Add(textid + "(" + string.Join("|", p) + ")" + Environment.StackTrace);
            public void ShowInfoW(object win, string id, params object[] p) => Ids.Add(id);
            public void ShowInfo(string id, params object[] p) => Ids.Add(id);
            public void ShowWarning(string id, params object[] p) => Ids.Add(id);
            public bool ShowYesNo(string hd, string id, params object[] p) => true;
            public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) => default(DiaRes);
            public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) => default(DiaRes);
            public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) => true;
            public void ShowStacktrace(System.Exception x) { }
        }
        static void onMainThread(Action a)
        {
            Exception error = null;
            var t = new Thread(() => { try { a(); } catch (Exception ex) { error = ex; } }) { Name = "TEMain" };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
        static object call(object obj, string name, params object[] args) =>
            obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(obj, args);
        static object field(object obj, string name) =>
            obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

        [Fact]
        public void Scratch() => onMainThread(() =>
        {
            LicData.I.clrData();
            frmMain main = Program.CreateMainForm();
            var msgs = new Msgs();
            ExTEMessageBoxIF.ActiveUIFB = msgs;
            try
            {
                frmSplash.CloseForm();
                main.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, typeof(frmMain).GetMethod("HandlefrmMainShown", BindingFlags.NonPublic | BindingFlags.Instance));
                main.Show();
                Application.DoEvents();
                var s = (SessionIF)field(main, "Session_");
                s.UserSettings.ValidateLanguages = false;
                string d = Path.Combine(Path.GetTempPath(), "te-scratch-" + Guid.NewGuid());
                Directory.CreateDirectory(d);
                foreach (var f in new[] { "wincc7_Texts.csv", "wincc7_Languages.csv" })
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ds", f), Path.Combine(d, f));
                File.WriteAllText(Path.Combine(d, "wincc7_Texts.csv.te3.ini"), "[Languages]\r\nSourceCulture=de-DE\r\nTargetCulture=en-US\r\n");
                try { call(main, "OpenFile", Path.Combine(d, "wincc7_Texts.csv")); } catch (Exception ex) { o.WriteLine("EX " + ex.InnerException); }
                o.WriteLine("DS after: " + s.DS + " wndActive " + field(main, "wndActive") + " trn DS " + ((Telvinia.UIForms.TE.Window)field(main, "wndTrn")).DS_);
                Application.DoEvents();
                try { s.UserSettings.UILanguage = new System.Globalization.CultureInfo("en-US"); } catch (Exception ex) { o.WriteLine("EXL " + ex); }
                o.WriteLine("msgs: " + string.Join(",", msgs.Ids));
                o.WriteLine("DS: " + s.DS);
            }
            finally
            {
                main.Dispose();
            }
        });
    }
}
