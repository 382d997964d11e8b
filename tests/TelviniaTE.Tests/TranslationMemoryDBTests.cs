using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource;
using Xunit;

namespace TelviniaTE.Tests
{
    // Translation memories (tm_<n>) on PostgreSQL: made from the shipped SQLCreateDBTranslationMemory
    // scripts (version 5), entries written and found again as fuzzy matches.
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
    }
}
