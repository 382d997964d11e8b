/*
 * Brings a PostgreSQL schema up to date by running numbered upgrade steps in order, starting after
 * the version stored in tbl_info. UpgradeDatabase reads that version and enters a goto chain at
 * the matching case; each step falls through to the next, so a database at version n runs every
 * step from n+1 onward. All steps share one transaction on one connection, which is committed only
 * after tbl_info.version is set to the data source's LatestVersion. Each step issues DDL and data
 * migration directly or runs SQL resource scripts through ScriptHandler. Any failure rolls the
 * whole chain back and is rethrown as a DataSourceException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Component;
using System.Data.Common;
using Telvinia.Resources;
using Telvinia.DbFactory;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public class UpgradeDBTrn
    {
        /// <summary>
        /// Supplies the connection factory read through dbf2 and LatestVersion, the value written
        /// to tbl_info when the chain finishes.
        /// </summary>
        private readonly PostgreSQLDataSource ds;
        private DbFacIF dbf2 => ds.dbf__;
        public const int CURRENT_DB_VERSION = 16;
        public const int INITIAL_VERSION = 15;

        public UpgradeDBTrn(PostgreSQLDataSource ds)
        {
            this.ds = ds;
        }
        public void UpgradeDatabase(PrgSinkIF ps)
        {
            using (DbConnection conn = dbf2.OpenConnection(false))
            {
                // Every step receives this one transaction, so a run is all-or-nothing: a failure
                // in step 12 also undoes steps 1 through 11 of the same run.
                DbTransaction action = conn.BeginTransaction();
                try
                {
                    // Example: a stored version of 13 enters case 13 and runs UpgradeToVersion14,
                    // then jumps to case 14 for UpgradeToVersion15. Case 15 then runs upTo16 and
                    // writes the version. A value of 0, 16 or higher, or anything else outside -1
                    // and 1 to 15, reaches default and throws.
                    switch (ExtDB.GetScalarInt2(action, $"select version from tbl_info"))
                    {
                        case -1: // command fail to produce result
                            UpgradeToVersion1(action);
                            goto case 1;
                        case 1:
                            UpgradeToVersion2(action);
                            goto case 2;
                        case 2:
                            UpgradeToVersion3(action);
                            goto case 3;
                        case 3:
                            UpgradeToVersion4(action);
                            goto case 4;
                        case 4:
                            UpgradeToVersion5(action);
                            goto case 5;
                        case 5:
                            UpgradeToVersion6(action);
                            goto case 6;
                        case 6:
                            UpgradeToVersion7(action);
                            goto case 7;
                        case 7:
                            UpgradeToVersion8(action);
                            goto case 8;
                        case 8:
                            UpgradeToVersion9(action);
                            goto case 9;
                        case 9:
                            UpgradeToVersion10(action);
                            goto case 10;
                        case 10:
                            UpgradeToVersion11(action);
                            goto case 11;
                        case 11:
                            UpgradeToVersion12(action);
                            goto case 12;
                        case 12:
                            UpgradeToVersion13(action);
                            goto case 13;
                        case 13:
                            UpgradeToVersion14(action);
                            goto case 14;
                        case 14:
                            UpgradeToVersion15(action);
                            goto case 15;
                        case 15:
                            upTo16(action);
                            // The version is written only here, once, after the last step. No
                            // earlier step updates tbl_info.version, so a failed run leaves the
                            // old number in place after the rollback.
                            ExtDB.CreateCommand(action, $"update tbl_info set version=" + ds.LatestVersion).ExecuteNonQuery();
                            break;
                        default:
                            // Thrown inside the try, so the catch below rolls back and wraps it in
                            // a second DataSourceException with this one as the inner exception.
                            throw new DataSourceException("Database upgrade failed. Unknown database version or version newer.");
                    }
                    action.Commit();
                }
                catch (Exception ex)
                {
                    action.Rollback();
                    throw new DataSourceException("Database upgrade failed.", ex);
                }
            }
        }

        private void UpgradeToVersion1(DbTransaction action)
        {
            // Adds the version column that later runs read at the top of UpgradeDatabase.
            ExtDB.CreateCommand(action, "alter table tbl_info add version integer").ExecuteNonQuery();
            // PostgreSQL's count(*) returns bigint, hence the cast to long. An empty tbl_info gets
            // default properties written with LatestVersion, and the chain still continues through
            // every later step.
            if ((long)ExtDB.CreateCommand(action, "select count(*) from tbl_info").ExecuteScalar() == 0)
                AdaDBDS.I.CreateDefaultDBProperties(dbf2, action, ds.LatestVersion);
        }

        private void UpgradeToVersion2(DbTransaction dba)
        {
            // Adds editstate to translations with default NotEdited. It is registered in
            // tbl_column_definitions as a visible, writable, non-unique String column with the
            // same default.
            ExtDB.CreateCommand(dba, "alter table tbl_translation add editstate character varying(50) default 'NotEdited';"
                ).ExecuteNonQuery();
            ExtDB.CreateCommand(dba, "insert into tbl_column_definitions (columnname, sourcetable , readonly, visible, columntype, displayname, xmlexportfield, defaultvalue, isunique) values('editstate','tbl_translation',false,true,'String','editstate','','NotEdited',false);").ExecuteNonQuery();
            ScriptHandler.ExecuteScript("SQLUpdateScripts",
                "V1toV2ChangeLogTrigger.sql", dba);
            // The primary key of tbl_dictionaries is dropped and recreated so that it spans both
            // dictionary and dictionarytype.
            ExtDB.CreateCommand(dba, "ALTER TABLE tbl_dictionaries DROP CONSTRAINT pk_tbl_dictionaries;").ExecuteNonQuery();
            ExtDB.CreateCommand(dba, "ALTER TABLE tbl_dictionaries ADD CONSTRAINT pk_tbl_dictionaries PRIMARY KEY (dictionary, dictionarytype);").ExecuteNonQuery();
        }

        private void UpgradeToVersion3(DbTransaction dba)
        {
            // This step and the next each run a single update script inside the shared
            // transaction.
            ScriptHandler.ExecuteScript("SQLUpdateScripts", "V2toV3contains_term.sql", dba);
        }

        private void UpgradeToVersion4(DbTransaction dba)
        {
            ScriptHandler.ExecuteScript("SQLUpdateScripts", "V3toV4ContextInformation.sql", dba);
        }

        private void UpgradeToVersion5(DbTransaction dba)
        {
            // tbl_connectedclients is dropped and rebuilt from the creation script rather than
            // altered, so any rows it held are discarded.
            ExtDB.CreateCommand(dba, "drop table tbl_connectedclients;").ExecuteNonQuery();
            ScriptHandler.ExecuteScript("SQLCreateDB", "030 tbl_connectedclients.sql", dba);
            // createtrigger is called only after the 130 script has run in this transaction. It
            // attaches the change-log trigger to tbl_translation and tbl_translation_header.
            ScriptHandler.ExecuteScript("SQLCreateDB", "130 createChangeLogTrigger.sql", dba);
            ExtDB.CreateCommand(dba, "select createtrigger('tbl_translation'); select createtrigger('tbl_translation_header');").ExecuteNonQuery();
            ScriptHandler.ExecuteScript("SQLCreateDB", "139 RemoveNotConnectedUsers.sql", dba);
            ScriptHandler.ExecuteScript("SQLCreateDB", "140 NewUserLogin.sql", dba);
        }

        private void UpgradeToVersion6(DbTransaction dba)
        {
            // The cascade also removes the triggers that depend on these two functions. They are
            // recreated just below from the 130 script, the same sequence UpgradeToVersion5 and
            // UpgradeToVersion12 use.
            ExtDB.CreateCommand(dba, "drop function tbl_translation_tup() cascade;" +
                @"drop function tbl_translation_header_tup() cascade;").ExecuteNonQuery();
            ScriptHandler.ExecuteScript("SQLCreateDB", "130 createChangeLogTrigger.sql", dba);
            ExtDB.CreateCommand(dba, "select createtrigger('tbl_translation'); select createtrigger('tbl_translation_header');").ExecuteNonQuery();
        }

        private void UpgradeToVersion7(DbTransaction dba)
        {
            // The old rows are read through the factory with exFill, not through dba. The read
            // happens before sourcefiledata and sourcefilecrc are dropped further down, so the
            // file data can still be copied out.
            DataTable ddResult = ExtDB.exFill(dbf2, "select * from tbl_datasource");
            DbCommand createSC = ExtDB.CreateCommand(dba,
                "CREATE TABLE tbl_datasource_files ( id serial NOT NULL, datasource_id integer NOT NULL, " +
                "sourcefiledata bytea, filename character varying(1000), sourcefilecrc bigint, " +
                "CONSTRAINT pk_tbl_datasource_files PRIMARY KEY (id) ) WITH ( OIDS=FALSE ); " +
                "ALTER TABLE tbl_datasource OWNER TO postgres;");
            createSC.ExecuteNonQuery();
            // Each tbl_datasource row becomes one tbl_datasource_files row whose datasource_id is
            // the old id, carrying that row's file bytes, file name and CRC.
            foreach (DataRow r in ddResult.Rows)
            {
                DbCommand insTSC = ExtDB.CreateCommand(dba, "INSERT INTO tbl_datasource_files ( datasource_id, sourcefiledata, filename, sourcefilecrc) " +
                                                                "VALUES (:datasource_id, :sourcefiledata, :filename, :sourcefilecrc)");
                insTSC.Parameters.Add(dbf2.CreateParameter("datasource_id", DbType.Int32, r["id"]));
                insTSC.Parameters.Add(dbf2.CreateParameter("sourcefiledata", DbType.Binary, r["sourcefiledata"]));
                insTSC.Parameters.Add(dbf2.CreateParameter("filename", DbType.String, r["sourcefilename"]));
                insTSC.Parameters.Add(dbf2.CreateParameter("sourcefilecrc", DbType.Int64, r["sourcefilecrc"]));
                insTSC.ExecuteNonQuery();
            }
            // Dropped only after every row has been copied. sourcefilename stays on
            // tbl_datasource.
            DbCommand dropSourceFileColumns = ExtDB.CreateCommand(dba,
                "ALTER TABLE ONLY tbl_datasource DROP COLUMN sourcefiledata CASCADE; " +
                "ALTER TABLE ONLY tbl_datasource DROP COLUMN  sourcefilecrc CASCADE;");
            dropSourceFileColumns.ExecuteNonQuery();
        }

        private void UpgradeToVersion8(DbTransaction dba)
        {
            // The font and length tables are created from the SQLCreateDB script set.
            ScriptHandler.ExecuteScript("SQLCreateDB", "095 tbl_fontinfo.sql", dba);
            ScriptHandler.ExecuteScript("SQLCreateDB", "096 tbl_lengthinfo.sql", dba);
            // Because the new column is not null with a default, every existing tbl_expand row
            // gets false.
            DbCommand addIsAmbiguous = ExtDB.CreateCommand(dba, "alter table tbl_expand add isambiguous boolean not null default false");
            addIsAmbiguous.ExecuteNonQuery();
        }

        private void UpgradeToVersion9(DbTransaction dba)
        {
            // Each of these 11 tables gets a _rev snapshot table below.
            List<string> tables = new List<string>();

            tables.Add("tbl_column_definitions");
            tables.Add("tbl_contextinformation");
            tables.Add("tbl_cultures");
            tables.Add("tbl_datasource");
            tables.Add("tbl_datasource_files");
            tables.Add("tbl_expand");
            tables.Add("tbl_fontinfo");
            tables.Add("tbl_lengthinfo");
            tables.Add("tbl_translation");
            tables.Add("tbl_translation_contextinfo");
            tables.Add("tbl_translation_header");

            // tbl_revisions has to exist before the loop because every _rev table references it.
            ExtDB.CreateCommand(dba, @"CREATE TABLE tbl_revisions (
	                id uuid NOT NULL PRIMARY KEY,
	                revision integer NOT NULL,
	                parent_rev uuid,
                    comment text,
                    createusr text,
                    createdate timestamp with time zone,
                    changeusr text,
                    changedate timestamp with time zone
                  );").ExecuteNonQuery();
            foreach (string table in tables)
            {
                // LIKE copies the live table's column definitions. For example, tbl_expand_rev
                // gets the same columns as tbl_expand, plus rev_id. On delete cascade removes a
                // revision's snapshot rows when its tbl_revisions row is deleted.
                ExtDB.CreateCommand(dba, $"create table {table}_rev (like {table}) with (oids=false);").ExecuteNonQuery();
                ExtDB.CreateCommand(dba, $"alter table {table}_rev add rev_id uuid not null references tbl_revisions on delete cascade").ExecuteNonQuery();
            }
            // changed_from_currentrevision defaults to true, so existing tbl_info rows start out
            // marked as changed.
            ExtDB.CreateCommand(dba, $"alter table tbl_info add currentrevision integer").ExecuteNonQuery();
            ExtDB.CreateCommand(dba, $"alter table tbl_info add changed_from_currentrevision boolean NOT NULL DEFAULT true").ExecuteNonQuery();
        }

        private void UpgradeToVersion10(DbTransaction dba)
        {
            // Grants full privileges to public on the live tables and on the revision tables
            // created in UpgradeToVersion9, which must therefore have run first.
            ExtDB.CreateCommand(dba, @"GRANT ALL PRIVILEGES ON tbl_contextinformation_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_translation_contextinfo_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_translation_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_translation_header_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_lengthinfo_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_fontinfo_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_expand_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_datasource_files_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_datasource_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_cultures_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_column_definitions_rev TO public;
                GRANT ALL PRIVILEGES ON tbl_revisions TO public;
                GRANT ALL PRIVILEGES ON tbl_contextinformation TO public;
                GRANT ALL PRIVILEGES ON tbl_translation_contextinfo TO public;
                GRANT ALL PRIVILEGES ON tbl_userconfig TO public;
                GRANT ALL PRIVILEGES ON tbl_dictionaries TO public;
                GRANT ALL PRIVILEGES ON tbl_translation TO public;
                GRANT ALL PRIVILEGES ON tbl_translation_header TO public;
                GRANT ALL PRIVILEGES ON tbl_lengthinfo TO public;
                GRANT ALL PRIVILEGES ON tbl_fontinfo TO public;
                GRANT ALL PRIVILEGES ON tbl_rowlock TO public;
                GRANT ALL PRIVILEGES ON tbl_history TO public;
                GRANT ALL PRIVILEGES ON tbl_expand TO public;
                GRANT ALL PRIVILEGES ON tbl_datasource_files TO public;
                GRANT ALL PRIVILEGES ON tbl_datasource TO public;
                GRANT ALL PRIVILEGES ON tbl_cultures TO public;
                GRANT ALL PRIVILEGES ON tbl_connectedclients TO public;
                GRANT ALL PRIVILEGES ON tbl_column_definitions TO public;
                GRANT ALL PRIVILEGES ON tbl_info TO public;
                GRANT ALL PRIVILEGES ON tbl_changelog TO public;").ExecuteNonQuery();
            // tbl_users and tbl_groups are dropped without migrating any of their data.
            ExtDB.CreateCommand(dba, @"drop table tbl_users;
                  drop table tbl_groups;").ExecuteNonQuery();
        }

        private void UpgradeToVersion11(DbTransaction dba)
        {
            // Adds contenttype to translation headers and their revision snapshots, classifying
            // each header as WinCCFlex or Text. It then registers the column in
            // tbl_column_definitions and, for every revision, in tbl_column_definitions_rev.
            DbCommand readSC = ExtDB.CreateCommand(dba, "select * from tbl_cultures");
            string cultureCompression = "";
            string culture = "";
            using (DbDataReader r = readSC.ExecuteReader())
            {
                while (r.Read())
                {
                    // culture takes the first non-empty value found, replaceculture before
                    // culture, and then stays fixed. cultureCompression is overwritten by each row
                    // with compression true, so the last such row wins. Example: rows (de, '',
                    // false) and (en, en-US, true) give culture de and cultureCompression en-US.
                    if (culture == "") culture = r["replaceculture"].ToString();
                    if (culture == "") culture = r["culture"].ToString();
                    if ((bool)r["compression"])
                    {
                        cultureCompression = r["replaceculture"].ToString();
                        if (cultureCompression == "") cultureCompression = r["culture"].ToString();
                    }
                }
            }
            // With no compressed culture, the first culture found is used instead. With an empty
            // tbl_cultures, both stay empty and the query below filters on an empty culture
            // string.
            if (cultureCompression == "") cultureCompression = culture;
            
            readSC = ExtDB.CreateCommand(dba, @"alter table tbl_translation_header add contenttype text");
            readSC.ExecuteNonQuery();

            //parse types
            List<(int, TEContentType)> toParse = new List<(int, TEContentType)>();

            // The where clause on tt.culture keeps only headers that have a translation in the
            // chosen culture. Headers without one return no row here and keep a NULL contenttype.
            readSC = ExtDB.CreateCommand(dba, @"select tth.id, tt.txt, td.applicationtype from tbl_translation_header tth
                    left join tbl_datasource td on td.id=tth.sourcefileid
                    left join tbl_translation tt on tt.tid=tth.id
                    where tt.culture=:culture");
            readSC.Parameters.Add(dbf2.CreateParameter("culture", DbType.String, cultureCompression));

            using (DbDataReader r = readSC.ExecuteReader())
            {
                while (r.Read())
                {
                    string tstring = r["txt"].ToString();
                    string appType = r["applicationtype"].ToString();
                    // WinCCFlex requires both conditions: one of the three listed application
                    // types, and text that StartsEndsWithTextTag accepts. Everything else is Text,
                    // including a NULL txt, which ToString turns into an empty string.
                    if ((appType == ApplicationType.DIOConfiguration.ToString()
                    || appType == ApplicationType.FormsDesignerXml.ToString()
                    || appType == ApplicationType.VaSiSDRControlFile.ToString())
                    && StringOpsXML.StartsEndsWithTextTag(tstring))
                    {
                        toParse.Add((Convert.ToInt32(r["id"]), TEContentType.WinCCFlex));
                    }
                    else
                    {
                        toParse.Add((Convert.ToInt32(r["id"]), TEContentType.Text));
                    }
                }
            }

            // The updates run only after the reader is disposed, which is why the pairs were first
            // collected into toParse. One prepared command is reused for every header.
            readSC = ExtDB.CreateCommand(dba, "update tbl_translation_header set contenttype=:contenttype where id=:id");
            readSC.Parameters.Add(dbf2.CreateParameter("id", DbType.Int32));
            readSC.Parameters.Add(dbf2.CreateParameter("contenttype", DbType.String));
            readSC.Prepare();
            foreach ((int id, TEContentType contenttype) in toParse)
            {
                readSC.Parameters["id"].Value = id;
                readSC.Parameters["contenttype"].Value = contenttype.ToString();
                readSC.ExecuteNonQuery();
            }
            readSC = ExtDB.CreateCommand(dba, @"alter table tbl_translation_header_rev add contenttype text");
            readSC.ExecuteNonQuery();

            //parse types
            List<(int, object, TEContentType)> toParseRev = new List<(int, object, TEContentType)>();

            // For snapshots, the culture comes per revision and source file from tbl_cultures_rev
            // rows with compression true, not from the single culture chosen above. Every join
            // also matches rev_id, so rows from different revisions never mix.
            readSC = ExtDB.CreateCommand(dba, $@"select tth.id, tt.txt, td.applicationtype,tth.rev_id from tbl_translation_header_rev tth
                    left join tbl_datasource_rev td on td.id=tth.sourcefileid and td.rev_id=tth.rev_id
                    left join tbl_translation_rev tt on tt.tid=tth.id and tt.rev_id=tth.rev_id
                    left join tbl_cultures_rev tc on tth.sourcefileid=tc.sourcefileid and tc.rev_id=tth.rev_id
                    where tc.compression=true and tc.culture=tt.culture");
            using (DbDataReader r = readSC.ExecuteReader())
            {
                while (r.Read())
                {
                    string tstring = r["txt"].ToString();
                    string appType = r["applicationtype"].ToString();
                    if ((appType == ApplicationType.DIOConfiguration.ToString()
                    || appType == ApplicationType.FormsDesignerXml.ToString()
                    || appType == ApplicationType.VaSiSDRControlFile.ToString())
                    && StringOpsXML.StartsEndsWithTextTag(tstring))
                    {
                        // rev_id is kept as an object and later passed back unchanged as the revid
                        // parameter.
                        toParseRev.Add(((int)r["id"], r["rev_id"], TEContentType.WinCCFlex));
                    }
                    else
                    {
                        toParseRev.Add(((int)r["id"], r["rev_id"], TEContentType.Text));
                    }
                }
            }

            readSC = ExtDB.CreateCommand(dba, "update tbl_translation_header_rev set contenttype=:contenttype where id=:id and rev_id=:revid");
            readSC.Parameters.Add(dbf2.CreateParameter("id", DbType.Int32));
            readSC.Parameters.Add(dbf2.CreateParameter("revid", DbType.Guid));
            readSC.Parameters.Add(dbf2.CreateParameter("contenttype", DbType.String));
            readSC.Prepare();
            foreach ((int id, object rev_id, TEContentType contenttype) in toParseRev)
            {
                readSC.Parameters["id"].Value = id;
                readSC.Parameters["revid"].Value = rev_id;
                readSC.Parameters["contenttype"].Value = contenttype.ToString();
                readSC.ExecuteNonQuery();
            }

            //update col defs
            List<Guid> ids = new List<Guid>();
            // Revision ids are collected first so that one column-definition row can be inserted
            // into tbl_column_definitions_rev for each existing revision.
            readSC = ExtDB.CreateCommand(dba, "select id from tbl_revisions");
            using (DbDataReader r = readSC.ExecuteReader())
            {
                while (r.Read())
                {
                    ids.Add((Guid)r["id"]);
                }
            }

            // Registers contenttype as hidden, writable and non-unique. DbType.String is formatted
            // into the text as its name, String.
            readSC = ExtDB.CreateCommand(dba, string.Format("insert into tbl_column_definitions (columnname, sourcetable , readonly, visible, columntype, displayname, xmlexportfield, defaultvalue, isunique) values ('{0}', '{1}', {2}, {3}, '{4}', '{5}', '{6}', '{7}', '{8}');",
                    "contenttype", "tbl_translation_header", false, false, DbType.String, "contenttype", "", "", false));
            readSC.ExecuteNonQuery();

            // A fresh command is built for each revision; the values are identical and only revid
            // differs.
            foreach (Guid id in ids)
            {
                readSC = ExtDB.CreateCommand(dba, string.Format("insert into tbl_column_definitions_rev (columnname, sourcetable , readonly, visible, columntype, displayname, xmlexportfield, defaultvalue, isunique, rev_id)" +
                    "values ('{0}', '{1}', {2}, {3}, '{4}', '{5}', '{6}', '{7}', '{8}', :revid);", "contenttype", "tbl_translation_header", false, false, DbType.String, "contenttype", "", "", false));
                readSC.Parameters.Add(dbf2.CreateParameter("revid", DbType.Guid, id));
                readSC.ExecuteNonQuery();
            }
        }

        private void UpgradeToVersion12(DbTransaction dba)
        {
            // Runs the V11toV12 script, then reinstalls the change-log trigger function and
            // reattaches it to both translation tables.
            ScriptHandler.ExecuteScript("SQLUpdateScripts", "V11toV12.sql", dba);
            ScriptHandler.ExecuteScript("SQLCreateDB", "130 createChangeLogTrigger.sql", dba);
            ExtDB.CreateCommand(dba, "select createtrigger('tbl_translation'); select createtrigger('tbl_translation_header');").ExecuteNonQuery();
        }

        private void UpgradeToVersion13(DbTransaction dba)
        {
            ScriptHandler.ExecuteScript("SQLUpdateScripts", "V12toV13.sql", dba);
        }

        private void UpgradeToVersion14(DbTransaction dba)
        {
            // Adds the dailyexportto column to tbl_info; existing rows get NULL.
            ExtDB.CreateCommand(dba, $@"alter table tbl_info add dailyexportto character varying(255);").ExecuteNonQuery();
        }

        private void UpgradeToVersion15(DbTransaction dba)
        {
            // In PostgreSQL a failed statement aborts the whole transaction. The savepoint lets a
            // failure here be undone on its own, so the shared upgrade transaction can continue.
            ExtDB.CreateCommand(dba, "savepoint v15").ExecuteNonQuery();
            try
            {
                // contains_term matches case-insensitively. A term containing any of the listed
                // punctuation characters is matched as a plain substring with % escaped, so a.b
                // matches xa.by. Otherwise the term must stand as a word, optionally with digits
                // attached, so abc matches 12abc3 but not abcd.
                ExtDB.CreateCommand(dba, @"
CREATE OR REPLACE FUNCTION contains_term(sentence text, term text)
RETURNS boolean AS
$BODY$
BEGIN
IF term ~ E'[\\]\\[,.;:#+*~?$%&/()}{]' THEN
   RETURN lower(sentence) LIKE '%'||lower(replace(term, '%', E'\\%'))||'%';
ELSE
   RETURN lower(sentence) ~ (E'\\y\\d*'||lower(term)||E'\\d*\\y');
END IF;
END;
$BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;
				").ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Returns to the state before the failed CREATE FUNCTION, then retries after first
                // creating the plpgsql language.
                ExtDB.CreateCommand(dba, "rollback to savepoint v15").ExecuteNonQuery();
                ExtDB.CreateCommand(dba, @"
CREATE LANGUAGE plpgsql;
CREATE OR REPLACE FUNCTION contains_term(sentence text, term text)
RETURNS boolean AS
$BODY$
BEGIN
IF term ~ E'[\\]\\[,.;:#+*~?$%&/()}{]' THEN
   RETURN lower(sentence) LIKE '%'||lower(replace(term, '%', E'\\%'))||'%';
ELSE
   RETURN lower(sentence) ~ (E'\\y\\d*'||lower(term)||E'\\d*\\y');
END IF;
END;
$BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;
				").ExecuteNonQuery();
            }
        }
        private void upTo16(DbTransaction dba)
        {
            // Delegates the last step to PGTrnUpgradeTo16 on the same transaction, passing null as
            // the first argument.
            new PGTrnUpgradeTo16().upGrade(null, dba);
        }
    }
}
