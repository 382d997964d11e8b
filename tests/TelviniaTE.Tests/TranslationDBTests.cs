using System;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.DataSource;
using Xunit;

namespace TelviniaTE.Tests
{
    // Translation databases (trans_<n>) on PostgreSQL: made from the shipped SQLCreateDB scripts at
    // version 15, upgraded to 16, opened, read and written through PostgreSQLDataSource.
    public class TranslationDBTests : IDisposable
    {
        private readonly PgTestDBs pg = new PgTestDBs();

        public void Dispose() => pg.Dispose();

        private PostgreSQLDataSource Create(int version = 15)
        {
            string n = pg.NewName("t");
            pg.TEM.CreateDatabase(n, EnumTelviniaDBType.Translation, false);
            var ds = new PostgreSQLDataSource(null, pg.TEM, n);
            AdaDBDS.I.PrepareDatabase(ds.dbf__, version, null);
            return ds;
        }

        [Fact]
        public void MadeAtVersion15AndUpgradedTo16()
        {
            using (var ds = Create())
            {
                Assert.Equal(15, ds.GetDatabaseVersion());
                new UpgradeDBTrn(ds).UpgradeDatabase(PrgSinkDummy.I);
                Assert.Equal(16, ds.GetDatabaseVersion());
                using (var dbc = ds.dbf__.OpenConnection())
                    Assert.Equal(0, dbc.ExCmdReadLong("select count(*) from tbl_expand where uncompressed"));
            }
        }

        [Fact]
        public void UpgradeFrom14FindsTermsAsWords()
        {
            using (var ds = Create(14))
            {
                new UpgradeDBTrn(ds).UpgradeDatabase(PrgSinkDummy.I);
                using (var dbc = ds.dbf__.OpenConnection())
                {
                    Assert.True(dbc.ExCmdRead<bool>("select contains_term('Das ist ein Test', 'test')"));
                    Assert.False(dbc.ExCmdRead<bool>("select contains_term('Testlauf', 'test')"));
                }
            }
        }

        private static TrnGrp Pack()
        {
            var grp = new TrnGrp();
            foreach (var (tid, txt) in new[] { (1, "Motor 1 an"), (2, "motor 2 an"), (3, "Pumpe an"), (4, "Stufe 1 von 1"), (5, "Stufe 1 von 2") })
                grp.Add(new Trn(tid, tid, txt, TEContentType.Text, null));
            return grp;
        }

        // Import with compression: texts equal but for their numbers share the row of the first; where
        // the numbers do not map one to one ("1 von 1" - "1 von 2") the text stays apart, or joins and
        // is marked when ambiguous texts are compressed too.
        [Fact]
        public void TextsEqualButForTheirNumbersAreCompressed()
        {
            var de = CulFac.FromIETF("de-DE");
            Assert.Equal(new[] { 1, 1, 3, 4, 5 }, Static.CompressTranslations(Pack(), PrgSinkDummy.I, false, false, de).trns.Select(p => p.compressid));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Static.CompressTranslations(Pack(), PrgSinkDummy.I, true, false, de).trns.Select(p => p.compressid));
            var amb = Static.CompressTranslations(Pack(), PrgSinkDummy.I, false, true, de).trns;
            Assert.Equal(new[] { 1, 1, 3, 4, 4 }, amb.Select(p => p.compressid));
            Assert.Equal(new[] { false, false, false, true, true }, amb.Select(p => p.ambiguous));
        }

        [Fact]
        public void WhatIsWrittenIsReadBackOnOpen()
        {
            string n;
            using (var ds = Create())
            {
                n = ds.DatabaseName;
                var p = ds.DBProperties;
                p.OrgName = "Werk Süd";
                p.KundenNummer = 4711;
                ds.DBProperties = p;
                ds.Open(false, PrgSinkDummy.I);
                ds.ChangedFromCurrentRevision = false;
            }
            using (var ds = new PostgreSQLDataSource(null, pg.TEM, n))
            {
                ds.Open(false, PrgSinkDummy.I);
                Assert.Equal("Werk Süd", ds.DBProperties.OrgName);
                Assert.Equal(4711, ds.DBProperties.KundenNummer);
                Assert.False(ds.ChangedFromCurrentRevision);
                Assert.Empty(ds.ImportedFiles);
            }
        }
    }
}
