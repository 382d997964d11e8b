using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.UIForms.TE;
using Xunit;

namespace TelviniaTE.Tests
{
    // Translation memories (tm_<n>) on PostgreSQL: made from the shipped SQLCreateDBTranslationMemory
    // scripts (version 5), entries written and found again as fuzzy matches; the TM jobs as the TM window's menu,
    // ActionsTM and the 023 workers run them for an open translation DB (behind the licence gate: the menu's handlers).
    [Collection("LicData")]
    public class TranslationMemoryDBTests : IDisposable
    {
        private readonly PgTestDBs pg = new PgTestDBs();
        private readonly CulPair cp = new CulPair(CulFac.FromIETF("de-DE"), CulFac.FromIETF("en-US"));

        public void Dispose() => pg.Dispose();

        [Fact]
        public void MadeThenEntriesAreWrittenAndMatched()
        {
            string n = pg.NewName("tm");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var tm = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                tm.PrepareTranslationMemory(cp.Src);
                Assert.Equal(tm.LatestVersion, tm.GetDatabaseVersion());
                tm.Open(PrgSinkDummy.I);
                tm.Open2(PrgSinkDummy.I, cp);
                var doc = new List<KeyValuePair<TEContentType, TxtPair>> {
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Motor 1 läuft", "Motor 1 running")),
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Not-Aus betätigt", "Emergency stop pressed")) };
                Assert.Equal(2, tm.CreateEntries(PrgSinkDummy.I, "prj", cp, doc));

                var sim = tm.GetSimilarTranslations(PrgSinkDummy.I, "Motor 2 läuft", TEContentType.Text, cp, false, "prj");
                Assert.Equal("Motor 1 running", sim[0].tp.Tgt);
                Assert.DoesNotContain(sim, p => p.tp.Tgt == "Emergency stop pressed");
            }
        }

        private static string DBName(TranslationMemoryIF tm) => ((PostgresDBTranslationMemory)tm).DBName;

        // the TM window with the project open, as frmMain's Open reaches it
        private static WindowTranslationMemory Window(Session s)
        {
            var w = new WindowTranslationMemory(s);
            w.Update("frmMain", WindowInfo.Open);
            return w;
        }

        [Fact]
        public void CreatedForTheProjectFilledRemovedAndConnectedAgain()
        {
            var s = pg.NewProject(("Motor läuft", "Motor running"), ("Pumpe aus", "Pump off"), ("Motor steht", ""));
            string n = pg.NewName("tm");
            var ui = new UiAnswers();
            ui.Form<frmSelectCreateTranslationMemory>(f => { UiAnswers.Type(f, "brabevioTM", n); UiAnswers.Ok(f); });
            ui.Run(() =>
            {
                var w = Window(s);
                UiAnswers.Click(w, "mnuTranslationMemoryCreate");
                UiAnswers.Click(w, "mnuTranslationMemoryCopy");
            });
            var tm = (PostgresDBTranslationMemory)s.TM;
            Assert.Equal((n, 5), (tm.DBName, tm.GetDatabaseVersion()));
            Assert.Equal(tm.Name, s.Prj.GetConnectedTranslationMemory().Name);
            Assert.Equal(new[] { "Motor running", "Pump off" }, s.TM.LoadedTM.Rows.Select(p => p.TxtPair.Tgt).OrderBy(p => p));

            // reload reads what another user wrote; remove leaves the project without TM; select connects it again
            using (var other = new PostgresDBTranslationMemory(null, pg.TEM, n))
            {
                other.Open2(PrgSinkDummy.I, s.Culs);
                other.CreateEntries(PrgSinkDummy.I, "other", s.Culs, new List<KeyValuePair<TEContentType, TxtPair>> {
                    new KeyValuePair<TEContentType, TxtPair>(TEContentType.Text, new TxtPair("Motor steht", "Motor stopped")) });
            }
            ui = new UiAnswers();
            ui.Form<frmSelectTM>(f => { UiAnswers.Type(f, "txtFilter", n); UiAnswers.Ok(f); });
            TranslationMemoryIF all = null;
            ui.Form<frmOpenTM>(f => { ((ListBox)f.Controls.Find("lstTM", true)[0]).SelectedItem = n; UiAnswers.Ok(f); });
            ui.Run(() =>
            {
                var w = Window(s);
                UiAnswers.Click(w, "mnuTMReload");
                Assert.Equal(3, s.TM.LoadedTM.Rows.Count);
                UiAnswers.Click(w, "mnuTranslationMemoryRemove");
                Assert.Null(s.TM);
                Assert.Null(s.Prj.GetConnectedTranslationMemory());
                UiAnswers.Click(w, "mnuTranslationMemorySelect");
                all = ActionsTM.OpenTM(s);
            });
            Assert.Equal(n, DBName(s.TM));
            Assert.Equal(s.TM.Name, s.Prj.GetConnectedTranslationMemory().Name);
            Assert.Equal(3, s.TM.LoadedTM.Rows.Count);
            Assert.Equal((n, "de-DE"), (DBName(all), all.cp.Src.Name));
            Assert.Empty(ui.Ids);
        }
    }
}
