using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.UIForms.TE;
using Xunit;

namespace TelviniaTE.Tests
{
    // The user's side of the jobs that ask: the message boxes (ExTEMessageBoxIF.ActiveUIFB) answer Answer_ and keep the
    // text keys they were given; the program's modal dialogs are answered in turn while they show, as a user would
    // fill and close them (file dialogs get a file name typed in). Run runs the job on the tests' one UI thread, named
    // as Program.Main names the main thread, with the WinForms context that brings the workers' ends back to it.
    internal sealed class UiAnswers : TEMessageBoxIF
    {
        public abstract class Answer { public abstract bool Take(Form f); }

        private sealed class FormAnswer<T> : Answer where T : Form
        {
            private readonly Action<T> act;
            public FormAnswer(Action<T> act) { this.act = act; }
            public override bool Take(Form f) { if (!(f is T t)) return false; act(t); return true; }
        }

        // Mono's file dialog: its form holds the dialog as "owner"; the name goes into the file name box, then Open/Save
        private sealed class FileAnswer : Answer
        {
            private static readonly BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
            private readonly string fn;
            private readonly List<string> filters;
            public FileAnswer(string fn, List<string> filters) { this.fn = fn; this.filters = filters; }
            public override bool Take(Form f)
            {
                if (!(f.GetType().GetField("owner", priv)?.GetValue(f) is FileDialog fd)) return false;
                filters.Add(fd.Filter);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", priv).GetValue(fd)).Text = fn;
                ((Button)typeof(FileDialog).GetField("openSaveButton", priv).GetValue(fd)).PerformClick();
                return true;
            }
        }

        private readonly Queue<Answer> answers = new Queue<Answer>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Ids = new List<string>();
        /// <summary>the filters of the file dialogs answered</summary>
        public readonly List<string> Filters = new List<string>();
        /// <summary>the values the infos shown were given</summary>
        public readonly List<object[]> InfoArgs = new List<object[]>();
        public DiaRes Answer_ = DiaRes.Yes;

        public UiAnswers()
        {
            if (LanguageTexts.DefaultTexts == null)
                LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationEditor.xml"));
        }

        public UiAnswers Form<T>(Action<T> act) where T : Form { answers.Enqueue(new FormAnswer<T>(act)); return this; }
        public UiAnswers File(string fn) { answers.Enqueue(new FileAnswer(fn, Filters)); return this; }

        public static void Type(Control f, string name, string txt) => f.Controls.Find(name, true)[0].Text = txt;
        public static void Ok(Form f) => ((Button)f.AcceptButton).PerformClick();

        /// <summary>a click on a control (also one the licence keeps hidden: its handler runs as the click's would)</summary>
        public static void Press(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>the menu item of a window's menu, clicked (PerformClick runs its handler)</summary>
        public static void Click(Window w, string name) =>
            w.GetMenu().Values.SelectMany(p => p).Select(p => p.menuitem).OfType<ToolStripMenuItem>()
                .Select(p => p.Name == name ? p : p.DropDownItems.Find(name, true).FirstOrDefault()).First(p => p != null).PerformClick();

        // Mono's WinForms runs modal loops on one thread only: every test that shows a dialog runs on this one
        private static readonly BlockingCollection<Action> jobs = new BlockingCollection<Action>();
        private static readonly Lazy<Thread> main = new Lazy<Thread>(() =>
        {
            var t = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var job in jobs.GetConsumingEnumerable())
                    job();
            }) { Name = "TEMain", IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            return t;
        });

        /// <summary>runs a job on the UI thread of the tests and waits for it</summary>
        public static void OnMainThread(Action a)
        {
            _ = main.Value;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                jobs.Add(() => { try { a(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
                if (!done.Wait(TimeSpan.FromMinutes(2)))
                    throw new TimeoutException("the UI job did not end");
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>runs the job as the main thread would, answering what it asks; every answer must have been taken</summary>
        public void Run(Action job)
        {
            OnMainThread(() =>
            {
                // a dialog nobody answers is closed after a while (and noted), so that a failing job ends
                var shown = new Dictionary<Form, DateTime>();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (o, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(p => p.Visible && !seen.Contains(p)).ToList())
                        if (answers.Count > 0 && answers.Peek().Take(f)) { seen.Add(f); answers.Dequeue(); }
                        else if (!shown.ContainsKey(f)) shown[f] = DateTime.Now;
                        else if (f.Modal && DateTime.Now - shown[f] > TimeSpan.FromSeconds(30)) { seen.Add(f); Ids.Add("unanswered " + f.GetType().Name); f.Close(); }
                };
                var old = ExTEMessageBoxIF.ActiveUIFB;
                ExTEMessageBoxIF.ActiveUIFB = this;
                timer.Start();
                try { job(); }
                finally { timer.Dispose(); ExTEMessageBoxIF.ActiveUIFB = old; }
            });
            Assert.Empty(answers);
        }

        public void Invoke(Action a) => a();
        public void Invoke(Action a, object o) => a();
        public string Version => "";
        public object Main => null;
        public void ShowError(string id, params object[] p) => Ids.Add(id + string.Concat(p.Select(x => " " + x)));
        public void ShowInfoW(object win, string id, params object[] p) => Ids.Add(id);
        public void ShowInfo(string id, params object[] p) { Ids.Add(id); InfoArgs.Add(p); }
        public void ShowWarning(string id, params object[] p) => Ids.Add(id);
        public bool ShowYesNo(string hd, string id, params object[] p) { Ids.Add(id); return Answer_ == DiaRes.Yes; }
        public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) => ShowYesNo(hd, id, p);
        public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) { Ids.Add(id); return Answer_; }
        public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) => ShowYesNoCancel(hd, id, p);
        public void ShowStacktrace(Exception x) => Ids.Add(x.Message);
    }
}
