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
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.Client;
using Telvinia.TE.Components.Search;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms.TE;
using Xunit;

namespace TelviniaTE.Tests
{
    // Editing in the translation grid (WindowTranslation) as frmMain joins it: the main window as Program.Main
    // makes it, a WinCC 7 text library opened as File › Open opens it (languages taken as found), the message boxes
    // recorded. Runs on a thread named TEMain, like the program's main thread.
    [Collection("LicData")]
    public class GridTests
    {
        // File › Open of a WinCC 7 text library of the rows given (TextId, German, English)
        private static void withFile(string rows, Action<GridMain> job, UiAnswers ui = null)
        {
            string fn = GridMain.TextLibrary(rows);
            GridMain.Run(Path.GetDirectoryName(fn), m =>
            {
                m.Msgs.Ids.Clear(); // Shown opened the test host's first argument as a file
                m.call("OpenFile", fn);
                Application.DoEvents();
                Assert.Equal(new[] { "frmMain.LicNotValid" }, m.Msgs.Ids); // basic style Te: a viewer
            }, job, ui);
        }

        private static object trn(GridMain m, string name) => typeof(WindowTranslation).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Trn);
        private static bool key(GridMain m, Keys k) => (bool)typeof(WindowTranslation).GetMethod("HandleKeyCmdPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m.Trn, new object[] { k });
        private static DataGridViewColumn col(GridMain m, string prefix) => m.Grid.Columns.Cast<DataGridViewColumn>().First(c => c.Name.ToLower().StartsWith(prefix));

        [Fact]
        public void F12CopiesTheSourceToTheTargetAndUndoTakesItBack() => withFile("1\tHallo\t\r\n2\tWelt\tWorld\r\n", m =>
        {
            var tgt = (DataGridViewColumn)trn(m, "colTgt");
            m.Grid.CurrentCell = m.Grid[tgt.Index, 0];
            key(m, Keys.F12);
            Application.DoEvents();
            Assert.Equal("Hallo", m.Grid[tgt.Index, 0].Value);
            m.Grid.CurrentCell = m.Grid[tgt.Index, 1]; // moving on updates the menus
            m.Click("mnuEditUndo");
            Assert.Equal("", m.Grid[tgt.Index, 0].Value ?? "");
            m.Grid.CurrentCell = m.Grid[tgt.Index, 1];
            m.Click("mnuEditRedo");
            Assert.Equal("Hallo", m.Grid[tgt.Index, 0].Value);
        });

        [Fact]
        public void TypingInTheTargetCellWritesTheRowAndUndoTakesItBack() => withFile("1\tHallo\tHello\r\n2\tWelt\tWorld\r\n", m =>
        {
            var tgt = (DataGridViewColumn)trn(m, "colTgt");
            m.Grid.CurrentCell = m.Grid[tgt.Index, 0];
            Assert.True(m.Grid.BeginEdit(true));
            var ec = Assert.IsType<TETextBoxEditingControl>(m.Grid.EditingControl);
            ec.EditingControlFormattedValue = "Hi";
            Assert.True(m.Grid.EndEdit());
            m.Grid.CurrentCell = m.Grid[tgt.Index, 1];
            for (int i = 0; i < 100 && m.Session.DS.Tbl.Rows[0][tgt.Name] as string != "Hi"; i++) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.Equal("Hi", m.Session.DS.Tbl.Rows[0][tgt.Name]);
            Assert.Equal("Hi", m.Grid[tgt.Index, 0].Value);
        });


        private static string[] shownIds(GridMain m) => m.Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].FormattedValue).ToArray();

        [Fact]
        public void EqualTranslationsFilterShowsTheRowsWhoseTargetIsTheSource() => withFile("1\tOK\tOK\r\n2\tWelt\tWorld\r\n3\tStop\tStop\r\n", m =>
        {
            m.Item("mnuViewFilterEqualTranslation").PerformClick();
            Assert.Equal(2, rows(m));
            Assert.Empty(m.Msgs.Ids);
        });

        // the grid's rows once Mono's DataGridView has settled (its RowCount follows the cache a moment later)
        private static int rows(GridMain m)
        {
            int last = -1;
            for (int i = 0, same = 0; i < 200 && same < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
                same = m.Grid.RowCount == last ? same + 1 : 0;
                last = m.Grid.RowCount;
            }
            return last;
        }

        // View › Apply text filter (frmFilter answered with the text offered) keeps the row "World" of three; View › Remove filter
        private static void textFilterKeepsWorldThenRemoveBringsAllBack(GridMain m)
        {
            m.Click("mnuViewApplyTextFilter");
            Assert.Equal(1, rows(m));
            Assert.Equal("World", m.Grid[((DataGridViewColumn)trn(m, "colTgt")).Index, 0].Value);
            m.Click("mnuViewRemoveFilter");
            Assert.Equal(3, rows(m));
            Assert.Empty(m.Msgs.Ids);
        }

        [Fact]
        public void TextFilterHidesTheRowsWithoutTheTextAndRemoveFilterBringsThemBack()
        {
            var ui = new UiAnswers().Form<frmFilter>(UiAnswers.Ok);
            withFile("1\tHallo\tHello\r\n2\tWelt\tWorld\r\n3\tStop\tStop\r\n", m =>
            {
                m.Grid.CurrentCell = m.Grid[((DataGridViewColumn)trn(m, "colTgt")).Index, 1]; // its column and text offered
                textFilterKeepsWorldThenRemoveBringsAllBack(m);
            }, ui);
        }

        // a second text filter whose remove-filter question is answered Cancel: nothing is filtered further
        [Fact]
        public void CancelInTheRemoveFilterQuestionKeepsTheFilterShown()
        {
            var ui = new UiAnswers().Form<frmFilter>(UiAnswers.Ok).Form<frmFilter>(f => { UiAnswers.Type(f, "txtFilter", "Stop"); UiAnswers.Ok(f); });
            withFile("1\tHallo\tHello\r\n2\tWelt\tWorld\r\n3\tStop\tStop\r\n", m =>
            {
                int tgt = ((DataGridViewColumn)trn(m, "colTgt")).Index;
                m.Grid.CurrentCell = m.Grid[tgt, 1];
                m.Click("mnuViewApplyTextFilter");
                Assert.Equal(1, rows(m));
                m.Msgs.Answer_ = DiaRes.Cancel;
                m.Click("mnuViewApplyTextFilter");
                Assert.Equal(new[] { "info.AskRemoveFilter" }, m.Msgs.Ids);
                Assert.Equal(1, rows(m));
                Assert.Equal("World", m.Grid[tgt, 0].Value);
            }, ui);
        }

        [Fact]
        public void ReplaceAllReplacesInEveryRowAndFindNextSelectsTheMatch() => withFile("1\tHallo\tHello World\r\n2\tWelt\tWorld\r\n3\tStop\tStop\r\n", m =>
        {
            var tgt = (DataGridViewColumn)trn(m, "colTgt");
            m.Grid.CurrentCell = m.Grid[tgt.Index, 0];
            m.Click("mnuEditSearchReplace"); // Edit › Search/Replace, then the replace tab (Edit › Replace is hidden in every style)
            var dlg = (frmSearch)typeof(frmMain).GetProperty("dlgSearch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Frm);
            ((TabControl)dlg.Controls.Find("tbCContent", true)[0]).SelectedIndex = 1;
            var rep = dlg.Controls.Find("ucReplace", true).OfType<ucReplace>().First(u => u.Modus == ModusSearch.Replace);
            rep.BrabevioFind.Text = "World";
            rep.BrabevioReplace.Text = "Earth";
            UiAnswers.Press(rep.BtnRepAll);
            Assert.Equal(new[] { "Hello Earth", "Earth", "Stop" }, m.Session.DS.Tbl.Rows.Cast<DataRow>().Select(r => r[tgt.Name]));
            Assert.Equal("Earth", m.Grid[tgt.Index, 1].Value);
            m.Grid.CurrentCell = m.Grid[tgt.Index, 0];
            rep.BrabevioFind.Text = "Stop";
            UiAnswers.Press(rep.BtnFnd);
            Assert.Equal(2, m.Grid.CurrentCell.RowIndex);
            Assert.Empty(m.Msgs.Ids);
        });

        // Edit › Search in the TM grid: the TM window shown in the translation window's pane (as the suite styles lay it
        // out; hidden in style Te) with a PostgreSQL TM, its tab brought to front, then the translation window's and back
        // (under Mono the tab in front is what makes a document window the active one); Find next selects the TM's match
        [Fact]
        public void SearchFindsInTheTMGridWhoseTabIsInFront()
        {
            using (var pg = new PgTestDBs())
                withFile("1\tMotor\tmotor\r\n", m =>
                {
                    m.Session.TEMaster = pg.TEM;
                    using (var tm = (PostgresDBTranslationMemory)ActionsTM.CreatePrepSafe(m.Session, pg.NewName("tm"), m.Session.DS.EffSrcCul))
                    {
                        tm.Open2(PrgSinkDummy.I, m.Session.DS.EffCuls);
                        tm.CreateEntries(PrgSinkDummy.I, "other", m.Session.DS.EffCuls, new[] { ("Pumpe", "pump"), ("Ventil", "valve") }
                            .Select(p => new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair(p.Item1, p.Item2))).ToList());
                        tm.Reload(PrgSinkDummy.I, false);
                        m.Session.TM = tm;
                        var w = (WindowTranslationMemory)m.field("wndTM");
                        m.Frm.Notify(WindowInfo.OnEndOpeningDataSource);
                        w.Show(m.Trn.Pane, null);
                        m.Trn.Pane.ActiveContent = m.Trn;
                        m.Trn.Pane.ActiveContent = w;
                        var tmGrid = w.Controls.OfType<DataGridView>().Single();
                        tmGrid.CurrentCell = tmGrid[tmGrid.Columns.Cast<DataGridViewColumn>().First(c => c.Name.EndsWith("en-US")).Index, 0];
                        m.Click("mnuEditSearchReplace");
                        var dlg = (frmSearch)typeof(frmMain).GetProperty("dlgSearch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Frm);
                        var fnd = all(dlg).OfType<ucReplace>().First(u => u.Modus == ModusSearch.Search);
                        fnd.BrabevioFind.Text = "valve";
                        UiAnswers.Press(fnd.BtnFnd);
                        Assert.Equal("valve", tmGrid.CurrentCell.Value);
                    }
                });
        }

        [Fact]
        public void UppercaseFilterShowsTheRowsWrittenInCapitals()
        {
            var ui = new UiAnswers().Form<frmFilterUppercase>(f => UiAnswers.Press(f.Controls.Find("btnOK", true)[0]));
            withFile("1\tHallo\tHELLO\r\n2\tWelt\tWorld\r\n3\tStop\tSTOP\r\n", m =>
            {
                m.Grid.CurrentCell = m.Grid[((DataGridViewColumn)trn(m, "colTgt")).Index, 0]; // the target column offered first
                m.Item("mnuViewFilterUppercase").PerformClick();
                Assert.Equal(2, rows(m));
                Assert.Empty(m.Msgs.Ids);
            }, ui);
        }

        [Fact]
        public void DigitsFilterShowsTheRowsWhoseNumbersDiffer() => withFile("1\tSeite 1\tPage 1\r\n2\tSeite 2\tPage 3\r\n3\tStop\tStop\r\n", m =>
        {
            m.Item("mnuViewFilterDigits").PerformClick();
            Assert.Equal(1, rows(m));
            Assert.Equal("Page 3", m.Grid[((DataGridViewColumn)trn(m, "colTgt")).Index, 0].Value);
            Assert.Empty(m.Msgs.Ids);
        });
        // View › Apply text filter on the edit state column (its states ticked in frmFilter) keeps the rows in those states
        [Fact]
        public void FilterByEditStateKeepsTheRowsInThatStateAndRemoveFilterBringsTheRest()
        {
            var ui = new UiAnswers().Form<frmFilter>(f =>
            {
                var clb = (CheckedListBox)f.Controls.Find("clbEditStates", true)[0];
                Assert.True(clb.Visible); // the current cell's column (edit state) offered
                clb.SetItemChecked(clb.Items.IndexOf(EditState.Translated), true);
                UiAnswers.Ok(f);
            });
            GridMain.WithDB(m =>
            {
                Cul en = m.Session.DS.EffTgtCul;
                int es = m.Grid.Columns[en.getColNameES()].Index;
                m.Grid.CurrentCell = m.Grid[es, 1];
                typeof(WindowTranslation).GetMethod("HandleGridTranslationsCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(m.Trn, new object[] { m.Grid, new DataGridViewCellEventArgs(es, 1) });
                var cm = (ContextMenuStrip)trn(m, "mnuContextEditState");
                cm.Items[nameof(EditState.Translated)].PerformClick();
                cm.Close();
                textFilterKeepsWorldThenRemoveBringsAllBack(m);
            }, ui, ("Hallo", "Hello"), ("Welt", "World"), ("Stop", "Stop"));
        }

        // the same on the flags column: the flag set with key 3 ticked in frmFilter's flag tiles
        [Fact]
        public void FilterByFlagKeepsTheFlaggedRow()
        {
            var ui = new UiAnswers().Form<frmFilter>(f =>
            {
                var flags = all(f).OfType<ucFilterFlagsGrp>().Single();
                Assert.True(flags.Visible);
                flags.ToggleFlagDataIndex(3);
                Assert.Equal(8L, f.ActiveMask);
                UiAnswers.Ok(f);
            });
            GridMain.WithDB(m =>
            {
                int fl = m.Grid.Columns[m.Session.DS.EffTgtCul.getColNameFlags()].Index;
                m.Grid.CurrentCell = m.Grid[fl, 2];
                Assert.True(key(m, Keys.D3));
                m.Click("mnuViewApplyTextFilter");
                Assert.Equal(1, rows(m));
                Assert.Equal("Stop", m.Grid[((DataGridViewColumn)trn(m, "colTgt")).Index, 0].Value);
                Assert.Empty(m.Msgs.Ids);
            }, ui, ("Hallo", "Hello"), ("Welt", "World"), ("Stop", "Stop"));
        }

        private static IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(all(k)));

        // Edit › Delete empties the current target cell only (WindowTranslation.Delete: the other selected cells stay)
        [Fact]
        public void DeleteEmptiesTheCurrentTargetCell() => withFile("1\tHallo\tHello\r\n2\tWelt\tWorld\r\n3\tStop\tStop\r\n", m =>
        {
            var tgt = (DataGridViewColumn)trn(m, "colTgt");
            m.Grid.Focus();
            m.Grid.CurrentCell = m.Grid[tgt.Index, 0];
            m.Grid[tgt.Index, 1].Selected = true;
            m.Click("mnuEditDelete");
            m.Grid.CurrentCell = m.Grid[tgt.Index, 2];
            for (int i = 0; i < 100 && m.Session.DS.Tbl.Rows[0][tgt.Name] as string != ""; i++) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.Equal(new[] { "", "World", "Stop" }, m.Session.DS.Tbl.Rows.Cast<DataRow>().Select(r => r[tgt.Name] as string));
            Assert.Empty(m.Msgs.Ids);
        });
    }
}

