/*
 * Keeps a PostgreSQL project's links to translation memories and terminologies as rows of
 * tbl_dictionaries, each holding a dictionary address and a dictionary type. Each method opens its
 * own connection, and values are placed in the SQL text through sqlLit. The translation memory
 * link is also held in tm__, which the get, add and remove methods keep in step with the table.
 * Removal matches an address with or without a port, and terminology removal also retries with
 * DNS-resolved host forms.
 */
using System;
using System.Net;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using static Telvinia.DbFactory.ExtDB;

namespace Telvinia.TE.DataSource
{
    public class ProjectPropsPG : ProjectPropsBase
    {
        private SessionIF s { get; }
        private PostgreSQLDataSource pg { get; }
        public TEMasterDBIF TEMaster { get { return pg.TEMaster; } }
        public ProjectPropsPG(SessionIF s, PostgreSQLDataSource pg)
        {
            this.s = s;
            this.pg = pg;
        }
        public override bool CanConTrm => true;
        /// <summary>
        /// The connection factory of the data source, used by each query in this class.
        /// </summary>
        internal protected DbFacIF dbf__ => pg.dbf__;

        /// <summary>
        /// Value for use inside a quoted SQL string literal
        /// </summary>
        private static string sqlLit(object v)
        {
            // Doubles single quotes so the value fits inside a '...' SQL literal; for example,
            // it's becomes it''s. A null value stays null.
            return v?.ToString().Replace("'", "''");
        }

        public override TranslationMemoryIF GetConnectedTranslationMemory()
        {
            using (var cn = dbf__.OpenConnection(false))
            {
                using (var cmd = ExtDB.CreateCommand(cn, "select * from tbl_dictionaries"))
                {
                    using (var rd = cmd.ExecuteReader())
                    {
                        // Every row is read. Each PGTM row replaces tm__, so with several the last
                        // one read wins, and with none tm__ keeps its earlier value.
                        while (rd.Read())
                        {
                            DictionaryType dt = rd["dictionarytype"].toDictType();
                            string name = rd["dictionary"].ToString();
                            if (dt == DictionaryType.PGTM)
                            {
                                tm__ = ActionsTM.getPGTM(s, name);
                            }
                        }
                    }
                }
            }
            return tm__;
        }

        public override TermiCollIF GetConnectedTerminologies()
        {
            TermiCollIF ret = new TermiColl();
            using (var cn = dbf__.OpenConnection(false))
            {
                using (var cmd = ExtDB.CreateCommand(cn, "select * from tbl_dictionaries"))
                {
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            DictionaryType dt = rd["dictionarytype"].toDictType();
                            string name = rd["dictionary"].ToString();
                            // Only the database name part of the stored address is used, and the
                            // terminology is built on this data source's TEMaster, so any stored
                            // server or port is ignored. The terminology is not opened here.
                            if (dt == DictionaryType.PGTerm)
                            {
                                // add termilogy
                                ret.Add(new PostgresDBTerminology(TEMaster,
                                    ExtFullDBAddress.GetDBFullAddress(name).dbname));
                            }
                        }
                    }
                }
            }
            return ret;
        }

        public override void AddTranslationMemoryConnection(TranslationMemoryIF tm)
        {
            if (!(tm is PostgresDBTranslationMemory))
            {
                throw new ArgumentException("only connection to postgres translation memory allowed");
            }
            using (var cn = dbf__.OpenConnection(false))
            {
                // The address is rebuilt from tm.Name as dbname@server:port, for example
                // tmdb@host:5432, with the type in dictionarytype.
                FullDBAddress db = ExtFullDBAddress.GetDBFullAddress(tm.Name);
                //insert a new dictionary connection
                string q = string.Format("insert into tbl_dictionaries " +
                "(dictionary, dictionarytype) values(" +
                "'{1}@{2}:{3}', '{0}');",
                    sqlLit(tm.Type),
                    sqlLit(db.dbname), sqlLit(db.server), sqlLit(db.port));
                try
                {
                    ExtDB.CreateCommand(cn, q).ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // A failed insert is wrapped in a DataSourceException and leaves tm__
                    // unchanged.
                    throw new DataSourceException(
                        "Could not add translation memory connection", ex);
                }
            }
            tm__ = tm;
        }

        public override void RemoveTranslationMemoryConnection(TranslationMemoryIF tm)
        {
            using (var cn = dbf__.OpenConnection(false))
            {
                FullDBAddress db = ExtFullDBAddress.GetDBFullAddress(tm.Name);
                // Matches the address stored either without or with a port, so both tmdb@host and
                // tmdb@host:5432 are removed.
                using (var cmd = ExtDB.CreateCommand(cn,
                    string.Format("delete from tbl_dictionaries " +
                    "where (dictionary='{0}@{1}' or dictionary='{0}@{1}:{2}') " +
                    "and dictionarytype='{3}'",
                        sqlLit(db.dbname), sqlLit(db.server), sqlLit(db.port), sqlLit(tm.Type.ToString()))))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            // tm__ is cleared even when no row matched.
            tm__ = null;
        }

        public override bool AddTerminologyConnection(TerminologyIF terminology)
        {
            using (var cn = dbf__.OpenConnection(false))
            {
                // Stores NameFull unchanged rather than a rebuilt address, and reports true.
                // Insert errors propagate from ExecuteNonQuery.
                using (var cmd = ExtDB.CreateCommand(cn,
                    "insert into tbl_dictionaries (dictionary, dictionarytype) " +
                    "values('{0}', '{1}')".exFmt(sqlLit(terminology.NameFull),
                        sqlLit(terminology.Type))))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return true;
        }

        public override bool RemoveTerminologyConnection(string fullname, DictionaryType type)
        {
            using (var cn = dbf__.OpenConnection(false))
            {
                FullDBAddress db = ExtFullDBAddress.GetDBFullAddress(fullname);
                string delQ = string.Format("delete from tbl_dictionaries " +
                    "where (dictionary='{0}@{1}' or " +
                    "dictionary='{0}@{1}:{2}') " +
                    "and dictionarytype='{3}'",
                        sqlLit(db.dbname), sqlLit(db.server), sqlLit(db.port), sqlLit(type.ToString()));
                using (var cmd = ExtDB.CreateCommand(cn, delQ))
                {
                    int delete = cmd.ExecuteNonQuery();
                    if (delete > 0) { return true; }
                    try
                    {
                        IPHostEntry entry = Dns.GetHostEntry(db.server);
                        delQ = string.Format("delete from tbl_dictionaries " +
                        "where (dictionary='{0}@{1}' or " +
                        "dictionary='{0}@{1}:{2}') " +
                        "and dictionarytype='{3}'",
                            sqlLit(db.dbname), sqlLit(entry.HostName), sqlLit(db.port), sqlLit(type.ToString()));
                        using (var cmdentry = ExtDB.CreateCommand(cn, delQ))
                        {
                            delete = cmdentry.ExecuteNonQuery();
                        }
                        if (delete > 0)
                        {
                            return true;
                        }
                        foreach (var a in entry.AddressList)
                        {
                            delQ = string.Format("delete from tbl_dictionaries " +
                            "where (dictionary='{0}@{1}' or " +
                            "dictionary='{0}@{1}:{2}') " +
                            "and dictionarytype='{3}'",
                                sqlLit(db.dbname), sqlLit(a.ToString()), sqlLit(db.port), sqlLit(type.ToString()));
                            using (var cmdadr = ExtDB.CreateCommand(cn, delQ))
                            {
                                delete = cmdadr.ExecuteNonQuery();
                            }
                            if (delete > 0)
                            {
                                return true;
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            return false;
        }
    }
}
