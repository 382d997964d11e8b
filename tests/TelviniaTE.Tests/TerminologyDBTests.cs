using System;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource;
using Xunit;

namespace TelviniaTE.Tests
{
    // Terminologies (term_<n>) on PostgreSQL: made from the shipped SQLCreateDBTerm scripts (version 7)
    // and upgraded to 10 by both creation paths, terms written and read back.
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
    }
}
