/*
 * Builds and opens database connections, parameters and data adapters for one database named by a
 * raw string, which it splits into a prefix and a remainder. Derived classes supply the provider
 * objects and compute ConStr in their own constructors, after this constructor has run.
 * OpenConnection applies ConStr to every connection it returns and can record the server session
 * id against ClientId. GetColumns reads a table's column names in ordinal order through
 * OpenConnection or through a connection the caller passes in.
 */
namespace Telvinia.DbFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using Component;
    using Data;
    using Data.Base;

    public abstract class DbFacBase : DbFacIF, IDisposable
    {
        /// <summary>
        /// Called only from derived constructors, so ConStr stays null during this base constructor
        /// and is filled right after it. When useSalt is true, the stored password is passed
        /// through a salting step.
        /// </summary>
        protected abstract string getConStr(DBAccess dba, string db, bool useSalt = true);

        public abstract DbConnection CreateConnection();
        public abstract DbConnectionStringBuilder CreateConnectionSB();
        public abstract DbDataAdapter CreateDataAdapter();
        public abstract DbParameter CreateParameter();

        public string ConStr { get; protected set; }

        public DBAccess DBAccess { get; private set; }

        public string DBRaw { get; private set; }

        public string DBWithoutPrefix { get; private set; }

        public string DBPrefix { get; private set; }

        public DbFacBase(DBAccess dba, string db)
        {
            this.ClientId = Guid.NewGuid();
            this.DBAccess = dba;
            this.DBRaw = db;
            // DBPrefix is the first element exSplit returns for '_', or the empty string when
            // there is none.
            this.DBPrefix = this.DBRaw.exSplit('_').FirstOrDefault() ?? "";
            // Removes as many leading characters as the prefix has, then any leading underscores
            // that remain.
            this.DBWithoutPrefix = this.DBRaw.Substring(this.DBPrefix.Length).TrimStart('_');
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// The caller owns the returned open connection and must close or dispose it.
        /// </summary>
        public DbConnection OpenConnection(bool updateid = false)
        {
            DbConnection result = this.CreateConnection();
            result.ConnectionString = this.ConStr;
            result.Open();
            if (updateid)
            {
                // pg_backend_pid() is the PostgreSQL server process serving this session, so the
                // row keyed by ClientId records which backend this connection uses.
                result.ExCmd(Resources.S.exFmt("update tbl_connectedclients set currentconnectionid=pg_backend_pid() where clientid='{0}'", new string[] { this.ClientId.ToString() }));
            }
            return result;
        }

        /// <summary>
        /// The ':' prefix makes the parameter match a ":name" placeholder in the SQL text; a
        /// parameter named "id" becomes ":id".
        /// </summary>
        public DbParameter CreateParameter(string pname, DbType ptype)
        {
            DbParameter result = this.CreateParameter();
            result.ParameterName = Resources.S.exFmt(":{0}", new string[] { pname });
            result.DbType = ptype;
            return result;
        }

        public DbParameter CreateParameter(string pname, DbType ptype, object pvalue)
        {
            DbParameter result = this.CreateParameter();
            result.ParameterName = Resources.S.exFmt(":{0}", new string[] { pname });
            result.DbType = ptype;
            result.Value = pvalue;
            return result;
        }

        /// <summary>
        /// The adapter's select command is bound to dbc but not executed, and dbc is not opened
        /// here.
        /// </summary>
        public DbDataAdapter CreateDataAdapter(DbConnection dbc, string cmdstr)
        {
            DbDataAdapter result = this.CreateDataAdapter();
            result.SelectCommand = dbc.CreateCommand();
            result.SelectCommand.CommandText = cmdstr;
            return result;
        }

        /// <summary>
        /// A null dbc makes the method open its own connection and close it in the finally block; a
        /// connection the caller passes in is left open.
        /// </summary>
        public List<string> GetColumns(DbConnection dbc, string t)
        {
            List<string> result = new List<string>();
            bool shdClose = false;
            if (dbc == null)
            {
                dbc = this.OpenConnection(false);
                shdClose = true;
            }
            try
            {
                // Single quotes are doubled so the name stays inside the SQL literal, and a null
                // name becomes empty, which matches no table and yields an empty list.
                using (DbDataReader q = dbc.CreateCommand(Resources.S.exFmt("select column_name from information_schema.columns where table_name='{0}' order by ordinal_position", new string[] { (t ?? string.Empty).Replace("'", "''") })).ExecuteReader())
                {
                    while (q.Read())
                    {
                        result.Add(q[0].ToString());
                    }
                }
            }
            finally
            {
                if (shdClose)
                {
                    dbc.Close();
                }
            }
            return result;
        }

        // unique ID
        public Guid ClientId { get; private set; }
    }
}
