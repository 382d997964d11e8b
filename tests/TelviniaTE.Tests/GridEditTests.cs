using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Xunit;

namespace TelviniaTE.Tests
{
    // Editing jobs of the translation grid (026 WindowTranslation) as frmMain joins them: bulk operations of the menus
    // on the selected rows, edit states and flags, the clipboard over several cells, the expanded editor. The main
    // window as Program.Main makes it, a WinCC 7 text library opened as File › Open opens it, the message boxes
    // recorded; all on the tests' one UI thread (UiAnswers.Run).
    [Collection("LicData")]
    public class GridEditTests
    {
        private sealed class Main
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
            public int Tgt => ((DataGridViewColumn)typeof(WindowTranslation).GetField("colTgt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Trn)).Index;
        }

        // the main window (run in UiAnswers.Run) with settings in a folder of its own, the data source opened by open
        private static void withMain(string dir, Action<Main> open, Action<Main> job, UiAnswers ui = null)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            ui = ui ?? new UiAnswers();
            ui.Run(() =>
            {
                LanguageTexts.DONTFETCHTEXTS = true;
                LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationEditor.xml"));
                LicData.I.clrData();
                var m = new Main { Frm = Program.CreateMainForm(), Msgs = ui };
                try
                {
                    frmSplash.CloseForm();
                    ExTEMessageBoxIF.ActiveUIFB = ui;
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

        // File › Open of a WinCC 7 text library of the rows given (TextId, German, English)
        private static void withFile(string rows, Action<Main> job, UiAnswers ui = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "te-gridedit-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string fn = Path.Combine(dir, "p_Texts.txt");
            File.WriteAllText(fn, "\uFEFF<TextLibrary>\r\nTextId\tDeutsch\tEnglish\r\n" + rows);
            File.WriteAllText(Path.Combine(dir, "p_Languages.txt"), "\uFEFF<Languages>\r\nLanguage\tLCID\r\nDeutsch\t1031\r\nEnglish\t1033\r\n");
            withMain(dir, m => m.call("OpenFile", fn), job, ui);
        }

        // Database › Open of a translation DB of the rows given (as frmMain.OpenDB opens it)
        private static void withDB(Action<Main> job, params (string, string)[] rows)
        {
            using (var dbs = new PgTestDBs())
            {
                var ps = dbs.NewProject(rows);
                string db = ((DSDBIF)ps.DS).DatabaseName;
                ps.DS.Close();
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "te-gridedit-" + Guid.NewGuid())).FullName;
            }
        }

        private static void pump(Func<bool> until)
        {
            for (int i = 0; i < 200 && !until(); i++) { Application.DoEvents(); Thread.Sleep(25); }
        }

        [Fact]
        public void UpperCasingChangesTheTargetsOfTheShownRows() => withFile("1\tHallo\thello\r\n2\tWelt\tworld\r\n3\tStop\tstop\r\n", m =>
        {
            int tgt = m.Tgt;
            m.Grid.CurrentCell = m.Grid[tgt, 0];
            var item = m.Item("mnuFormatTextUpperCasing");
            Assert.True(item.Enabled);
            item.PerformClick();
            Assert.Equal(new object[] { "HELLO", "WORLD", "STOP" }, m.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[tgt].Value));
            Assert.Equal(new[] { "info.AskFormatAll" }, m.Msgs.Ids); // answered Yes
        });

        private static bool key(Main m, Keys k) => (bool)typeof(WindowTranslation).GetMethod("HandleKeyCmdPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m.Trn, new object[] { k });

        // a click on the edit state cell of a DB's row opens the edit states' context menu; the flag keys toggle flags
        [Fact]
        public void EditStateFromTheContextMenuAndFlagsFromTheKeys() => withDB(m =>
        {
            Cul en = m.Session.DS.EffTgtCul;
            int es = m.Grid.Columns[en.getColNameES()].Index, fl = m.Grid.Columns[en.getColNameFlags()].Index;
            m.Grid.CurrentCell = m.Grid[es, 0];
            typeof(WindowTranslation).GetMethod("HandleGridTranslationsCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m.Trn, new object[] { m.Grid, new DataGridViewCellEventArgs(es, 0) });
            var cm = (ContextMenuStrip)typeof(WindowTranslation).GetField("mnuContextEditState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Trn);
            Assert.True(cm.Visible);
            cm.Items[nameof(EditState.Translated)].PerformClick();
            cm.Close();
            m.Grid.CurrentCell = m.Grid[fl, 0];
            Assert.True(key(m, Keys.D3));
            m.Grid.CurrentCell = m.Grid[es, 1];
            var db = new PostgreSQLDataSource(null, m.Session.TEMaster, ((DSDBIF)m.Session.DS).DatabaseName); // as stored
            db.Open(false, PrgSinkDummy.I);
            DataRow row = db.GetTranslations(PrgSinkDummy.I).Rows[0];
            Assert.Equal((EditState.Translated, 8L), (row.getEditState(en), row.getFlags(en)));
            db.Close();
            Assert.Empty(m.Msgs.Ids);
        }, ("Hallo", "Hello"), ("Welt", "World"));

        private static void click(Main m, string item) { Assert.True(m.Item(item).Enabled, item + " is off"); m.Item(item).PerformClick(); }

        // Edit › Copy of two target cells gives their texts as CSV (ExDataObject); Cut takes one cell's text, Paste puts it in another
        [Fact]
        public void CopyOfSeveralCellsCutAndPaste() => withFile("1\tHallo\thello\r\n2\tWelt\tworld, wide\r\n3\tStop\tstop\r\n", m =>
        {
            int tgt = m.Tgt;
            m.Grid.Focus();
            m.Grid.CurrentCell = m.Grid[tgt, 0];
            m.Grid[tgt, 1].Selected = true;
            click(m, "mnuEditCopy");
            IDataObject copied = Clipboard.GetDataObject();
            Assert.Equal("hello\r\n\"world, wide\"", copied.GetData(DataFormats.CommaSeparatedValue));
            Assert.StartsWith(@"{\rtf", (string)copied.GetData(DataFormats.Rtf));
            m.Grid.CurrentCell = m.Grid[tgt, 2];
            click(m, "mnuEditCut");
            m.Grid.CurrentCell = m.Grid[tgt, 0];
            click(m, "mnuEditPaste");
            m.Grid.CurrentCell = m.Grid[tgt, 1];
            Assert.Equal(new object[] { "stop", "world, wide", "" }, m.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[tgt].Value));
            Assert.Equal(new object[] { "stop", "world, wide", "" }, m.Session.DS.Tbl.Rows.Cast<DataRow>().Select(r => r[tgt]));
            Assert.Empty(m.Msgs.Ids);
        });

        // View › Expanded cell shows the current row in the editor above the grid; text typed there goes into the row's
        // target when the editor moves to another row
        [Fact]
        public void ExpandedEditorEditsTheCurrentRowsTarget() => withFile("1\tHallo\thello\r\n2\tWelt\tworld\r\n", m =>
        {
            var exp = (WindowExpanded)m.field("wndExp");
            if (!exp.IsHidden)
                click(m, "mnuViewExpandCell"); // the default layout shows it: off, then on again
            click(m, "mnuViewExpandCell");
            Assert.False(exp.IsHidden);
            int tgt = m.Tgt;
            m.Grid.CurrentCell = m.Grid[tgt, 1];
            TETextBox tb = Assert.IsType<ExpandedCell>(exp.Controls.OfType<ExpandControl>().Single()).TETBTgt;
            Assert.Equal("world", tb.GetData());
            tb.Focus();
            tb.CaretPosition = DocPosFac.Create(0, 5);
            foreach (char c in " wide")
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb.TextArea, new object[] { new KeyPressEventArgs(c) });
            // Ctrl+PageUp, the editor's key for the previous record, takes the text into the row
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb.TextArea, new object[] { new KeyEventArgs(Keys.Control | Keys.PageUp) });
            Assert.Equal(0, m.Grid.CurrentCell.RowIndex);
            pump(() => m.Session.DS.Tbl.Rows[1][tgt] as string == "world wide" && tb.GetData() == "hello");
            Assert.Equal("hello", tb.GetData());
            Assert.Equal("world wide", m.Grid[tgt, 1].Value);
            Assert.Equal("world wide", m.Session.DS.Tbl.Rows[1][tgt]);
            Assert.Empty(m.Msgs.Ids);
        });
    }
}
