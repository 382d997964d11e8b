using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.Client;
using Telvinia.Resources;
using Telvinia.TE.LicenseCheck;
using Telvinia.Spreadsheet;
using Telvinia.TE.DataSource;
using Telvinia.TE.Ops;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;
using Telvinia.UIForms;
using Telvinia.TE.Forms;
using Xunit;

namespace TelviniaTE.Tests
{
    // Terminologies (term_<n>) on PostgreSQL: made from the shipped SQLCreateDBTerm scripts (version 7)
    // and upgraded to 10 by both creation paths, terms written and read back; the terminology jobs as the terminology
    // window's menu and buttons run them for an open translation DB (behind the licence gate: the handlers).
    [Collection("LicData")]
    public class TerminologyDBTests : IDisposable
    {
        private readonly PgTestDBs pg = new PgTestDBs();
        private readonly Cul de = CulFac.FromIETF("de-DE"), en = CulFac.FromIETF("en-US");

        public void Dispose() => pg.Dispose();

        [Fact]
        public void MadeAndUpgradedThenTermsAreKept()
        {
            string n = pg.NewName("trm");
            var t = ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, de, n, PrgSinkDummy.I);
            Assert.Equal(PostgresDBTerminology.CURRENT_DB_VERSION, t.VersionCurrent);
            t.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            var rel = t.AddTrm("Förderband", de).rel;
            t.AddTrm("conveyor belt", en, rel);

            var t2 = new PostgresDBTerminology(pg.TEM, n);
            t2.Open(PrgSinkDummy.I);
            t2.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            var trm = t2.TC.TrmsByCul(de).Single();
            Assert.Equal("Förderband", trm.Txt);
            Assert.Equal("conveyor belt", t2.TC.TrmsByCul(en).Single(p => p.RelID == trm.RelID).Txt);
        }

        // a term stored without category and description, as imports leave it, is changed in the DB
        [Fact]
        public void TermWithoutCategoryAndDescriptionIsChanged()
        {
            string n = pg.NewName("trm");
            var t = ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, de, n, PrgSinkDummy.I);
            t.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            var trm = t.AddTrm(TermType.Term, "Förderband", de, null, PartOfSpeech.Unspecified, null, 50);
            trm.data.Txt = "Band";
            t.UpdTrm(trm);

            var t2 = new PostgresDBTerminology(pg.TEM, n);
            t2.Open(PrgSinkDummy.I);
            t2.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            Assert.Equal("Band", t2.TC.TrmsByCul(de).Single().Txt);
        }

        [Fact]
        public void FactoryPathWritesVersion7ForTheUpgrade()
        {
            string n = pg.NewName("trm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.Terminology, false);
            new TrmPostgresFac(pg.TEM, n).Cre(de);
            var t = new PostgresDBTerminology(pg.TEM, n);
            Assert.Equal(7, t.VersionCurrent);
            new UpgradeDBTrmPG(t).UpgradeDatabase(PrgSinkDummy.I);
            Assert.Equal(PostgresDBTerminology.CURRENT_DB_VERSION, t.VersionCurrent);
        }

        // a terminology of version 3 whose entry holds the same German term twice is upgraded with the entry's terms
        [Fact]
        public void Version3EntryWithATermTwiceIsUpgraded()
        {
            string n = pg.NewName("trm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.Terminology, false);
            using (var dbf = pg.TEM.GetTelviniaDbFactoryTrm(n))
                dbf.exNon("create table tbl_info (infoid serial primary key, version integer, sourcelanguage varchar(10), createdate timestamptz, createusr varchar(255), changedate timestamptz, changeusr varchar(255));"
                    + "insert into tbl_info (version, sourcelanguage) values (3, 'de-DE');"
                    + "create table tbl_term (id serial, termentryid integer, culture text, txt text, abbrev text, createdate timestamptz, createusr text, changedate timestamptz, changeusr text);"
                    + "create table tbl_term_comment (id integer, txt text, createdate timestamptz, createusr text, changedate timestamptz, changeusr text);"
                    + "insert into tbl_term (termentryid, culture, txt, abbrev) values (1, 'de-DE', 'Pumpe', ''), (1, 'de-DE', 'Pumpe', ''), (1, 'en-US', 'pump', '')");
            var t = new PostgresDBTerminology(pg.TEM, n);
            new UpgradeDBTrmPG(t).UpgradeDatabase(PrgSinkDummy.I);
            t.Open(PrgSinkDummy.I);
            t.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            var pump = t.TC.TrmsByCul(en).Single();
            Assert.Contains(t.TC.TrmsByCul(de), p => p.Txt == "Pumpe" && p.RelID == pump.RelID);
        }

        // the terminology window with the project's terminologies, as frmMain shows it after opening the DB
        private static WindowTerminologyOLD Window(Session s)
        {
            var w = new WindowTerminologyOLD(s);
            w.Update("frmMain", WindowInfo.PrimaryTerminologyChanged);
            return w;
        }

        private static string[] Src(Session s) => s.Terminologies.Selected.TC.TrmsByCul(s.Culs.Src).Select(p => p.Txt).OrderBy(p => p).ToArray();

        [Fact]
        public void CreatedFilledCountedRemovedAddedAgainAndReloaded()
        {
            var s = pg.NewProject(("Pumpe laeuft", "pump running"), ("Pumpe steht", ""));
            string n = pg.NewName("trm");
            var ui = new UiAnswers();
            ui.Form<frmCreateTerminology>(f => { UiAnswers.Type(f, "brabevioTerm", n); UiAnswers.Ok(f); });
            ui.Form<frmGenerateTerminology>(UiAnswers.Ok);
            ui.Run(() =>
            {
                var w = Window(s);
                UiAnswers.Click(w, "mnuTerminologyCreate");
                UiAnswers.Click(w, "mnuTerminologyFill");
                UiAnswers.Press(w.Controls.Find("btnUpdateTermCount", true)[0]);
            });
            Assert.Equal(n, s.Prj.GetConnectedTerminologies().All.Single().NameShrt);
            Assert.Equal(new[] { "laeuft", "Pumpe", "steht" }, Src(s));
            Assert.Equal(new[] { "info.TermCount" }, ui.Ids);
            Assert.Equal(new object[] { 3, 4 }, ui.InfoArgs.Single());   // terms found, occurrences

            // remove leaves the project without terminology; add connects it again; reload reads what another user wrote
            ui = new UiAnswers();
            ui.Form<frmSelectTermi>(f => { UiAnswers.Type(f, "txtFilter", n); UiAnswers.Ok(f); });
            ui.Run(() =>
            {
                var w = Window(s);
                UiAnswers.Press(w.Controls.Find("btnRemoveTerminology", true)[0]);
                Assert.Equal(0, s.Terminologies.Count);
                Assert.Empty(s.Prj.GetConnectedTerminologies().All);
                UiAnswers.Click(w, "mnuTerminologyAdd");
                var other = new PostgresDBTerminology(pg.TEM, n);
                other.Open(PrgSinkDummy.I);
                other.SwitchCul(s.Culs, false, PrgSinkDummy.I);
                other.AddTrm("Ventil", s.Culs.Src);
                UiAnswers.Click(w, "mnuTerminologyReload");
            });
            Assert.Equal(n, s.Prj.GetConnectedTerminologies().All.Single().NameShrt);
            Assert.Equal(new[] { "laeuft", "Pumpe", "steht", "Ventil" }, Src(s));
            Assert.Empty(ui.Ids);
        }

        [Fact]
        public void GeneratedFromTheTranslationsAndExportedToXls()
        {
            var s = pg.NewProject(("Pumpe", "pump"), ("Ventil", "valve"), ("Motor", ""));
            string xls = Path.Combine(Path.GetTempPath(), "tmterm", pg.NewName("x") + ".xls");
            var t = ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, s.Culs.Src, pg.NewName("trm"), PrgSinkDummy.I);
            var ui = new UiAnswers();
            ui.Form<frmAutoGenerateTerminology>(UiAnswers.Ok);   // copy the current translations
            ui.Form<frmExportTerm>(UiAnswers.Ok).File(xls);
            ui.Run(() =>
            {
                ActionsTrm.TermiAddSafe(s, t);
                var w = Window(s);
                UiAnswers.Click(w, "mnuTerminologyGenerate");
                UiAnswers.Click(w, "mnuTerminologyExportXLS");
            });
            var tc = s.Terminologies.Selected.TC;
            Assert.Equal("valve", tc.TrmsByCul(s.Culs.Tgt).Single(p => p.RelID == tc.TrmsByCul(s.Culs.Src).Single(q => q.Txt == "Ventil").RelID).Txt);
            Assert.Equal("XLS (*.xls)|*.xls", ui.Filters.Single());
            var ss = SpreadSheetFac.OpenOrCreate(xls, false, true);
            try
            {
                var rows = Enumerable.Range(5, ss.FirstSheet.RowCount - 4).Select(i => ss.FirstSheet.GetValue(i, (int)XLSColumns.SRC) + "|" + ss.FirstSheet.GetValue(i, (int)XLSColumns.TGT));
                Assert.Equal(new[] { "Motor|", "Pumpe|pump", "Ventil|valve" }, rows);
            }
            finally { ss.Close(); }
            Assert.Empty(ui.Ids);
        }

        // the same export with "remove empty" ticked: the relation without a translation is left out, the others are written
        [Fact]
        public void ExportedToXlsWithoutEmptyRelationsKeepsTheTranslatedOnes()
        {
            var s = pg.NewProject(("Pumpe", "pump"), ("Motor", ""));
            string xls = Path.Combine(Path.GetTempPath(), "tmterm", pg.NewName("x") + ".xls");
            var t = ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, s.Culs.Src, pg.NewName("trm"), PrgSinkDummy.I);
            var ui = new UiAnswers();
            ui.Form<frmAutoGenerateTerminology>(UiAnswers.Ok);
            ui.Form<frmExportTerm>(f => { ((CheckBox)f.Controls.Find("chkRemoveEmpty", true)[0]).Checked = true; UiAnswers.Ok(f); }).File(xls);
            ui.Run(() =>
            {
                ActionsTrm.TermiAddSafe(s, t);
                var w = Window(s);
                UiAnswers.Click(w, "mnuTerminologyGenerate");
                UiAnswers.Click(w, "mnuTerminologyExportXLS");
            });
            var ss = SpreadSheetFac.OpenOrCreate(xls, false, true);
            try
            {
                var rows = Enumerable.Range(5, ss.FirstSheet.RowCount - 4).Select(i => ss.FirstSheet.GetValue(i, (int)XLSColumns.SRC) + "|" + ss.FirstSheet.GetValue(i, (int)XLSColumns.TGT));
                Assert.Equal(new[] { "Pumpe|pump" }, rows);
            }
            finally { ss.Close(); }
            Assert.Empty(ui.Ids);
        }

        // Generate terminology from a simple Excel file (the layout Export to Excel writes: terms from row 5, source in
        // column 2, target in column 5), chosen in the dialog as a user picks it: its terms land in the terminology DB
        [Fact]
        public void GeneratedFromAnExcelFile()
        {
            var s = pg.NewProject(("Pumpe", ""));
            string xlsx = Path.Combine(GridMain.NewDir(), "terms.xlsx");
            using (var p = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
            {
                var ws = p.Workbook.Worksheets.Add("terms");
                (ws.Cells[5, 2].Value, ws.Cells[5, 5].Value, ws.Cells[6, 2].Value, ws.Cells[6, 5].Value) = ("Pumpe", "pump", "Ventil", "valve");
                p.Save();
            }
            var t = ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, s.Culs.Src, pg.NewName("trm"), PrgSinkDummy.I);
            var ui = new UiAnswers().Form<frmAutoGenerateTerminology>(f =>
            {
                ((RadioButton)f.Controls.Find("rbSimpleExcel", true)[0]).Checked = true;
                UiAnswers.Type(f, "txtExcelpath", xlsx);
                UiAnswers.Ok(f);
            });
            ui.Run(() =>
            {
                ActionsTrm.TermiAddSafe(s, t);
                UiAnswers.Click(Window(s), "mnuTerminologyGenerate");
            });
            Assert.Empty(ui.Ids);
            var t2 = new PostgresDBTerminology(pg.TEM, t.NameShrt);   // as written to the DB
            t2.Open(PrgSinkDummy.I);
            t2.SwitchCul(s.Culs, false, PrgSinkDummy.I);
            Assert.Equal(new[] { "Pumpe|pump", "Ventil|valve" }, t2.TC.TrmsByCul(s.Culs.Src).Select(p => p.Txt + "|" + t2.TC.TrmsByCul(s.Culs.Tgt).Single(q => q.RelID == p.RelID).Txt).OrderBy(p => p));
        }

        // a row of that layout with a target only (a further translation in the row's group) adds it to the group's relation
        [Fact]
        public void ExcelRowWithATargetOnlyAddsItToTheRelationOfItsGroup()
        {
            var cp = new CulPair(de, en);
            var t = TerminologyDummy.NewDummy("plant", cp, PrgSinkDummy.I);
            t.AddTrm(new TxtPair("Pumpe", "pump"), DateTime.Now, cp);
            Guid rel = t.TC.Rels.Single().RelID;
            TermRawXlsRowHalf half(string txt) => new TermRawXlsRowHalf { txt = txt, abb = "", com = "" };
            t.ImportTrm(PrgSinkDummy.I, new System.Collections.Generic.List<TermRawXlsRow> { new TermRawXlsRow { rel_id = rel, src = half(""), tgt = half("feed pump") } });
            Assert.Equal(new[] { "feed pump", "pump" }, t.TC.TrmsByCul(en).Where(p => p.RelID == rel).Select(p => p.Txt).OrderBy(p => p));
        }

        // the main window as the program makes and shows it (in UiAnswers.Run), logged in to the test server, with the
        // project ps (its terminology connected) opened as Database › Open opens it
        private void withMain(UiAnswers ui, Session ps, Action<frmMain, SessionIF> job)
        {
            string db = ((DSDBIF)ps.DS).DatabaseName;
            ps.DS.Close();
            ui.Run(() =>
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tmterm", pg.NewName("cfg"))).FullName);
                LicData.I.clrData();
                frmMain main = Program.CreateMainForm();
                frmSplash.CloseForm();
                ExTEMessageBoxIF.ActiveUIFB = ui;
                ((SessionIF)field(main, "Session_")).TEMaster = pg.TEM;
                try
                {
                    main.Show();
                    Assert.True(main.OpenDB(db, false, false));
                    job(main, (SessionIF)field(main, "Session_"));
                }
                finally { main.Dispose(); }
            });
        }

        private static object field(object o, string n) => o.GetType().GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        private static T find<T>(Control c) where T : Control => c as T ?? c.Controls.Cast<Control>().Select(find<T>).FirstOrDefault(p => p != null);
        // a button of the term editor's button group named n
        private static Control btn(ucTermEditor ed, string n, int i) => ((System.Collections.Generic.List<ucBtn>)typeof(ucBtnGrp).GetField("btns", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(field(ed, n)))[i];

        // a project with an empty terminology connected to it
        private Session ProjectWithTerminology(params (string, string)[] rows)
        {
            var ps = pg.NewProject(rows);
            ps.Prj.AddTerminologyConnection(ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, ps.Culs.Src, pg.NewName("trm"), PrgSinkDummy.I));
            return ps;
        }

        // the term editor of the terminology window (style Te disposes the program's own one with its layout: a window of
        // its own, joined to frmMain as CreateWindows joins it and shown as the layout of the terminology editions shows
        // it): a new relation with its source term (asked in a dialog), its translation typed into the properties and
        // changed there; all of it lands in the terminology DB. On opening the project the connected terminology is
        // selected, given to the context window and bound to the grid's term marks.
        [Fact]
        public void TermEditorEditsLandInTheDB()
        {
            var ps = ProjectWithTerminology(("Pumpe an", "pump on"));
            var ui = new UiAnswers().Form<WinDialogTE>(f => { find<ucTermPropEditor>(f).ucTxtTxt.Val = "Pumpe"; f.DialogResult = DialogResult.OK; });
            withMain(ui, ps, (main, s) =>
            {
                Assert.NotNull(s.Terminologies.Selected);
                Assert.Same(s.Terminologies.Selected, field(field(field(main, "wndTrmCtx"), "trmView"), "termi"));
                Assert.NotNull(((WindowAsync)field(main, "wndAsync")).CacheUpdaterTrm);

                var w = new WindowTerminologyOLD(s);
                main.AddObs(w);
                w.AddObs(main);
                w.Update("frmMain", WindowInfo.PrimaryTerminologyChanged);
                w.Show((DockPanel)field(main, "dockPanelMain"), DockState.Document);
                var ed = (ucTermEditor)field(field(w, "TermEditor"), "uc");
                var props = (ucTermPropEditorEx)field(ed, "ucProps");
                UiAnswers.Press(btn(ed, "ucBtnsRel", 0));
                UiAnswers.Press(btn(ed, "ucBtnsTrmTgt", 0));
                props.ucTxtTxt.Val = "pump";
                UiAnswers.Press(btn(ed, "ucBtnsPrp", 0));
                props.ucTxtTxt.Val = "pumps";
                UiAnswers.Press(btn(ed, "ucBtnsPrp", 0));
            });
            var t = ps.Prj.GetConnectedTerminologies().All.Single();
            t.Open(PrgSinkDummy.I);
            t.SwitchCul(ps.Culs, false, PrgSinkDummy.I);
            var src = t.TC.TrmsByCul(ps.Culs.Src).Single();
            Assert.Equal(("Pumpe", "pumps"), (src.Txt, t.TC.TrmsByCul(ps.Culs.Tgt).Single(p => p.RelID == src.RelID).Txt));
        }

        // a PostgreSQL project without terminology opened through the main window, term matching for all rows (marks renewed
        // on changes) chosen in Tools › Options; a terminology created in the terminology window and filled from the translations marks its terms
        // in the grid at once, and turning term matching off afterwards throws nothing
        [Fact]
        public void TerminologyCreatedWhileOpenMarksItsTerms()
        {
            var ps = pg.NewProject(("Pumpe an", "pump on"), ("Ventil zu", ""));
            string n = pg.NewName("trm");
            string[] marks = null;
            var ui = new UiAnswers()
                .Form<frmOptions>(f => { f.matchTermChoice = ((int)TermCheckMode.ALL).ToString(); ((CheckBox)f.Controls.Find("chkTrmMarkInvAuto", true)[0]).Checked = true; UiAnswers.Ok(f); })
                .Form<frmCreateTerminology>(f => { UiAnswers.Type(f, "brabevioTerm", n); UiAnswers.Ok(f); })
                .Form<frmGenerateTerminology>(UiAnswers.Ok)
                .Form<frmOptions>(f => { f.matchTermChoice = ((int)TermCheckMode.NONE).ToString(); UiAnswers.Ok(f); });
            withMain(ui, ps, (main, s) =>
            {
                var options = typeof(frmMain).GetMethod("HandleClickToolsOptions", BindingFlags.NonPublic | BindingFlags.Instance);
                options.Invoke(main, new object[] { main, EventArgs.Empty });
                var w = new WindowTerminologyOLD(s);   // as TermEditorEditsLandInTheDB joins it
                main.AddObs(w);
                w.AddObs(main);
                w.Update("frmMain", WindowInfo.PrimaryTerminologyChanged);
                w.Show((DockPanel)field(main, "dockPanelMain"), DockState.Document);
                UiAnswers.Click(w, "mnuTerminologyCreate");
                UiAnswers.Click(w, "mnuTerminologyFill");
                var rows = Enumerable.Range(0, s.CacheTrn.RowCntFiltered).Select(s.CacheTrn.getRowFiltered).ToArray();
                var end = DateTime.Now.AddSeconds(20);
                while (!rows.All(p => p.hasMarks()) && DateTime.Now < end)
                    Application.DoEvents();
                marks = rows.Select(p => p.getMarks()).Select(m => m == null ? null : string.Concat(m.Src.Marks.Marks.Keys)).ToArray();
                options.Invoke(main, new object[] { main, EventArgs.Empty });
            });
            Assert.Equal(new[] { "01", "01" }, marks);   // the words of the source texts, each a term now
        }

        // of two terminologies connected to the project opened through the main window, the selected one removed with the
        // terminology window's button: the other is selected and the terminology context window shows its terms
        [Fact]
        public void OneOfTwoTerminologiesRemovedTheOtherStays()
        {
            var ps = ProjectWithTerminology(("Pumpe an", "pump on"));
            var other = ActionsTrm.CreateUpgradeTermiUncaught2(pg.TEM, ps.Culs.Src, pg.NewName("trm"), PrgSinkDummy.I);
            other.SwitchCul(ps.Culs, false, PrgSinkDummy.I);
            other.AddTrm("pump", ps.Culs.Tgt, other.AddTrm("Pumpe", ps.Culs.Src).rel);
            ps.Prj.AddTerminologyConnection(other);
            string shown = null;
            withMain(new UiAnswers(), ps, (main, s) =>
            {
                var w = new WindowTerminologyOLD(s);   // as TermEditorEditsLandInTheDB joins it
                main.AddObs(w);
                w.AddObs(main);
                w.Update("frmMain", WindowInfo.PrimaryTerminologyChanged);
                w.Show((DockPanel)field(main, "dockPanelMain"), DockState.Document);
                var cbx = (ComboBox)w.Controls.Find("cbxTerminology", true)[0];
                cbx.SelectedIndex = cbx.Items.IndexOf(s.Terminologies.All.Single(p => p.NameShrt != other.NameShrt).NameFull);
                UiAnswers.Press(w.Controls.Find("btnRemoveTerminology", true)[0]);
                Assert.Equal(other.NameShrt, s.Terminologies.Selected.NameShrt);
                typeof(frmMain).GetMethod("HandleClickViewTerminologyContextWindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
                var grid = (DataGridView)((Control)field(main, "wndTrn")).Controls.Find("dgvTranslation", true)[0];
                grid.CurrentCell = grid["txt|en-US", 0];
                shown = string.Join(",", ((System.Collections.IDictionary)field(field(field(main, "wndTrmCtx"), "trmView"), "m_positions")).Keys.OfType<TrmIF>().Select(p => p.Txt));
            });
            Assert.Equal(other.NameShrt, ps.Prj.GetConnectedTerminologies().All.Single().NameShrt);
            Assert.Equal("Pumpe,pump", shown);
        }

        // a file project with a terminology (Pumpe/pump, Ventil/valve) selected as the terminology window selects it
        private static void withTerms(MainWindows mw, params string[] rows)
        {
            mw.Open(rows);
            var t = TerminologyDummy.NewDummy("plant", mw.S.DS.EffCuls, PrgSinkDummy.I);
            t.AddTrm(new TxtPair("Pumpe", "pump"), DateTime.Now, mw.S.DS.EffCuls);
            t.AddTrm(new TxtPair("Ventil", "valve"), DateTime.Now, mw.S.DS.EffCuls);
            mw.S.Terminologies.Add(t);
            mw.S.Terminologies.SelectedName = t.NameFull;
        }

        // the terminology context window (View › Terminology context window) shows the terms of the current row
        [Fact]
        public void ContextWindowShowsTheTermsOfTheCurrentRow()
        {
            string shown = null;
            MainWindows.Run(mw =>
            {
                withTerms(mw, "Pumpe an;pump on", "Ventil zu;valve closed");
                var cx = mw.Add(new WindowTerminologyContext(mw.S), DockState.DockRight);
                mw.Notify(WindowInfo.TerminologyNew);   // as the terminology window announces its selection
                mw.Grid.CurrentCell = mw.Grid["txt|en-US", 1];
                shown = string.Join(",", ((System.Collections.IDictionary)field(field(cx, "trmView"), "m_positions")).Keys.OfType<TrmIF>().Select(p => p.Txt));
            });
            Assert.Equal("Ventil,valve", shown);
        }

        // autocompletion on (Tools › Options): typing in a target cell, its text area focused as a click into the cell
        // leaves it, offers the terms of the target language ("pump" after "pu" and "pum"); the list shown (under Mono a
        // form's Show gives its list the focus) leaves the focus, and so the typed keys, in the text area; Enter takes it
        [Fact]
        public void TypingInATargetCellCompletesATerm()
        {
            var offered = new System.Collections.Generic.List<string>();
            string typed = null;
            MainWindows.Run(mw =>
            {
                mw.Us.AutoCompletionEnabled = bool.TrueString;
                withTerms(mw, "Pumpe an;", "Pumpe aus;pump off", "Ventil zu;valve closed");
                mw.Notify(WindowInfo.OnEndOpeningDataSource);
                mw.Grid.CurrentCell = mw.Grid["txt|en-US", 0];
                Assert.True(mw.Grid.BeginEdit(true));
                var ec = (TETextBoxEditingControl)mw.Grid.EditingControl;
                void key(string on, EventArgs e) => typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ec.TextArea, new object[] { e });
                ec.TextArea.Focus();
                foreach (char c in "pum")
                {
                    key("OnKeyPress", new KeyPressEventArgs(c));
                    Assert.True(ec.TextArea.Focused, "no focus after " + c);
                    var list = Application.OpenForms.OfType<Telvinia.AutoCompletion.PopupWindow>().SingleOrDefault(p => p.Visible)?.Controls[0] as ListBox;
                    offered.Add(string.Join(",", list?.Items.Cast<object>() ?? new object[0]));
                }
                key("OnKeyDown", new KeyEventArgs(Keys.Enter));
                typed = (string)ec.EditingControlFormattedValue;
                mw.Grid.CancelEdit();
            });
            Assert.Equal(new[] { "pump", "pump", "pump" }, offered);
            Assert.Equal("pump", typed);
        }
            // a PostgreSQL project opened through the main window (the grid's columns in the DataTable's order), term matching
        // for all rows chosen in Tools › Options: the term marks fall on the term's words in the source and target texts
        // (read from the translation cache: the grid's RowCount races the updater under Mono), and View › Terminology
        // context window shows the terms of the current row
        [Fact]
        public void TermMarksAndContextWindowOnAPostgreSQLProject()
        {
            var ps = ProjectWithTerminology(("Pumpe an", "pump on"), ("Ventil zu", "valve closed"), ("Pumpe aus", "motor off"));
            var t = ps.Prj.GetConnectedTerminologies().All.Single();
            t.Open(PrgSinkDummy.I);
            t.SwitchCul(ps.Culs, false, PrgSinkDummy.I);
            t.AddTrm("pump", ps.Culs.Tgt, t.AddTrm("Pumpe", ps.Culs.Src).rel);
            string[] marks = null;
            string shown = null;
            var ui = new UiAnswers().Form<frmOptions>(f => { f.matchTermChoice = ((int)TermCheckMode.ALL).ToString(); UiAnswers.Ok(f); });
            withMain(ui, ps, (main, s) =>
            {
                foreach (var h in new[] { "HandleClickToolsOptions", "HandleClickViewTerminologyContextWindow" })
                    typeof(frmMain).GetMethod(h, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
                var rows = Enumerable.Range(0, s.CacheTrn.RowCntFiltered).Select(s.CacheTrn.getRowFiltered).ToArray();
                var end = DateTime.Now.AddSeconds(20);
                while (!rows.All(p => p.hasMarks()) && DateTime.Now < end)
                    Application.DoEvents();
                marks = rows.Select(p => p.getMarks()).Select(m => string.Concat(m?.Src.Marks.Marks.Keys) + "|" + string.Concat(m?.Tgt.Marks.Marks.Keys)).ToArray();
                var grid = (DataGridView)((Control)field(main, "wndTrn")).Controls.Find("dgvTranslation", true)[0];
                grid.CurrentCell = grid["txt|en-US", 2];
                shown = string.Join(",", ((System.Collections.IDictionary)field(field(field(main, "wndTrmCtx"), "trmView"), "m_positions")).Keys.OfType<TrmIF>().Select(p => p.Txt));
            });
            Assert.Equal(new[] { "0|0", "|", "0|" }, marks);   // word 0 of "Pumpe an"/"pump on"; none; "Pumpe" only
            Assert.Equal("Pumpe,pump", shown);
        }

        // Tools > Options > OK in the main window with a DB project, its terminology in the term editor (the suite styles
        // keep the terminology window: joined as in TermEditorEditsLandInTheDB) and the auto-translation window shown, with
        // the UI language kept, then changed (a texts file of two languages): nothing throws, every caption stays
        [Fact]
        public void OptionsOkLeavesEveryCaptionOfTheOpenWindows()
        {
            var ps = ProjectWithTerminology(("Pumpe an", "pump on"));
            string db = ((DSDBIF)ps.DS).DatabaseName, xml = Path.Combine(GridMain.NewDir(), "TranslationEditor.xml");
            ps.DS.Close();
            File.WriteAllText(xml, "<languagetexts><ltext><translation lang=\"en-GB\"></translation><translation lang=\"de-DE\"></translation></ltext></languagetexts>");
            var ui = new UiAnswers().Form<frmOptions>(UiAnswers.Ok)
                .Form<frmOptions>(f => { ((ComboBox)f.Controls.Find("cbxMenuLanguage", true)[0]).SelectedIndex = 1; UiAnswers.Ok(f); });
            string[] captions(Control c) => new[] { c.Text }.Concat((c as DataGridView)?.Columns.Cast<DataGridViewColumn>().Select(p => p.HeaderText) ?? new string[0])
                .Concat(c.Controls.Cast<Control>().SelectMany(captions)).ToArray();
            GridMain.Run(GridMain.NewDir(), m => { m.Session.TEMaster = pg.TEM; Assert.True(m.Frm.OpenDB(db, false, false)); }, m =>
            {
                LanguageTexts.DefaultTexts = new LanguageTexts(xml);
                var w = new WindowTerminologyOLD(m.Session);
                m.Frm.AddObs(w);
                w.AddObs(m.Frm);
                w.Update("frmMain", WindowInfo.PrimaryTerminologyChanged);
                w.Show((DockPanel)m.field("dockPanelMain"), DockState.Document);
                m.call("HandleClickViewAutoTranslation", m.Frm, EventArgs.Empty);
                Assert.Contains("German (Germany)", captions(m.Frm));
                // a changed language re-localises the main form's own tool strips
                foreach (var (language, shown) in new[] { ("en-GB", (Control)m.Frm), ("de-DE", (Control)m.field("dockPanelMain")) })
                {
                    string[] before = captions(shown);
                    m.Click("mnuToolsOptions");
                    Assert.Equal(language, m.Session.UserSettings.UILanguage.Name);
                    Assert.Equal(before, captions(shown));
                }
            }, ui);
        }

        // the quick filters of terminology (used, unused, no entry; shown in the suite style only: clicked behind that
        // check), each answered with the priorities dialog's OK and taken off again; the grid is painted while the filter's
        // progress dialog runs, with fewer rows filtered than it shows (its term marks threw, and Mono then ended the program)
        [Fact]
        public void GridTerminologyFiltersKeepTheRowsOfTheirTermMatches()
        {
            var kept = new System.Collections.Generic.List<string>();
            MainWindows.Run(mw =>
            {
                mw.Open("Pumpe an;pump on", "Ventil zu;valve closed", "Pumpe aus;motor off");
                var t = TerminologyDummy.NewDummy("plant", mw.S.DS.EffCuls, PrgSinkDummy.I);
                t.AddTrm(new TxtPair("Pumpe", "pump"), DateTime.Now, mw.S.DS.EffCuls);
                mw.S.Terminologies.Add(t);
                mw.S.Terminologies.SelectedName = t.NameFull;
                foreach (var name in new[] { "mnuViewFilterUsedTerminology", "mnuViewFilterUnusedTerminology", "mnuViewFilterNoTerminologyEntry" })
                {
                    MainWindows.OnDialog<WinDialogTE>(f => f.DialogResult = DialogResult.OK);
                    mw.ClickTool(name);
                    kept.Add(string.Join(",", Enumerable.Range(0, mw.S.CacheTrn.RowCntFiltered).Select(i => mw.S.CacheTrn.getRowFiltered(i)["txt|de-DE"])));
                    mw.Trn.RemoveFilter();
                }
            });
            Assert.Equal(new[] { "Pumpe an", "Pumpe aus", "Ventil zu" }, kept);
        }
    }
}
