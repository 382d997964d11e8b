/*
 * A PostgreSQL factory that creates Npgsql connections, builders, adapters and parameters
 * directly. The connection string is built once, in the constructor, from the server, port and
 * credentials.
 */
namespace Telvinia.DbFactory
{
    using System.Data.Common;
    using Data.Base;
    using Npgsql;

    internal class DBFacPG : DbFacBase
    {
        public DBFacPG(DBAccess dba, string db, bool useSalt = true): base(dba, db)
        {
            // Runs after the base constructor, which therefore cannot rely on ConStr.
            ConStr = this.getConStr(dba, db, useSalt);
        }

        public override DbConnection CreateConnection()
        {
            return new NpgsqlConnection(ConStr);
        }

        public override DbConnectionStringBuilder CreateConnectionSB()
        {
            return new NpgsqlConnectionStringBuilder();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new NpgsqlDataAdapter();
        }

        public override DbParameter CreateParameter()
        {
            return new NpgsqlParameter();
        }

        /// <summary>
        /// Npgsql reads both Timeout (the connect wait) and CommandTimeout in seconds, so each wait
        /// here is 360 seconds. The password is salted only when useSalt is true.
        /// </summary>
        protected override string getConStr(DBAccess dba, string dbname, bool useSalt = true)
        {
            return new NpgsqlConnectionStringBuilder()
            {
                Host = dba.Serverport.Server,
                Port = dba.Serverport.Port,
                Username = dba.crd.un,
                Password = useSalt ? dba.getPWWithSalt(dba.crd.pw) : dba.crd.pw,
                CommandTimeout = 360,
                Database = dbname,
                Timeout = 360
            }.ConnectionString;
        }
    }
}
