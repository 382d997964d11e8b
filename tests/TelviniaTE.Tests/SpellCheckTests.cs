/*
 * Tests spell checking with the Hunspell dictionaries in /usr/share/hunspell. It first checks
 * SpellCheck on its own: checking, suggestions, and own words saved to and loaded from a file.
 * Then it checks how SpellDicManager builds its dictionary list from a folder and its
 * spellcheck.lst. Last, it drives the main window end to end. In those tests, openChecked sets the
 * dictionary folder, opens the rows and assigns en_US.dic for English in the project properties.
 * marked then reads the words the grid marks for a row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.SpellCheck;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;
using Xunit;

namespace TelviniaTE.Tests
{
    // Spell check (SpellCheck over HunspellWrappers) with Debian's dictionaries (hunspell-en-us, hunspell-de-de),
    // and as the main form runs it: the dictionary folder of Options, the dictionary per language of Project ›
    // Properties, the marks in the translation grid and the editor, its context menu, the own words and the
    // spelling filter.
    public class SpellCheckTests
    {
        /// <summary>
        /// The tests need these dictionary files installed; the trailing slash is there because
        /// file names are appended to it.
        /// </summary>
        private const string Dir = "/usr/share/hunspell/";

        [Fact]
        public void ChecksWordsAndSuggests()
        {
            // The dictionary path comes first, then the affix path; the checker is disposed after
            // use.
            using (var sc = new SpellCheck(Dir + "en_US.dic", Dir + "en_US.aff"))
            {
                Assert.True(sc.Check("translation"));
                Assert.False(sc.Check("translatoin"));
                Assert.Contains("translation", sc.Suggest("translatoin"));
            }
        }

        [Fact]
        public void ChecksAndSuggestsNonAsciiWords()
        {
            using (var sc = new SpellCheck(Dir + "de_DE.dic", Dir + "de_DE.aff"))
            {
                // Only the spelling with ß is accepted, and it is also suggested for the misspelt
                // "Grösenänderung", so non-ASCII letters reach the checker and come back from it.
                Assert.True(sc.Check("Größenänderung"));
                Assert.False(sc.Check("Grössenänderung"));
                Assert.Contains("Größenänderung", sc.Suggest("Grösenänderung"));
            }
        }

        [Fact]
        public void OwnWordsAreAcceptedAndKeptForTheNextSession()
        {
            string file = System.IO.Path.GetTempFileName();
            using (var sc = new SpellCheck(Dir + "en_US.dic", Dir + "en_US.aff"))
            {
                Assert.False(sc.Check("Telvinia"));
                sc.Add("Telvinia");
                Assert.True(sc.Check("Telvinia"));
                // Own words last into the next session only through this file; the second checker
                // accepts the word only after LoadOwn.
                sc.SaveOwn(file);
            }
            using (var sc = new SpellCheck(Dir + "en_US.dic", Dir + "en_US.aff"))
            {
                sc.LoadOwn(file);
                Assert.True(sc.Check("Telvinia"));
            }
        }
            [Fact]
        public void DictionaryFolderListsTheListedAndEveryFoundDictionaryOnce()
        {
            string d = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(d);
            // The files are left empty; only their names take part in the list.
            foreach (string f in new[] { "en_US.dic", "en_US.aff", "Deutsch.dic", "Deutsch.aff" })
                File.WriteAllText(Path.Combine(d, f), "");
            // The line starting with # is a header. Each entry gives a culture, the .dic and .aff
            // names, and German and English display names. The fr-FR entry names a file that is
            // not in the folder and has too few columns.
            File.WriteAllText(Path.Combine(d, "spellcheck.lst"),
                "# short\tdic\taff\tde\ten\nde-DE\tDeutsch.dic\tDeutsch.aff\tDeutsch (Deutschland)\tGerman (Germany)\nfr-FR\tfr.dic\n");
            var m = new SpellDicManager(d);
            // Deutsch.dic appears once, although it is both listed and on disk, and en_US.dic is
            // found without a list entry.
            Assert.Equal(new[] { "", "Deutsch.dic", "en_US.dic" }, m.Dictionaries.Select(p => p.DictName).OrderBy(p => p));
            // The display name is taken from the English column.
            Assert.Equal("German (Germany)", m.FindMatchingDict(CulFac.FromIETF("de-DE")).DisplayName);
            Assert.Equal("en_US.aff", m.FindMatchingDict(CulFac.FromIETF("en-US")).AffixName);
            // No dictionary is matched for fr-FR, since its file is not in the folder.
            Assert.Null(m.FindMatchingDict(CulFac.FromIETF("fr-FR")));
            // A folder that does not exist gives an empty list and no error.
            Assert.Empty(new SpellDicManager(Path.Combine(d, "none")).Dictionaries);
        }

        // a list that names one dictionary file twice (as the program starts with the folder of the options)
        [Fact]
        public void DictionaryListNamingAFileTwiceStillLoads()
        {
            string d = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(d);
            File.WriteAllText(Path.Combine(d, "spellcheck.lst"),
                "de-DE\tDeutsch.dic\tDeutsch.aff\tDeutsch\tGerman\nde-AT\tDeutsch.dic\tDeutsch.aff\tDeutsch (AT)\tGerman (AT)\n");
            // The duplicate file name does not stop loading, and de-DE still resolves to
            // Deutsch.dic.
            Assert.Equal("Deutsch.dic", new SpellDicManager(d).FindMatchingDict(CulFac.FromIETF("de-DE")).DictName);
        }

        // Tools > Options of the main window (Program.CreateMainForm): the dictionary folder entered there checks the open
        // file at once with the dictionary its project names (as File > Properties assigns it)
        [Fact]
        public void DictionaryFolderSetInOptionsChecksTheOpenFileAtOnce()
        {
            // The target "Pump opne" holds the one misspelt English word; "Valve" is spelt
            // correctly.
            string fn = GridMain.TextLibrary("1\tPumpe offen\tPump opne\r\n2\tVentil\tValve\r\n");
            var ui = new UiAnswers().Form<frmOptions>(f => { UiAnswers.Type(f, "txtDictionaryPath", Dir); UiAnswers.Ok(f); });
            GridMain.Run(Path.GetDirectoryName(fn), m =>
            {
                m.call("OpenFile", fn);
                // Assigns en_US.dic to the effective target culture in the project's settings,
                // before the dictionary folder is known.
                m.Session.DS.IniObject.Language.setDICT(m.Session.DS.CulCol.Tgt.Eff, "en_US.dic");
            }, m =>
            {
                var grid = (SpellCheckDataGridView)m.Grid;
                // Without a dictionary folder the grid has no checker.
                Assert.Null(grid.SpellCheck);
                m.Click("mnuToolsOptions");
                // After Options closes, row 0 is marked at once, without reopening the file.
                Assert.Equal(new[] { "opne" }, grid.SpellCheck.GetEntry(0, m.Tgt).SelectMany(l => l).Select(w => w.word));
            }, ui);
        }

        // the misspelt words of a row's target as the grid's cells paint them
        private static IEnumerable<string> marked(MainWindows mw, int row) =>
            mw.Grid.SpellCheck.GetEntry(row, mw.Grid.Columns["txt|en-US"].Index).SelectMany(l => l).Select(w => w.word);

        // Options: the dictionary folder; File › Open; Project › Properties: en_US.dic for English, OK
        private static void openChecked(MainWindows mw, params string[] rows)
        {
            mw.Options(f => MainWindows.Ctl<TextBox>(f, "txtDictionaryPath").Text = Dir);
            mw.Open(rows);
            // Right after opening, the grid cannot check spelling, because no dictionary is
            // assigned to English yet.
            Assert.False(mw.Grid.CanSpellCheck);
            using (var fp = new frmProperties(mw.S, false, mw.S.DS.IniObject))
            {
                DGVSimpleSpellCheck dgv = MainWindows.Ctl<DGVSimpleSpellCheck>(fp, "dgvSpellCheck");
                // Picks the dialog row of the en-US culture by its index in the list of all
                // cultures.
                dgv["Dictionary", mw.S.DS.CulCol.getAllCuls().ToList().FindIndex(p => p.Eff.Name == "en-US")].Value = "en_US.dic";
                // The dialog is never shown: its values are written straight into the project
                // settings, and the reload below makes the grid use them.
                fp.FrmToIni(mw.S.DS.IniObject);
            }
            mw.Notify(WindowInfo.EReloadTranslations);
        }

        [Fact]
        public void GridAndCellEditorMarkMisspeltTargetsAndTheFilterKeepsTheirRows() => MainWindows.Run(mw =>
        {
            // Each row is given as source;target, and rows 0 and 2 hold misspelt targets.
            openChecked(mw, "Pumpe offen;Pump opne", "Ventil;Valve", "Motor zu;Motor closd");
            Assert.Equal(new[] { "opne" }, marked(mw, 0));
            Assert.Empty(marked(mw, 1));

            SpellCheckDataGridView grid = mw.Grid;
            grid.CurrentCell = grid["txt|en-US", 2];
            grid.BeginEdit(false);
            // Column 7 lies inside "closd" ("Motor " takes columns 0 to 5), so the editor returns
            // the whole word and its suggestions.
            Assert.Contains("closed", ((TETextBoxEditingControl)grid.EditingControl).TextArea.GetSpellEntriesAt(DocPosFac.Create(0, 7), out string word));
            Assert.Equal("closd", word);
            grid.EndEdit();

            mw.Click("mnuViewFilterSpelling");
            // The spelling filter keeps only rows 0 and 2.
            Assert.Equal(2, grid.RowCount);
        });

        [Fact]
        public void EditorAddsAndIgnoresWordsAndTheAddedAreKnownAtTheNextStart()
        {
            // Kept so the user dictionary file can be read after the window has closed.
            string userDir = null;
            MainWindows.Run(mw =>
            {
                userDir = mw.Dir;
                openChecked(mw, "Pumpe offen;Pump opne", "Motor zu;Motor closd");
                foreach (var (row, item) in new[] { (0, "translationMenu.AddSpellCheckEntry"), (1, "translationMenu.IgnoreSpellCheckEntry") })
                {
                    mw.Grid.CurrentCell = mw.Grid["txt|en-US", row];
                    TETextBox tb = ((ExpandedCell)mw.Trn.GetExpandControl()).TETBTgt;
                    // The selection covers only part of the misspelt word, yet the menu offers a
                    // suggestion for the whole word.
                    tb.Select(DocPosFac.Create(0, 6), DocPosFac.Create(0, 9));
                    tb.ContextMenuStrip.Show(tb, Point.Empty);
                    Assert.Contains(row == 0 ? "open" : "closed", tb.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                    tb.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
                    Assert.Empty(marked(mw, row));
                }
                mw.Notify(WindowInfo.WindowsDestroyContent); // File › Close
            });
            // Only the added word is written to the user dictionary; the ignored one is not.
            Assert.Equal(new[] { "opne" }, File.ReadAllLines(Path.Combine(userDir, "en_US_spellcheck.txt")));
            MainWindows.Run(mw =>
            {
                // The second start uses the first start's folder as the user dictionary path.
                mw.Us.SpellCheckUserDictionaryPath = userDir;
                openChecked(mw, "Pumpe offen;Pump opne", "Motor zu;Motor closd");
                Assert.Empty(marked(mw, 0));
                // The ignored word is marked again, because ignoring lasts only for the session.
                Assert.Equal(new[] { "closd" }, marked(mw, 1));
            });
        }
    }
}
