using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.DataSource;
using Telvinia.TE.Ops;
using Xunit;

namespace TelviniaTE.Tests
{
    // The PostgreSQL server of .ci/run (TE_PGHOST/TE_PGPORT/TE_PGUSER/TE_PGPASSWORD), with the master DB "TEMaster",
    // made where it is missing as the program's set-up code does it (AdaDBTEMaster.CreAll; the login entered as
    // administrator with a role of his own, InsRol/InsUsr; meta_info by AdaDBMetaInfo.CreAll).
    // INIT.sd stands for the Misc.json the program reads at its start: no salts, no stored logins.
    public class PgServer
    {
        static string env(string k, string d) => Environment.GetEnvironmentVariable(k) ?? d;
        public readonly string Host = env("TE_PGHOST", "127.0.0.1"), User = env("TE_PGUSER", "postgres"), Password = env("TE_PGPASSWORD", "postgres");
        public readonly int Port = int.Parse(env("TE_PGPORT", "5432"));
        public string Server => $"{Host}:{Port}";
        public readonly TEMasterDBIF Tem;

        public PgServer()
        {
            typeof(INIT).GetProperty("sd").SetValue(null, new MiscData(new Dictionary<string, Creds>(), new Dictionary<string, string>(), null));
            var dba = new DBAccess(new ServerPort(Host, Port), new Creds(User, Password));
            Tem = new TEMasterDB(dba, "postgres", false);
            if (!Tem.DatabaseExists("TEMaster"))
            {
                AdaDBTEMaster.I.CreAll(dba, "postgres");
                using (var m = DBFacFac.PrvPG(dba, "TEMaster", false))
                    AdaDBTEMaster.I.InsUsr(m, User, "Administrator", AdaDBTEMaster.I.InsRol(m, User, "Administratorrolle", true));
            }
            if (!Tem.DatabaseExists(AdaDBMetaInfo.METAINFO))
                AdaDBMetaInfo.I.CreAll(dba);
            Tem = new TEMasterDB(new ServerPort(Host, Port), new Creds(User, Password));
        }
    }

    public class DatabaseTests : IClassFixture<PgServer>
    {
        readonly PgServer pg;
        static readonly Cul de = CulFac.FromIETF("de-DE"), en = CulFac.FromIETF("en-US");
        public DatabaseTests(PgServer pg) { this.pg = pg; }

        static string uniq(string p) => p + Guid.NewGuid().ToString("N").Substring(0, 8);

        // a TM as PostgresDBTranslationMemory.PrepareTranslationMemory makes it: the shipped scripts, then tbl_info
        string createTM(params (string src, string tgt)[] tus)
        {
            var n = uniq("db8tm");
            pg.Tem.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var dbf = pg.Tem.GetTelviniaDbFactoryTM(n))
            using (var con = dbf.OpenConnection())
            using (var tr = con.BeginTransaction())
            {
                AdaDB.ExScriptsS(tr, AdaDB.getScripts("SQLCreateDBTranslationMemory"));
                AdaDBTM.I.insInfo(dbf, con, DateTime.Now, de, 5);
                foreach (var (src, tgt) in tus)
                    AdaDBTM.I.insTUTUVs(dbf, tr, Guid.NewGuid(), "prj", TEContentType.Text, "test", DateTime.Now,
                        new TxtCulPair(new TxtPair(src, tgt), new CulPair(de, en)), false);
                tr.Commit();
            }
            return n;
        }

        [Fact]
        public void TranslationMemory_CreatedFromScripts_WrittenAndRead()
        {
            var n = createTM(("Pumpe", "pump"), ("Ventil", "valve"));
            using (var dbf = pg.Tem.GetTelviniaDbFactoryTM(n))
            {
                var tm = AdaDBTM.I.getData(dbf);
                Assert.Equal(de, AdaDBTM.I.getMainCul(dbf));
                Assert.Equal(2, tm.Rows.Count);
                Assert.Contains(tm.Rows, p => p[de].txt == "Ventil" && p[en].txt == "valve");
            }
            pg.Tem.DeleteDatabaseFinal("tm_" + n, false);
        }
    }
}
