/*
 * Drives the TE dialogs, a search list and the progress workers from code, then checks what they
 * hand back. Seven tests run inside UiAnswers.OnMainThread. The progress and search list tests run
 * inside UiAnswers.Run, which also answers message boxes. The hidden worker test starts a thread
 * of its own. xUnit makes a new instance for each test, so every test gets a fresh settings folder
 * from the constructor. Results are gathered through callbacks into lists and compared once the
 * form is disposed. Fake<T> supplies interface objects whose getters read from a dictionary, and
 * exAllControls reaches nested controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.Components.Search;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using Xunit;

namespace TelviniaTE.Tests
{
    // The dialogs of Telvinia.UIForms.TE (search, options, properties, term filter) and the progress dialog of Telvinia.UIForms.
    // All on the tests' UI thread: a form made on another thread keeps Mono's WinForms from starting the progress dialogs' jobs.
    public class UIFormsTETests
    {
        /// <summary>
        /// Built once and shared by all tests, as source, target and column cultures.
        /// </summary>
        static readonly Cul De = CulFac.FromIETF("de-DE"), En = CulFac.FromIETF("en-US"), Fr = CulFac.FromIETF("fr-FR");

        public UIFormsTETests()
        {
            string dir = Path.Combine(Path.GetTempPath(), "te-settings-" + Guid.NewGuid());
            // Set before any dialog reads settings, so whatever the dialogs load or save lands
            // under the new temporary directory.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir); // Mono's ApplicationData
            // The vendor and product folders under it are made up front, so that path already
            // exists when settings are read or written.
            Directory.CreateDirectory(Path.Combine(dir, "TELVINIA global GmbH", "TELVINIA Translation Editor 5"));
        }

        /// <summary>An interface whose properties answer from a dictionary (default values for the rest).</summary>
        class Fake<T> : RealProxy
        {
            /// <summary>
            /// Keyed by property name without the "get_" prefix, e.g. "EffSrcCul".
            /// </summary>
            readonly Dictionary<string, object> vals;
            Fake(Dictionary<string, object> vals) : base(typeof(T)) { this.vals = vals; }
            /// <summary>
            /// Every call made on the returned proxy goes to Invoke below.
            /// </summary>
            public static T Of(Dictionary<string, object> vals) => (T)new Fake<T>(vals).GetTransparentProxy();
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var rt = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // Strips "get_" and looks the name up. A found value is returned as it is. A
                // missing value-type result becomes its default (0, false, a zero enum). A missing
                // reference-type result, or a void call, stays null.
                if (!vals.TryGetValue(call.MethodName.Replace("get_", ""), out var r) && rt.IsValueType && rt != typeof(void))
                    r = Activator.CreateInstance(rt);
                // Returns r with no out arguments, for the caller's own call.
                return new ReturnMessage(r, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The "id" column sits between the two text columns. Choosing the last column entry
        /// therefore yields 0 and 2, not 0, 1 and 2.
        /// </summary>
        [Fact]
        public void SearchDialogHandsOnActionTextEngineAndColumns() => UiAnswers.OnMainThread(() =>
        {
            var grid = new DataGridView();
            grid.Columns.Add("txt|de-DE", "de");
            grid.Columns.Add("id", "id");
            grid.Columns.Add("txt|en-US", "en");
            var got = new List<SearchEventArgs>();
            // Every event the dialog raises, whether find or close, is collected in order.
            using (var f = new frmSearch((o, a) => got.Add(a), new TEMessageBoxWF(() => null)))
            {
                f.Grid = grid;
                f.Show();
                // Picks the find panel: the ucReplace in Search mode, found anywhere in the form's
                // control tree.
                var find = f.exAllControls().OfType<ucReplace>().First(p => p.Modus == ModusSearch.Search);
                find.SearchType = SearchTypEnum.Regex;
                find.BrabevioFind.Text = "a+";
                // First find, with the column choice as the dialog sets it on showing, which gives
                // column 0 only.
                find.BtnFnd.PerformClick();
                find.BrabevioColumns.SelectedIndex = find.BrabevioColumns.Items.Count - 1; // "Alle"
                find.SearchType = SearchTypEnum.Plain;
                find.BtnFnd.PerformClick();
                find.BtnClose.PerformClick();
                f.Grid = null;
            }
            // Three events in this order. The regex search comes first, then the plain search over
            // all text columns, then the close.
            Assert.Equal("Find Find Close", string.Join(" ", got.Select(p => p.Action)));
            Assert.Equal("a+", got[0].SearchText);
            Assert.Equal(new[] { 0 }, got[0].ColIndices);
            Assert.IsType<SearchEngineRegex>(got[0].Engine);
            Assert.Equal(new[] { 0, 2 }, got[1].ColIndices);
            Assert.IsType<SearchEnginePlain>(got[1].Engine);
        });

        // a column whose header begins with "All" is searched alone, not taken for the Alle entry
        [Fact]
        public void SearchInAColumnHeadedAllSearchesThatColumnOnly() => UiAnswers.OnMainThread(() =>
        {
            var grid = new DataGridView();
            grid.Columns.Add("txt|de-DE", "Allemand");
            grid.Columns.Add("txt|en-US", "Anglais");
            var got = new List<SearchEventArgs>();
            using (var f = new frmSearch((o, a) => got.Add(a), new TEMessageBoxWF(() => null)))
            {
                f.Grid = grid;
                f.Show();
                var find = f.exAllControls().OfType<ucReplace>().First(p => p.Modus == ModusSearch.Search);
                find.BrabevioFind.Text = "a";
                // Index 0 is the "Allemand" column itself, not an all-columns entry.
                find.BrabevioColumns.SelectedIndex = 0;
                find.BtnFnd.PerformClick();
                f.Grid = null;
            }
            Assert.Equal(new[] { 0 }, got.Single().ColIndices);
        });

        /// <summary>
        /// Settings go in through one session and come out into an empty TEUserSettings through
        /// another. The dialog is the only path between them.
        /// </summary>
        [Fact]
        public void OptionsDialogWritesBackWhatItRead() => UiAnswers.OnMainThread(() =>
        {
            var us = new TEUserSettings("Te")
            {
                UILanguage = new System.Globalization.CultureInfo("de-DE"),
                RowHeightLines = 3,
                BackupFilesFormat = BackupFileFormat.CsvBak,
                GoogleAPIkey = "g-key",
                AutoRevision = "2",
                AutoCompletionEnabled = "True",
                EditDynFilter = true,
                ThreadChunkCount = 1500,
                Servers = new Dictionary<string, string> { { "localhost:5432", "TEMaster" } },
            };
            var back = new TEUserSettings("TeExt");
            using (var f = new frmOptions(new[] { En, De }, true, new Session(us)))
            {
                f.ToSession(new Session(back));
                Assert.Equal("TEMaster", f.Servers["localhost:5432"]);
            }
            // The value set as EditDynFilter is expected back in AddAutoFilterBase. All eight
            // values are compared in one tuple, so a failure shows them all.
            Assert.Equal(("de-DE", 3, BackupFileFormat.CsvBak, "g-key", "2", "True", true, 1500),
                (back.UILanguage.Name, back.RowHeightLines, back.BackupFilesFormat, back.GoogleAPIkey, back.AutoRevision,
                 back.AutoCompletionEnabled, back.AddAutoFilterBase, back.ThreadChunkCount));
        });

        // a settings file without a term match option: the options dialog still opens
        [Fact]
        public void OptionsDialogOpensWithoutTermMatchOption() => UiAnswers.OnMainThread(() =>
        {
            // The constructor must not throw on the null option, and the dialog keeps no match
            // choice.
            using (var f = new frmOptions(new[] { En, De }, true, new Session(new TEUserSettings("Te") { TermMatchOption = null })))
                Assert.Null(f.matchTermChoice);
        });

        /// <summary>
        /// Save does nothing, so the ini objects stay in memory and nothing is written to disk.
        /// </summary>
        class MemIni : IniObject { public override void Save(bool quoted) { } }

        [Fact]
        public void PropertiesDialogReadsAndWritesTheIni() => UiAnswers.OnMainThread(() =>
        {
            var cc = new CulEntryColl();
            foreach (var c in new[] { De, En, Fr }) cc.AddInternalCulture(c, c.Name);
            cc.SetSrc(De);
            cc.SetTgt(En);
            var ini = new MemIni();
            ini.Display.SINGLEFONT = true;
            ini.Display.HIGHLIGHTMODE = HighlightMode.Absolute;
            // The dialog reads this as 9999 (see the asserts below), so 12000 comes back capped.
            ini.Display.HIGHLIGHTABSOLUTE = 12000;
            ini.Cols.setFONTNAME(En, "Courier New");
            // Answers the four properties the properties dialog reads here. Any other getter
            // returns null or a default.
            var ds = Fake<DSIF>.Of(new Dictionary<string, object> { { "EffSrcCul", De }, { "EffTgtCul", En }, { "CulCol", cc }, { "IniObject", ini } });
            // A dictionary folder under temp that the test never creates.
            var s = new Session(null) { SpellDicManager = new SpellDicManager(Path.Combine(Path.GetTempPath(), "no-dictionaries")) };
            s.Set(ds, null);
            var saved = new MemIni();
            using (var f = new frmProperties(s, true, ini))
            {
                Assert.Equal((true, HighlightMode.Absolute, 9999), (f.SingleFont, f.HighlightMode, f.HighlightAbsolute));
                // Writes into a fresh MemIni, so the asserted values can only come from the
                // dialog.
                f.FrmToIni(saved);
            }
            Assert.Equal((true, HighlightMode.Absolute, 9999), (saved.Display.SINGLEFONT, saved.Display.HIGHLIGHTMODE, saved.Display.HIGHLIGHTABSOLUTE));
            // Source and target are taken from the culture collection's SetSrc and SetTgt.
            Assert.Equal(("de-DE", "en-US"), (saved.Language.getLngSrc(), saved.Language.getLngTgt()));
            // Compared with the name Font resolves "Courier New" to here, since a missing font
            // falls back to another family.
            Assert.Equal(new Font("Courier New", 11).Name, saved.Cols.getFONTNAME(En)); // as installed here
        });

        [Fact]
        public void PropertiesDialogOpensWithoutSession() => UiAnswers.OnMainThread(() =>
        {
            using (var f = new frmProperties())
                Assert.Null(f.PrevTgt);
        });

        [Fact]
        public void TermFilterLetsThroughTypesPartsOfSpeechAndTexts() => UiAnswers.OnMainThread(() =>
        {
            // Only type, text, category and part of speech vary. Every term is in German.
            TrmIF trm(TermType t, string txt, string cat, PartOfSpeech pos) => new Trm(Guid.Empty, Guid.NewGuid(), t, txt, default, null, De, cat, pos, "", 50);
            var motor = trm(TermType.Term, "Motor", "Antrieb", PartOfSpeech.Noun);
            var abb = trm(TermType.Abbreviation, "MOT", "Antrieb", PartOfSpeech.Noun);
            var lauf = trm(TermType.Term, "laufen", "Bewegung", PartOfSpeech.Verb);
            var all = new[] { motor, abb, lauf };
            var uc = new ucTermFilter();
            // A new filter lets every term through.
            Assert.Equal(all, all.Where(uc.filter.TestSrc));

            uc.ShownTypes = TermType.Term;
            Assert.Equal(new[] { motor, lauf }, all.Where(uc.filter.TestSrc));
            uc.ShownTypes = TermType.All;
            uc.ShownPOSs = PartOfSpeech.Verb;
            Assert.Equal(new[] { lauf }, all.Where(uc.filter.TestSrc));
            uc.ShownPOSs = PartOfSpeech.All;
            uc.SearchTxtTrm = "mot";
            // "mot" finds "Motor" and "MOT" when case is ignored.
            Assert.Equal(new[] { motor, abb }, all.Where(uc.filter.TestSrc));
            uc.TxtSns = true;
            // With TxtSns on, neither "Motor" nor "MOT" contains lower-case "mot", so nothing
            // passes.
            Assert.Empty(all.Where(uc.filter.TestSrc));
            uc.SearchTxtTrm = "";
            uc.SearchTxtCat = "bewegung";
            // TxtSns is still on, yet "bewegung" finds category "Bewegung": the category text is
            // compared without regard to case.
            Assert.Equal(new[] { lauf }, all.Where(uc.filter.TestSrc));
        });

        /// <summary>
        /// The success callback receives the job's Result (42). The error callback receives the
        /// thrown exception. The finish callback follows either one.
        /// </summary>
        [Fact]
        public void ProgressDialogRunsTheJobAndReportsHowItEnded() => new UiAnswers().Run(() =>
        {
            var ends = new List<string>();
            var ok = new PGWDialogwKey(new BWEventHandlerDel(wa => { wa.ps.Reset("x", 2); wa.ps.Index = 1; wa.Result = 42; },
                c => ends.Add("suc " + c.Result), c => ends.Add("err"), c => ends.Add("fin")), "progress.Test");
            // The assert reads ends right after, so DoWorkerAndWait returns only once the
            // callbacks have run.
            ok.DoWorkerAndWait(false);
            var bad = new PGWDialogwoKey(new BWEventHandlerDel(wa => throw new InvalidOperationException("no"),
                c => ends.Add("suc"), c => ends.Add("err " + c.Error.Message), c => ends.Add("fin")), "test");
            bad.DoWorkerAndWait();
            // Each job ends with its own outcome followed by "fin", and the first job's entries
            // come first.
            Assert.Equal(new[] { "suc 42", "fin", "err no", "fin" }, ends);
            Assert.Equal((true, false, false), (ok.Success, bad.Success, bad.Cancelled));
        });

        // the hidden worker (a terminology's upgrade, run from a worker thread) reports a failed job too
        [Fact]
        public void HiddenWorkerReportsAFailedJob()
        {
            var ends = new List<string>();
            var fin = new System.Threading.ManualResetEventSlim();
            // A plain thread without a WinForms synchronization context.
            var t = new System.Threading.Thread(() => new PGWHidden(new BWEventHandlerDel(wa => throw new InvalidOperationException("no"),
                c => ends.Add("suc"), c => ends.Add("err " + c.Error.Message), c => { ends.Add("fin"); fin.Set(); })).DoWorkerAndWait(false));
            t.Start();
            t.Join();
            // The finish callback is awaited through the event, with a five-second limit, rather
            // than assumed done by Join.
            Assert.True(fin.Wait(5000));
            Assert.Equal(new[] { "err no", "fin" }, ends);
        }

        // the keys of a search list move its selection; with nothing left after the filter, none goes out of the list
        [Fact]
        public void SearchListKeysOnAnEmptyFilter() => new UiAnswers().Run(() =>
        {
            var uc = new ucListInputSearchString("NONE") { ItemsAll = new List<string> { "Pumpe", "Ventil" } };
            // The text box is a private field declared on the generic base class, so it is read by
            // reflection.
            var tb = (ucTextInput)typeof(ucListInputSearch<string>).GetField("tb", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(uc);
            // Calls the protected OnKeyDown of the inner control, as a real key press would.
            void key(Keys k) => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tb.ValCtl, new object[] { new KeyEventArgs(k) });
            key(Keys.Down);
            // One Down from the start selects the second item.
            Assert.Equal("Ventil", uc.SelectedItem);
            // "zz" matches neither item, so the filtered list is empty.
            tb.Val = "zz";
            key(Keys.Home);
            key(Keys.Down);
            // Home and Down on the empty list leave no item selected instead of moving to an index
            // outside it.
            Assert.Null(uc.SelectedItem);
        });
    }

    static class ExControlTests
    {
        /// <summary>
        /// Depth-first: each child comes before its own descendants, then its next sibling.
        /// </summary>
        public static IEnumerable<Control> exAllControls(this Control c) => c.Controls.Cast<Control>().SelectMany(p => new[] { p }.Concat(p.exAllControls()));
    }
}
