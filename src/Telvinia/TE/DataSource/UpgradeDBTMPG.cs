/*
 * Brings a PostgreSQL translation memory database up to the latest version. UpgradeDatabase reads
 * the stored version from tbl_info, or creates tbl_info as version 1 when it is missing, then runs
 * each later step in order through a falling-through switch. All steps share one transaction,
 * committed only after the version is set to LatestVersion, and they use the factory, master and
 * name of the owning PostgresDBTranslationMemory. Step 2 moves the flat tbl_translationmemory
 * table into separate text and entry tables and links entries to projects found through the meta
 * database.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Telvinia.TE.DataSource
{
    public class UpgradeDBTMPG
    {
        PostgresDBTranslationMemory tmif;
        /// <summary>
        /// These forward to the owning memory and are read at each use.
        /// </summary>
        DbFacIF dbf__ { get { return tmif.dbf__; } }
        TEMasterDBIF tem { get { return tmif.TEMaster; } }
        int latest { get { return tmif.LatestVersion; } }

        public UpgradeDBTMPG(PostgresDBTranslationMemory tmif)
        {
            this.tmif = tmif;
        }

        public void UpgradeDatabase(PrgSinkIF ps)
        {
            // The value -1 reaches the switch only when tbl_info itself stores -1.
            int initial = -1;

            using (var dba = dbf__.OpenConnection())
            {
                var tplt = dba.BeginTransaction();
                try
                {
                    // PostgreSQL returns count(*) as bigint, so the scalar is cast to long.
                    var sqlpg= "select count(*) from pg_tables where schemaname='public' and tablename='tbl_info';";
              if ( (long)ExtDB.CreateCommand(tplt, sqlpg).ExecuteScalar() == 0 )
                    {
                        // A database without tbl_info gets it created as version 1 and then goes
                        // through steps 2 to 5.
                        UpgradeToVersion1(tplt);
                        initial = 1;
                    }
                    else
                    {
                        var cmd = ExtDB.CreateCommand(tplt, @"select version from tbl_info");
                        initial = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // Each case runs its step and jumps to the next, so a database at version 3
                    // runs steps 4 and 5, and one at version 5 runs none; any other value, such as
                    // 0 or 6, throws and rolls back.
                    switch (initial)
                    {
                        case -1:
                            UpgradeToVersion1(tplt);
                            goto case 1;
                        case 1:
                            UpgradeToVersion2(tplt);
                            goto case 2;
                        case 2:
                            UpgradeToVersion3(tplt);
                            goto case 3;
                        case 3:
                            UpgradeToVersion4(tplt);
                            goto case 4;
                        case 4:
                            UpgradeToVersion5(tplt);
                            goto case 5;
                        case 5:
                            break;
                        default:
                            throw (new DataSourceException("Database upgrade failed. Unknown database version or version newer."));
                    }
                    // The version is set to LatestVersion after the last step, whatever steps ran.
                    var cmd1 = ExtDB.CreateCommand(tplt, string.Format("update tbl_info set version={0}",latest));
                    cmd1.ExecuteNonQuery();
                    tplt.Commit();
                }
                catch (Exception ex)
                {
                    // A failure in any step rolls back all steps, so the database keeps its old
                    // version and schema.
                    tplt.Rollback();
                    throw (new DataSourceException("Database upgrade failed.", ex));
                }
            }
        }

        private void UpgradeToVersion1(DbTransaction dba)
        {
            // tbl_info gets one row, which the later steps update without a where clause.
            ExtDB.CreateCommand(dba, @"create table tbl_info(infoid serial not NULL primary key,version integer,createdate timestamp with time zone,createusr character varying(255),changedate timestamp with time zone,changeusr character varying(255),languages character varying(255))").ExecuteNonQuery();

            var cmd = ExtDB.CreateCommand(dba, "insert into tbl_info (version,changedate,changeusr,createdate,createusr) values (:version,:changedate,:changeusr,:createdate,:createusr)");
            cmd.Parameters.Add(dbf__.CreateParameter("version", System.Data.DbType.Int32, (Int32)1));
            cmd.Parameters.Add(dbf__.CreateParameter("changedate", System.Data.DbType.DateTime, DateTime.Now));
            // Both the create and the change user are recorded as "Administrator".
            cmd.Parameters.Add(dbf__.CreateParameter("changeusr", System.Data.DbType.String, "Administrator"));
            cmd.Parameters.Add(dbf__.CreateParameter("createdate", System.Data.DbType.DateTime, DateTime.Now));
            cmd.Parameters.Add(dbf__.CreateParameter("createusr", System.Data.DbType.String, "Administrator"));
            cmd.ExecuteNonQuery();
        }

        private void UpgradeToVersion2(DbTransaction dba)
        {
            tmif.OnDataSourceWarning("message.ConvertTMDB", "2");

            // migrate meta

            // read migrate link information
            Dictionary<string, string> connections = new Dictionary<string, string>();
            // Project links can be found only when the meta_info database exists; otherwise every
            // entry gets the project "Unspecified".
            if (tem.DatabaseExists("meta_info"))
            {
                var alldbs = new List<string>();
                var metadb = ExtTEMasterDBIF.GetTelviniaDbFactoryMETA(tem);
                using (var con = metadb.OpenConnection())
                {
                    // Names of the translation databases that refer to this memory with reftype
                    // PGTM.
                    var cmd = ExtDB.CreateCommand(con, @"select dbname1 from tbl_refinfo where dbname2=:tm and reftype='PGTM'");
                    cmd.Parameters.Add(metadb.CreateParameter("tm", System.Data.DbType.String, tmif.DBName));
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            alldbs.Add(rdr[0].ToString());
                        }
                    }
                }

                foreach (var trnDbName in alldbs)
                {
                    using (var con = ExtTEMasterDBIF.GetTelviniaDbFactoryTrn(tem, trnDbName).OpenConnection())
                    {
                        var cmd = ExtDB.CreateCommand(con, "select sourcefilename from tbl_datasource");
                        using (var rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // Each source file name maps to the first translation database
                                // that lists it, as the database name, "@" and tem.ServerPort;
                                // later databases with the same file name are ignored.
                                if (!connections.ContainsKey(rdr[0].ToString()))
                                    connections.Add(rdr[0].ToString(), string.Format("{0}@{1}", trnDbName, tem.ServerPort));
                            }
                        }
                    }
                }
            }  // if 

            // read existing translation memory and extract languages
            var cmd2 = ExtDB.CreateCommand(dba, "select languages from tbl_info");
            // When tbl_info has no languages string, "de-DE" is assumed.
            var lngs = cmd2.ExecuteScalar() is string l ? l : "de-DE";
            var tmlang = CulFac.FromIETF(lngs, false);
            // Only the language part matters, since rows are split by the first two letters of
            // their culture.
            tmlang = tmlang.ToNeutralCulture;           // we might just pick the neutral culture here.

            var dicexisting = new Dictionary<int, object[]>();
            var ditranslations = new Dictionary<int, List<object[]>>();

            // Rows whose culture starts with the memory's language are source rows, keyed by their
            // first column; a repeated id raises a warning and is skipped.
            cmd2 = ExtDB.CreateCommand(dba, "select * from tbl_translationmemory where substr(culture, 1, 2)=:lng");
            cmd2.Parameters.Add(dbf__.CreateParameter("lng", System.Data.DbType.String, tmlang.LngStr));
            using (var rdr = cmd2.ExecuteReader())
            {
                while (rdr.Read())
                {
                    var val = rdr.GetInt32(0);
                    if (dicexisting.ContainsKey(val))
                    {
                        tmif.OnDataSourceWarning("message.ConvertTMDBMultiID", val);
                        continue;
                    }
                    var values = new Object[rdr.FieldCount];
                    rdr.GetValues(values);
                    dicexisting.Add(val, values);

                    ditranslations.Add(val, new List<object[]>());
                }
            }

            // All other rows are translations; each joins the source row with the same id, or
            // raises a warning and is dropped when there is none.
            cmd2 = ExtDB.CreateCommand(dba, "select * from tbl_translationmemory where substr(culture, 1, 2)<>:lng");
            cmd2.Parameters.Add(dbf__.CreateParameter("lng", System.Data.DbType.String, tmlang.LngStr));
            using (var rdr = cmd2.ExecuteReader())
            {
                while (rdr.Read())
                {
                    var val = rdr.GetInt32(0);
                    if (!ditranslations.ContainsKey(val))
                    {
                        tmif.OnDataSourceWarning("message.ConvertTMDBMissingID", val);
                        continue;
                    }
                    var values = new Object[rdr.FieldCount];
                    rdr.GetValues(values);
                    ditranslations[val].Add(values);
                }
            }

            // make 1:n mapping strings added to all
            var dicstrings = new Dictionary<string, List<int>>();      // list of ids referred by text
            // Source rows are grouped by their text (column 1), since several ids can hold the
            // same text.
            foreach (var kp in dicexisting)
            {
                var str = (string)kp.Value[1];
                if (!dicstrings.ContainsKey(str))
                    dicstrings.Add(str, new List<int>());
                dicstrings[str].Add(kp.Key);
            }

            // With ON DELETE CASCADE, deleting either text of an entry also deletes the entry.
            cmd2 = ExtDB.CreateCommand(dba, @"CREATE TABLE tbl_tm_texts
                (
                  id uuid NOT NULL PRIMARY KEY,
                  txt text NOT NULL,
                  culture character varying(15) NOT NULL
                );
                CREATE TABLE tbl_tm_entries
                (
	              id uuid NOT NULL PRIMARY KEY,
	              sourceid uuid NOT NULL REFERENCES tbl_tm_texts(id) ON DELETE CASCADE,
	              targetid uuid NOT NULL REFERENCES tbl_tm_texts(id) ON DELETE CASCADE,
	              groupid uuid NOT NULL,
	              projectname text,
                  isxml boolean,
                  istemporary boolean NOT NULL,
	              createdate timestamp with time zone,
                  createid text,
                  changedate timestamp with time zone,
                  changeid text
                );");
            cmd2.ExecuteNonQuery();

            foreach (var kp in dicstrings)
            {
                // One group id per distinct source text, shared by the entries from every id with
                // that text.
                var guid = Guid.NewGuid();

                // convert the ids referring to this string
                foreach (int id in kp.Value)
                {
                    // Each translation gets its own copy of the source text, a target text and an
                    // entry linking them: a source text under ids 3 and 7 with two and one
                    // translations gives three entries with one group id and six text rows. Source
                    // rows without translations produce nothing.
                    foreach (var vl in ditranslations[id])
                    {
                        var sourceTextId = Guid.NewGuid();
                        var targetTextId = Guid.NewGuid();
                        cmd2 = ExtDB.CreateCommand(dba, @"insert into tbl_tm_texts(id, txt, culture) values(:id,:txt,:culture)");
                        cmd2.Parameters.Add(dbf__.CreateParameter("id", System.Data.DbType.Guid, sourceTextId));
                        cmd2.Parameters.Add(dbf__.CreateParameter("txt", System.Data.DbType.String, kp.Key));
                        cmd2.Parameters.Add(dbf__.CreateParameter("culture", System.Data.DbType.String, tmlang.Name));
                        cmd2.ExecuteNonQuery();

                        cmd2 = ExtDB.CreateCommand(dba, @"insert into tbl_tm_texts(id, txt, culture) values(:id,:txt,:culture)");
                        cmd2.Parameters.Add(dbf__.CreateParameter("id", System.Data.DbType.Guid, targetTextId));
                        // Translation rows are read by position: 1 text, 2 culture, 3 XML flag, 4
                        // source file name, 5 and 6 create date and id, 7 and 8 change date and
                        // id.
                        cmd2.Parameters.Add(dbf__.CreateParameter("txt", System.Data.DbType.String, vl[1]));
                        cmd2.Parameters.Add(dbf__.CreateParameter("culture", System.Data.DbType.String, (string)vl[2]));
                        cmd2.ExecuteNonQuery();

                        cmd2 = ExtDB.CreateCommand(dba, @"insert into tbl_tm_entries(id, sourceid, targetid, groupid, projectname, isxml, istemporary, createdate, createid, changedate, changeid)values(:id,:sourceid,:targetid,:groupid,:project,:isxml,false,:createdate,:createid,:changedate,:changeid)");
                        cmd2.Parameters.Add(dbf__.CreateParameter("id", System.Data.DbType.Guid, Guid.NewGuid()));
                        cmd2.Parameters.Add(dbf__.CreateParameter("sourceid", System.Data.DbType.Guid, sourceTextId));
                        cmd2.Parameters.Add(dbf__.CreateParameter("targetid", System.Data.DbType.Guid, targetTextId));
                        cmd2.Parameters.Add(dbf__.CreateParameter("groupid", System.Data.DbType.Guid, guid));
                        // The project is the database link found for the row's source file name,
                        // otherwise "Unspecified".
                        if (connections.ContainsKey(vl[4].ToString()))
                            cmd2.Parameters.Add(dbf__.CreateParameter("project", System.Data.DbType.String, connections[vl[4].ToString()]));        // projects not guid based anymore ... its the same in metadata anyway
                        else
                            cmd2.Parameters.Add(dbf__.CreateParameter("project", System.Data.DbType.String, "Unspecified"));
                        cmd2.Parameters.Add(dbf__.CreateParameter("isxml", System.Data.DbType.Boolean, (bool)vl[3]));
                        // A missing create or change date becomes the current time.
                        if (vl[5] is DBNull)
                            cmd2.Parameters.Add(dbf__.CreateParameter("createdate", System.Data.DbType.DateTime, DateTime.Now));
                        else
                            cmd2.Parameters.Add(dbf__.CreateParameter("createdate", System.Data.DbType.DateTime, (DateTime)vl[5]));

                        cmd2.Parameters.Add(dbf__.CreateParameter("createid", System.Data.DbType.String, vl[6].ToString()));
                        if (vl[7] is DBNull)
                            cmd2.Parameters.Add(dbf__.CreateParameter("changedate", System.Data.DbType.DateTime, DateTime.Now));
                        else
                            cmd2.Parameters.Add(dbf__.CreateParameter("changedate", System.Data.DbType.DateTime, (DateTime)vl[7]));
                        cmd2.Parameters.Add(dbf__.CreateParameter("changeid", System.Data.DbType.String, vl[8].ToString()));
                        cmd2.ExecuteNonQuery();
                    }
                }
            }

            // The old table is dropped only after all its rows are copied, and the memory's
            // language is then stored as the neutral culture.
            cmd2 = ExtDB.CreateCommand(dba, @"drop table tbl_translationmemory");
            cmd2.ExecuteNonQuery();
            cmd2 = ExtDB.CreateCommand(dba, "update tbl_info set languages=:languages");
            cmd2.Parameters.Add(dbf__.CreateParameter("languages", System.Data.DbType.String, tmlang.Name));
            cmd2.ExecuteNonQuery();
        }

        private void UpgradeToVersion3(DbTransaction action)
        {
            // Gives every role full access to the three tables of the new schema.
            ExtDB.CreateCommand(action, @"GRANT ALL PRIVILEGES ON tbl_info TO public;
                GRANT ALL PRIVILEGES ON tbl_tm_texts TO public;
                GRANT ALL PRIVILEGES ON tbl_tm_entries TO public;").ExecuteNonQuery();
        }

        private void UpgradeToVersion4(DbTransaction dba)
        {
            ExtDB.CreateCommand(dba, "alter table tbl_tm_entries add contenttype text").ExecuteNonQuery();
            // The type comes from the XML flag, false giving Text and true giving WinCCFlex, so
            // both updates must run before isxml is dropped.
            ExtDB.CreateCommand(dba, "update tbl_tm_entries set contenttype='" + TEContentType.Text + "' where isxml=false").ExecuteNonQuery();
            ExtDB.CreateCommand(dba, "update tbl_tm_entries set contenttype='" + TEContentType.WinCCFlex + "' where isxml=true").ExecuteNonQuery();
            ExtDB.CreateCommand(dba, "alter table tbl_tm_entries drop isxml").ExecuteNonQuery();
        }

        private void UpgradeToVersion5(DbTransaction action)
        {
            // The existing tbl_info row gets a null dailyexportto.
            ExtDB.CreateCommand(action, "alter table tbl_info add dailyexportto character varying(255);").ExecuteNonQuery();
        }
    }
}
