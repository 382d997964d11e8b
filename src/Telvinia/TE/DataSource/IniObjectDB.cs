/*
 * Loads one user's key/value configuration from the tbl_userconfig table into the inherited
 * section store, and writes it back. The constructor reads every row for the given user and fills
 * sections through SetSectionValue. Save later replaces all of that user's rows inside a single
 * transaction: it deletes them and re-inserts each section/key pair from Sections. The username
 * captured at construction scopes both the read and the write.
 */
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Initialise the ini file with data from database.
    /// </summary>
    public class IniObjectDB : IniObject
    {
        readonly DbFacIF dbf__;
        private readonly string username;

        /// <summary>
        /// Reads the rows eagerly on its own connection, which is disposed before the constructor
        /// returns. A NULL in configsection, configkey or configvalue fails the string cast and
        /// aborts construction.
        /// </summary>
        public IniObjectDB(DbFacIF factory, string username)
        {
            dbf__ = factory;
            this.username = username;
            using (DbConnection conn = dbf__.OpenConnection(false))
            {
                DbCommand selSC = ExtDB.CreateCommand(conn, "select * from tbl_userconfig where username = :username");
                selSC.Parameters.Add(dbf__.CreateParameter("username", DbType.String, username));
                using (DbDataReader reader = selSC.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string section = (string)reader["configsection"];
                        string sectionkey = (string)reader["configkey"];
                        string sectionvalue = (string)reader["configvalue"];
                        SetSectionValue(section, sectionkey, sectionvalue);
                    }
                }
            }
        }

        public override void Save(bool quoted)
        {
            using (DbConnection conn = dbf__.OpenConnection(false))
            using (DbTransaction action = conn.BeginTransaction())
            {
                try
                {
                    // Deleting first and then inserting everything means keys removed from
                    // Sections also disappear from the table. If any insert fails, the rollback
                    // below keeps the previous rows.
                    DbCommand query = ExtDB.CreateCommand(action, "delete from tbl_userconfig where username = :username");
                    query.Parameters.Add(dbf__.CreateParameter("username", DbType.String, username));
                    query.ExecuteNonQuery();
                    query = ExtDB.CreateCommand(action, PGSQLConst.CMD_INSERT_USERCONFIG);
                    query.Parameters.Add(dbf__.CreateParameter("username", DbType.String));
                    query.Parameters.Add(dbf__.CreateParameter("section", DbType.String));
                    query.Parameters.Add(dbf__.CreateParameter("key", DbType.String));
                    query.Parameters.Add(dbf__.CreateParameter("value", DbType.String));
                    // One prepared insert is reused for every pair. Username is bound once because
                    // it is the same for all rows.
                    query.Prepare();
                    query.Parameters["username"].Value = username;
                    foreach (KeyValuePair<string, Dictionary<string, string>> section in Sections)
                    {
                        foreach (KeyValuePair<string, string> keyValuePair in section.Value)
                        {
                            query.Parameters["section"].Value = section.Key;
                            query.Parameters["key"].Value = keyValuePair.Key;
                            // With quoted set, a value abc is stored as 'abc', including the
                            // quotes. Otherwise the value is stored as is.
                            query.Parameters["value"].Value = quoted ? "\'" + keyValuePair.Value + "\'" : keyValuePair.Value;
                            query.ExecuteNonQuery();
                        }
                    }
                    action.Commit();
                }
                catch (Exception)
                {
                    action.Rollback();
                    throw;
                }
            }
        }

    }
}
