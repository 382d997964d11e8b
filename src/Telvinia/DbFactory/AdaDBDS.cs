/*
 * Stores and reads a translation project in a PostgreSQL database. PrepareDatabase builds the
 * schema once, fills column metadata and the single tbl_info properties row, and the other methods
 * read and write fonts, length limits, revisions, cultures, properties and source files. Most of
 * the code deals with compression groups in tbl_expand: each row's fullid points at the compressid
 * of its group, and the member whose fullid equals compressid is the reference row. The select
 * builders produce SQL text that getNewRowsID, getNewRowsCID and getNewRows2a run, turning each
 * result row into a DataRow. Callers pass in their own connection or transaction, or a factory the
 * method opens a connection from.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.DbFactory
{
    public class AdaDBDS : AdaDB
    {
        #region var def

        /// <summary>
        /// The only instance. The constructor is private, so all callers share this object.
        /// </summary>
        public static AdaDBDS I= new AdaDBDS();

        #endregion

        #region constructors
        AdaDBDS()
        {
        }
        #endregion

        #region constants
        const string CMD_INSERT_DATASOURCE_FILES =
@"insert into tbl_datasource_files (sourcefiledata, filename, sourcefilecrc, datasource_id) values(:sourcefiledata, :filename, :sourcefilecrc, :datasource_id)";

        #endregion

        #region methods

        /// <summary>
        /// Does nothing when public.tbl_info already exists, so it is safe to call on a database
        /// that is already set up. Otherwise it runs the creation scripts and seeds metadata inside
        /// one transaction.
        /// </summary>
        public void PrepareDatabase( DbFacIF dbf, int version, string backup = null )
        {
            using (var dbc = dbf.OpenConnection())
            {
                try
                {
                    // count(*) comes back as a boxed long, so it is cast to long before comparing.
                    // A count of exactly 1 means the schema is already there.
                    if ((long)ExtDB.CreateCommand(dbc, "select count(*) from pg_tables where schemaname='public' and tablename='tbl_info'").ExecuteScalar() ==  1)
                        return;
                }
                catch (DbException e)
                {
                    ErrorManager.Write("Error during empty check.", e);
                    throw new DataSourceException("Could not create database", e);
                }

                // A new database may not have plpgsql yet, and the trigger function called below
                // needs it, so the language is created first when it is missing.
                if (ExtDB.GetScalarInt2(dbc, "select count (*) from pg_language where lanname='plpgsql';") == 0)
                    ExtDB.CreateCommand(dbc, "CREATE LANGUAGE plpgsql;").ExecuteNonQuery();
                
                var cmds = AdaDB.getScripts("SQLCreateDB", backup);

                using (var dba = dbc.BeginTransaction())
                {
                    // Read once, so every seeded createdate and changedate default below holds the
                    // same timestamp.
                    var createdate = System.DateTime.Now;
                    // Runs before the try, so a failure in the scripts reaches the caller as is,
                    // not wrapped in DataSourceException.
                    AdaDB.ExScriptsS(dba, cmds);
                    try
                    {
                        // The database function createtrigger must already exist at this point. It
                        // is called once for each of the two translation tables.
                        ExtDB.CreateCommand(dba, "select createtrigger('tbl_translation'); select createtrigger('tbl_translation_header');").ExecuteNonQuery();

                        // The header's id column is the only seeded column marked unique. lineno
                        // is the only seeded read-only column.
                        InsertColumnDefinition(dba, "id", "tbl_translation_header", false, DbType.Int32, "id", "", 0, true);
                        InsertColumnDefinition(dba, "lineno", "tbl_translation_header", true, DbType.Int32, "lineno", "", 0, true);
                        InsertColumnDefinition(dba, "translatable", "tbl_translation_header", false, DbType.Boolean, "translatable", "", true, false);
                        InsertColumnDefinition(dba, "contenttype", "tbl_translation_header", false, DbType.String, "contenttype", "", "", false);
                        InsertColumnDefinition(dba, "createdate", "tbl_translation_header", false, DbType.DateTime, "Create Date", "", createdate, false);
                        InsertColumnDefinition(dba, "changedate", "tbl_translation_header", false, DbType.DateTime, "Change Date", "", createdate, false);
                        InsertColumnDefinition(dba, "createusr", "tbl_translation_header", false, DbType.String, "Create User", "", "", false);
                        InsertColumnDefinition(dba, "changeusr", "tbl_translation_header", false, DbType.String, "Change User", "", "", false);

                        InsertColumnDefinition(dba, "tid", "tbl_translation", false, DbType.Int32, "id", "", 0, false);
                        InsertColumnDefinition(dba, "culture", "tbl_translation", false, DbType.String, "Culture", "", "de-DE", false);
                        InsertColumnDefinition(dba, "txt", "tbl_translation", false, DbType.String, "Text", "", "", false);
                        InsertColumnDefinition(dba, "createdate", "tbl_translation", false, DbType.DateTime, "Create Date", "", createdate, false);
                        InsertColumnDefinition(dba, "changedate", "tbl_translation", false, DbType.DateTime, "Change Date", "", createdate, false);
                        InsertColumnDefinition(dba, "createusr", "tbl_translation", false, DbType.String, "Create User", "", "", false);
                        InsertColumnDefinition(dba, "changeusr", "tbl_translation", false, DbType.String, "Change User", "", "", false);
                        InsertColumnDefinition(dba, "editstate", "tbl_translation", false, DbType.String, "Edit State", "editstate", "NotEdited", false);
                        InsertColumnDefinition(dba, "customflags", "tbl_translation", false, DbType.Int64, "Custom Flags", "customflags", 0, false);

                        // Clears any client registrations left in the new schema, so the database
                        // starts with no connected clients.
                        ExtDB.CreateCommand(dba, "delete from tbl_connectedclients").ExecuteNonQuery();

                        // Writes the initial tbl_info row in the same transaction, so that row and
                        // the metadata are either both committed or both rolled back.
                        CreateDefaultDBProperties( dbf, dba, version );

                        dba.Commit();
                    }
                    catch (DbException e)
                    {
                        // Rolls back the scripts, the column rows and the tbl_info row together,
                        // so a failed setup leaves no half-built schema in the transaction.
                        dba.Rollback();
                        ErrorManager.Write("Error during column definition.", e);
                        throw new DataSourceException("Could not create database", e);
                    }
                }
            }
        }

        /// <summary>
        /// This overload reads inside the caller's transaction, so it sees rows the transaction has
        /// not committed yet.
        /// </summary>
        public List<ColDef> getTranslationColumns( DbTransaction dba )
        {
            using (var cmd = ExtDB.CreateCommand(dba, "select * from tbl_column_definitions"))
            using (var rd = cmd.ExecuteReader())
                return ReadTrnCols(rd);
        }

        /// <summary>
        /// This overload opens and closes its own connection.
        /// </summary>
        public List<ColDef> getTranslationColumns(DbFacIF dbf__)
        {
            using (var dbc = dbf__.OpenConnection())
            using (var cmd = ExtDB.CreateCommand(dbc, "select * from tbl_column_definitions"))
            using (var rd = cmd.ExecuteReader())
                return ReadTrnCols(rd);
        }

        /// <summary>
        /// Turns each row of tbl_column_definitions into a ColDef, in reader order. The string
        /// columns and isunique must not be NULL, because casting DBNull throws
        /// InvalidCastException.
        /// </summary>
        public List<ColDef> ReadTrnCols(DbDataReader dr)
        {
            var colDef = new List<ColDef>();
            while (dr.Read())
                colDef.Add(new ColDef(
                    (string)dr["columnname"],
                    ColDef.TblToEnum((string)dr["sourcetable"]),
                    (string)dr["displayname"],
                    (string)dr["xmlexportfield"],
                    dr["defaultvalue"],
                    (bool?)dr["isunique"]
                    ));
            return colDef;
        }

        /// <summary>
        /// Inserts the default properties row: empty text fields, not finished, the given version,
        /// and Administrator as both create and change user. Each of the two dates reads the clock
        /// separately.
        /// </summary>
        public void CreateDefaultDBProperties( DbFacIF dbf, DbTransaction dba, int version )
        {
            var dbc = ExtDB.CreateCommand( dba, "insert into tbl_info (art,kundennr,orgname,statefinished,projektnr,languages,projecttype,version,createdate,changedate,createusr,changeusr) values (:art,:kundennr,:orgname,:statefinished,:projektnr,:languages,:projecttype,:version,:createdate,:changedate,:createusr,:changeusr)" );
            dbc.Parameters.Add( dbf.CreateParameter("art", DbType.String, "" ) );
            dbc.Parameters.Add( dbf.CreateParameter("kundennr", DbType.String, "" ) );
            dbc.Parameters.Add( dbf.CreateParameter("orgname", DbType.String, "" ) );
            dbc.Parameters.Add( dbf.CreateParameter("statefinished", DbType.Boolean, false ) );
            dbc.Parameters.Add( dbf.CreateParameter("projektnr", DbType.String, "" ) );
            dbc.Parameters.Add( dbf.CreateParameter("languages", DbType.String, "" ) );
            dbc.Parameters.Add( dbf.CreateParameter("projecttype", DbType.String, "" ) );
            dbc.Parameters.Add( dbf.CreateParameter("version", DbType.Int32, version ) );
            dbc.Parameters.Add( dbf.CreateParameter("createdate", DbType.DateTime, System.DateTime.Now) );
            dbc.Parameters.Add( dbf.CreateParameter("changedate", DbType.DateTime, System.DateTime.Now) );
            dbc.Parameters.Add( dbf.CreateParameter("createusr", DbType.String, "Administrator" ) );
            dbc.Parameters.Add( dbf.CreateParameter("changeusr", DbType.String, "Administrator" ) );
            dbc.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Always targets tbl_translation_header, whatever table the ColDef came from. The row's
        /// type goes through DBTypeMapping to become a DbType.
        /// </summary>
        public void InsertColumnDefinition(DbFacIF dbf, DbTransaction action, ColDef row)
        {
            InsertColumnDefinition( action, row.Name, "tbl_translation_header", row.ReadOnly, DBTypeMapping.DbTypeMappings[ row.Typ ], row.Display, row.XML, row.DefVal, row.Unique );
        }

        /// <summary>
        /// Builds the SQL as text, not with parameters. Every string value passes through SqlStr,
        /// and visible is always written as true.
        /// </summary>
        public void InsertColumnDefinition(DbTransaction action, string n, string tbl, bool rdonly, DbType t, string disp, string xml, object defaultvalue, bool isunique)
        {
            // The DbType is written by name, for example DbType.Int32 becomes 'Int32'. The
            // booleans are written as True or False: readonly without quotes and isunique in
            // quotes.
            var cmdText = ExString.exFmt(
@"
insert into tbl_column_definitions 
(columnname, sourcetable, readonly, visible, columntype, displayname, xmlexportfield, defaultvalue, isunique) 
values ('{0}', '{1}', {2}, {3}, '{4}', '{5}', '{6}', '{7}', '{8}')",
                SqlStr(n), SqlStr(tbl), rdonly, true, t, SqlStr(disp), SqlStr(xml), SqlStr(defaultvalue), isunique);

            // The command is created from the transaction's connection. It runs on that
            // connection.
            var cmd = (DbCommand)action.Connection.CreateCommand();
            cmd.CommandText = cmdText;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Formats any value as text and doubles each single quote, so it can sit inside a SQL
        /// string literal. For example, it's becomes it''s.
        /// </summary>
        static string SqlStr(object v)
        {
            return ExString.exFmt("{0}", v).Replace("'", "''");
        }

        /// <summary>
        /// A font is linked only when li.Font is set and its ID is a key in fonts. The fonts map
        /// gives the Guid of the stored font row.
        /// </summary>
        public void InsLengthinfo(DbFacIF dbf, DbTransaction dba, string key, LengthInfo li, Dictionary<string, System.Guid> fonts)
        {
            var hasfont = (li.Font != null) && fonts.ContainsKey(li.Font.ID);
            // Chooses the statement with or without the fontid column. The fontid parameter is
            // added either way; in the shorter statement it has no placeholder.
            var dbc = ExtDB.CreateCommand( dba, hasfont
                ? "insert into tbl_lengthinfo (id, lengthref, maxwidth, maxheight, maxchars, maxlines, fontid) values(:id, :lengthref, :maxwidth, :maxheight, :maxchars, :maxlines, :fontid)"
                : "insert into tbl_lengthinfo (id, lengthref, maxwidth, maxheight, maxchars, maxlines) values(:id, :lengthref, :maxwidth, :maxheight, :maxchars, :maxlines)" );
            // Every call creates a fresh row id, so inserting the same key twice stores two rows.
            dbc.Parameters.Add( dbf.CreateParameter("id", DbType.Guid, System.Guid.NewGuid() ) );
            dbc.Parameters.Add( dbf.CreateParameter("lengthref", DbType.String, key ) );
            dbc.Parameters.Add( dbf.CreateParameter("maxwidth", DbType.Int32, li.MaxWidth ) );
            dbc.Parameters.Add( dbf.CreateParameter("maxheight", DbType.Int32, li.MaxHeight ) );
            dbc.Parameters.Add( dbf.CreateParameter("maxchars", DbType.Int32, li.MaxChars ) );
            dbc.Parameters.Add( dbf.CreateParameter("maxlines", DbType.Int32, li.MaxLines ) );
            dbc.Parameters.Add( dbf.CreateParameter("fontid", DbType.Guid, hasfont ? (object)fonts[ li.Font.ID ] : System.DBNull.Value ) );
            dbc.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads every stored font. The fontdata bytes are decoded as ASCII, so any byte above 127
        /// turns into '?'.
        /// </summary>
        public List<FontInfoRaw> getFontInfoRaw(DbConnection dbc_)
        {
            var fonts = new List<FontInfoRaw>();
            using (var dr = ExtDB.CreateCommand(dbc_, "select * from tbl_fontinfo").ExecuteReader())
                while (dr.Read())
                    fonts.Add(new FontInfoRaw(
                        (System.Guid)dr["id"], 
                        (string)dr["fontref"], 
                        System.Text.Encoding.ASCII.GetString((byte[])dr["fontdata"]), 
                        (string)dr["fonttype"]));

            return fonts;
        }

        /// <summary>
        /// Rebuilds the length limits and attaches each one's font from idToFont. A NULL fontid
        /// gives a limit with no font. A fontid missing from idToFont throws KeyNotFoundException.
        /// </summary>
        public LengthInfoColl getLengthInfo(DbConnection dbc, Dictionary<System.Guid, FontCalc> idToFont)
        {
            var lic = new LengthInfoColl();
            using (var dr = ExtDB.CreateCommand(dbc, "select * from tbl_lengthinfo").ExecuteReader())
                while (dr.Read())
                {
                    var gese = dr["fontid"] is System.DBNull ? null : idToFont[(System.Guid)dr["fontid"]];
                    var li = new LengthInfo((string)dr["lengthref"], (int)dr["maxchars"], (int)dr["maxlines"], (int)dr["maxwidth"], (int)dr["maxheight"], gese);
                    lic.Add(li.ID, li);
                }
            return lic;
        }

        /// <summary>
        /// Reads every revision through readRev.
        /// </summary>
        public List<Revision> getRevisons(DbConnection dbc)
        {
            return ExtDB.ExCmdReadAll<Revision>(dbc, "select * from tbl_revisions", readRev);
        }
        /// <summary>
        /// A NULL parent_rev becomes Guid.Empty. createdate goes through Convert.ToDateTime rather
        /// than a direct cast.
        /// </summary>
        private Revision readRev(DbDataReader dr)
        {
            var parrev = dr["parent_rev"] is System.DBNull ? default(System.Guid) : (System.Guid)dr["parent_rev"];
            return new Revision((System.Guid)dr["ID"], (int)dr["revision"], (string)dr["comment"], (string)dr["createusr"], System.Convert.ToDateTime(dr["createdate"]), parrev, null);
        }

        /// <summary>
        /// Counts the rows with compression enabled first and returns null when there are none.
        /// Otherwise it reads only the first matching row. There is no ORDER BY, so with several
        /// matches the one returned is not fixed.
        /// </summary>
        public Cul getCultureCompression(DbConnection dbc)
        {
            if ((long)ExtDB.CreateCommand(dbc, "select count(*) from tbl_cultures where compression").ExecuteScalar() < 1) 
                return null;
            using (var dr = ExtDB.CreateCommand(dbc, "select * from tbl_cultures where compression").ExecuteReader())
                return dr.Read() ? ReadCul(dr) : null;
        }

        /// <summary>
        /// Maps each culture to its compression flag. When two rows resolve to the same culture,
        /// the first row's flag is kept and the later row is skipped.
        /// </summary>
        public Dictionary<Cul, bool> getCultures(DbConnection dbc)
        {
            var cults = new Dictionary<Cul, bool>();
            using (var dr = ExtDB.CreateCommand(dbc, "select * from tbl_cultures").ExecuteReader())
                while (dr.Read())
                {
                    var c = ReadCul(dr);
                    if(!cults.ContainsKey(c)) cults.Add(c, (bool)dr["compression"]);
                }
            return cults;
        }

        /// <summary>
        /// Uses replaceculture when it is not blank, as judged by exIsNullOrWS, and falls back to
        /// culture otherwise. The value is parsed as an IETF tag.
        /// </summary>
        private Cul ReadCul( DbDataReader dr )
        {
            return CulFac.FromIETF((string)dr[ExString.exIsNullOrWS((string)dr["replaceculture"]) ? "culture" : "replaceculture"], false);
        }

        /// <summary>
        /// Returns the first tbl_info row. When the table is empty it returns defaults built from
        /// ver and un, dated now.
        /// </summary>
        public DBProperties GetDBProperties(DbFacIF dbf, string fn, int ver, string un)
        {
            using (var dbc = dbf.OpenConnection())
            using (var dr = ExtDB.CreateCommand(dbc, "select * from tbl_info").ExecuteReader())
                return dr.Read() ? new DBProperties(
                    (string)dr["art"],
                    int.Parse(0 + (string)dr["kundennr"]),
                    (string)dr["orgname"],
                    (string)dr["projektnr"],
                    (string)dr["languages"],
                    (string)dr["projecttype"],
                    (bool)dr["statefinished"],
                    (int)dr["version"],
                    (System.DateTime)dr["createdate"],
                    (System.DateTime)dr["changedate"],
                    (string)dr["createusr"],
                    (string)dr["changeusr"]
                    ) : new DBProperties("", 0, "", "", "", "", false, ver, System.DateTime.Now, System.DateTime.Now, un, un);
        }

        /// <summary>
        /// Updates when tbl_info has any row and inserts otherwise. The update has no WHERE clause,
        /// so it rewrites every row and never changes version. The insert ignores CreateDate and
        /// stamps both dates with the current time.
        /// </summary>
        public void SaveDBProperties(DbFacIF dbf, DBProperties dbproperties)
        {
            using (var dbc = dbf.OpenConnection())
            {
                var cmd = ExtDB.CreateCommand(dbc, "select count(*) from tbl_info");
                if ((long)cmd.ExecuteScalar() > 0)
                {
                    cmd = ExtDB.CreateCommand( dbc, "update tbl_info set art=:art,kundennr=:kundennr,orgname=:orgname,statefinished=:statefinished,projektnr=:projektnr,languages=:languages,projecttype=:projecttype,createdate=:createdate,changedate=:changedate,createusr=:createusr,changeusr=:changeusr" );
                    cmd.Parameters.Add( dbf.CreateParameter("art", DbType.String, dbproperties.Art ) );
                    // Stored as text, matching the parse in GetDBProperties.
                    cmd.Parameters.Add( dbf.CreateParameter("kundennr", DbType.String, dbproperties.KundenNummer.ToString() ) );
                    cmd.Parameters.Add( dbf.CreateParameter("orgname", DbType.String, dbproperties.OrgName ) );
                    cmd.Parameters.Add( dbf.CreateParameter("statefinished", DbType.Boolean, dbproperties.Fertig ) );
                    cmd.Parameters.Add( dbf.CreateParameter("projektnr", DbType.String, dbproperties.ProjektNummer ) );
                    cmd.Parameters.Add( dbf.CreateParameter("languages", DbType.String, dbproperties.Sprachen ) );
                    cmd.Parameters.Add( dbf.CreateParameter("projecttype", DbType.String, dbproperties.Projektierung ) );
                    cmd.Parameters.Add( dbf.CreateParameter("createdate", DbType.DateTime, dbproperties.CreateDate ) );
                    cmd.Parameters.Add( dbf.CreateParameter("changedate", DbType.DateTime, System.DateTime.Now ) );
                    cmd.Parameters.Add( dbf.CreateParameter("createusr", DbType.String, dbproperties.CreateUser ) );
                    cmd.Parameters.Add( dbf.CreateParameter("changeusr", DbType.String, dbproperties.ChangeUser ) );
                }
                else
                {
                    cmd = ExtDB.CreateCommand( dbc, "insert into tbl_info (art,kundennr,orgname,statefinished,projektnr,languages,projecttype,version,createdate,changedate,createusr,changeusr) values (:art,:kundennr,:orgname,:statefinished,:projektnr,:languages,:projecttype,:version,:createdate,:changedate,:createusr,:changeusr)" );
                    cmd.Parameters.Add( dbf.CreateParameter("art", DbType.String, dbproperties.Art ) );
                    cmd.Parameters.Add( dbf.CreateParameter("kundennr", DbType.String, dbproperties.KundenNummer.ToString() ) );
                    cmd.Parameters.Add( dbf.CreateParameter("orgname", DbType.String, dbproperties.OrgName ) );
                    cmd.Parameters.Add( dbf.CreateParameter("statefinished", DbType.Boolean, dbproperties.Fertig ) );
                    cmd.Parameters.Add( dbf.CreateParameter("projektnr", DbType.String, dbproperties.ProjektNummer ) );
                    cmd.Parameters.Add( dbf.CreateParameter("languages", DbType.String, dbproperties.Sprachen ) );
                    cmd.Parameters.Add( dbf.CreateParameter("projecttype", DbType.String, dbproperties.Projektierung ) );
                    cmd.Parameters.Add( dbf.CreateParameter("version", DbType.Int32, dbproperties.Version ) );
                    cmd.Parameters.Add( dbf.CreateParameter("createdate", DbType.DateTime, System.DateTime.Now ) );
                    cmd.Parameters.Add( dbf.CreateParameter("changedate", DbType.DateTime, System.DateTime.Now ) );
                    cmd.Parameters.Add( dbf.CreateParameter("createusr", DbType.String, dbproperties.CreateUser ) );
                    cmd.Parameters.Add( dbf.CreateParameter("changeusr", DbType.String, dbproperties.ChangeUser ) );
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes one translation field for one culture and stamps the change date and user. cp.Typ
        /// becomes the column name and trnid is formatted straight into the SQL text.
        /// </summary>
        public void UpdTblTrnFromDSRow(DbFacIF dbf, ColSplit cp, string un, int trnid, object v)
        {
            using (var dbc = dbf.OpenConnection(true))
            {
                var cmd = ExtDB.CreateCommand(dbc, ExString.exFmt("update tbl_translation set ({0}, changedate, changeusr) = (:v,:changedate,:changeusr) where tid={1} and culture=:cul;", cp.Typ, trnid));
                // The parameter type comes from the runtime type of v through DBTypeMapping, so v
                // must not be null.
                cmd.Parameters.Add(dbf.CreateParameter("v", DBTypeMapping.DbTypeMappings[v.GetType()], v));
                cmd.Parameters.Add(dbf.CreateParameter("changedate", DbType.DateTime, System.DateTime.Now));
                cmd.Parameters.Add(dbf.CreateParameter("changeusr", DbType.String, un));
                cmd.Parameters.Add(dbf.CreateParameter("cul", DbType.String, cp.Cul));

                // Exactly one row must match the tid and culture pair. Zero or several changed
                // rows are treated as an error.
                if (cmd.ExecuteNonQuery() != 1)
                    throw new DataSourceException("update Error, no records were modified");
            }
        }

        /// <summary>
        /// Finds the compressid for fullid id, then returns that reference row's txt in the given
        /// culture. ExecuteScalar gives null when no row matches, so the result is null then.
        /// </summary>
        public string SelCmprCul(DbFacIF dbf, DbTransaction dba, Cul cul, int id)
        {
            var cmd = ExtDB.CreateCommand(dba, "select txt from tbl_translation where tid=(select compressid from tbl_expand where fullid=:id) and culture=:cul");
            cmd.Parameters.Add(dbf.CreateParameter("id", DbType.Int32, id));
            cmd.Parameters.Add(dbf.CreateParameter("cul", DbType.String, cul.Name));
            return (string)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Looks up the source-culture and target-culture texts of the group's reference row and
        /// uses them as the pair for this row.
        /// </summary>
        public void CmprTransponeTranslation(DbFacIF dbf, DbTransaction dba, CulPair cp, DataRow row, int id)
        {
            //Get original texts from compressid line
            var s1 = SelCmprCul(dbf, dba, cp.Src, id);
            var s2 = SelCmprCul(dbf, dba, cp.Tgt, id);
            CmprTransponeTranslation(cp, row, new TxtPair(s1, s2));
        }

        /// <summary>
        /// Applies the reference row's source and target texts to every new row except the
        /// reference row itself. The != compares references, since DataRow does not overload it.
        /// </summary>
        public void CmprTransponeTranslations(CulPair cp, DataRow refrow, List<DataRow> newrows)
        {
            var reftp = refrow.getTxtsRaw(cp);
            foreach ( var trgtrow in newrows)
                if (trgtrow != refrow)
                    CmprTransponeTranslation(cp, trgtrow, reftp);
        }

        /// <summary>
        /// Computes a target text from the row's own source text, the reference pair and the row's
        /// content type, then overwrites the target-culture text in the row.
        /// </summary>
        private void CmprTransponeTranslation(CulPair cp, DataRow row, TxtPair reftp)
        {

            var txt = StringOpsXML2.transitiveTranslation(

                row.getTxtRaw(cp.Src),

                reftp,

                row.getCT());    
            
            row.setTxtRaw(cp.Tgt, txt);
        }

        /// <summary>
        /// Builds a select for the non-reference members of one compression group, bound through
        /// :compressid. Each culture gets its own alias t{index}: for {"de-DE":0,"en-US":1} it
        /// joins t0 for de-DE and t1 for en-US.
        /// </summary>
        public string CSSelTrnRowByCmprID(ColDefGrp tblColdefs, Dictionary<string, int> ietfToIndex)
        {
            StringBuilder sb = new StringBuilder();
            var cols = CmprBuildCols(tblColdefs, ietfToIndex, true);
            sb.Append(ExString.exFmt("select {0}, tex.fullid, tex.compressid, tex.isambiguous, tex.uncompressed from tbl_expand tex\n", ExString.exJoin(", ", cols.ToArray())));
            sb.Append("left join tbl_translation_header th on th.id=tex.fullid\n");
            foreach (var v in ietfToIndex)
                sb.Append(ExString.exFmt("left join tbl_translation t{0} on t{0}.tid=tex.fullid and t{0}.culture='{1}'\n", v.Value, v.Key.Replace("'", "''")));
            sb.Append("where compressid=:compressid and tex.fullid <> tex.compressid");
            return sb.ToString();
        }

        /// <summary>
        /// The same select shape as CSSelTrnRowByCmprID, but it picks the single tbl_expand row
        /// whose fullid equals :id.
        /// </summary>
        public string SCSelTrnRowByID(ColDefGrp tblColdefs, Dictionary<string, int> ietfToIndex)
        {
            var cols = CmprBuildCols(tblColdefs, ietfToIndex, true);
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("select {0}, tex.fullid, tex.compressid, tex.isambiguous, tex.uncompressed from tbl_expand tex\n", string.Join(", ", cols.ToArray())));
            sb.Append("left join tbl_translation_header th on th.id=tex.fullid\n");
            foreach (var v in ietfToIndex)
                sb.Append(string.Format("left join tbl_translation t{0} on t{0}.tid=tex.fullid and t{0}.culture='{1}'\n", v.Value, v.Key.Replace("'", "''")));
            sb.Append("where fullid=:id");
            return sb.ToString();
        }


        /// <summary>
        /// Returns select-list items aliased in double quotes, so PostgreSQL keeps each column name
        /// exactly as given. Header columns read from th. Translation columns are split into
        /// culture and type, and the culture must be a key of ietfToIndex. txt columns are always
        /// included, while other translation fields are included only when getESCRHUD is true.
        /// </summary>
        List<string> CmprBuildCols(ColDefGrp tblColdefs, Dictionary<string, int> ietfToIndex, bool getESCRHUD = false )
        {
            var cols = new List<string>();
            foreach (var cd in tblColdefs.all)
            {
                string n = cd.Name;
                if ( cd.isTblHead)
                {
                    cols.Add(string.Format("th.{0} as \"{0}\"", n));
                }
                else if ( cd.isTblTrn )
                {
                    ColSplit cs = n.getColSplit();
                    if(cs.Typ == "txt")
                        cols.Add(ExString.exFmt("t{0}.{1} as \"{2}\"", ietfToIndex[cs.Cul], cs.Typ, n));
                    else if (getESCRHUD) 
                        cols.Add(ExString.exFmt("t{0}.{1} as \"{2}\"", ietfToIndex[cs.Cul], cs.Typ, n));
                }
                else if (cd.cdTbl != ColDefTbl.intern && cd.cdTbl != ColDefTbl.Expand)
                    throw null;
            }
            return cols;
        }
        /// <summary>
        /// Selects every member of the group, including the reference row, with only the txt
        /// translation fields. It adds the source file name through the header's sourcefileid.
        /// </summary>
        public string SCSelCmprRow2( ColDefGrp tblColdefs, Dictionary<string, int> ietfToIndex )
        {
            var cols = CmprBuildCols(tblColdefs, ietfToIndex);
            StringBuilder sb = new StringBuilder();
            sb.Append(ExString.exFmt("select {0}, tex.fullid, tex.compressid, tex.isambiguous, tds.sourcefilename from tbl_expand tex\n", string.Join(",", cols.ToArray())));
            sb.Append("left join tbl_translation_header th on th.id=tex.fullid\n");
            sb.Append("left join tbl_datasource tds on tds.id=th.sourcefileid\n");
            foreach (var iti in ietfToIndex)
                sb.Append(string.Format("left join tbl_translation t{0} on t{0}.tid=tex.fullid and t{0}.culture='{1}'\n", iti.Value, iti.Key.Replace("'", "''")));
            sb.Append("where compressid=:id");
            return sb.ToString();
        }

        /// <summary>
        /// Loads the row for one fullid inside the caller's transaction.
        /// </summary>
        public List<DataRow> getNewRowsID(DbFacIF dbf, DbTransaction dba, ColDefGrp cds, Dictionary<string, int> ietfToIndex, DataTable tbl, int id)
        {
            var cmdstr = SCSelTrnRowByID(cds, ietfToIndex);
            
            var cmd = ExtDB.CreateCommand(dba, cmdstr);
            cmd.Parameters.Add(dbf.CreateParameter("id", DbType.Int32, id));

            return TrnRowLoad( cmd, cds, tbl );
        }

        /// <summary>
        /// Returns all rows of group id, together with the row whose fullid equals compressid as
        /// reft; reft is null when no such row comes back. CmprRowRead reads id and lineno, so cds
        /// must include those header columns for the query to return them.
        /// </summary>
        public (List<DataRow> ists, DataRow reft) getNewRows2a(DbFacIF dbf, DbConnection dbc, ColDefGrp cds, Dictionary<string, int> ietfToIndex, 
            DataTable tbl, List<string> cols, int id)
        {
            var cmdstr = I.SCSelCmprRow2(cds, ietfToIndex);
            
            var l = new List<DataRow>();
            DataRow r = null;
            var cmd = ExtDB.CreateCommand(dbc, cmdstr);

            cmd.Parameters.Add(dbf.CreateParameter("id", DbType.Int32, id));

            using (var dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                    var d = CmprRowRead(dr, tbl, cols);
                    l.Add(d);
                    // Both values are boxed ints, and Equals compares their values, not the boxes.
                    if(dr["fullid"].Equals(dr["compressid"]))
                        r = d;
                }
            return (l, r);
        }

        /// <summary>
        /// cmdstr must contain a :compressid placeholder, as the text from CSSelTrnRowByCmprID
        /// does.
        /// </summary>
        public List<DataRow> getNewRowsCID(DbFacIF dbf, DbTransaction dba, ColDefGrp cds, DataTable tbl, string cmdstr, int cid)
        {
            var cmd = ExtDB.CreateCommand(dba, cmdstr);
            cmd.Parameters.Add(dbf.CreateParameter("compressid", DbType.Int32, cid));

            return TrnRowLoad( cmd, cds, tbl );
        }


        /// <summary>
        /// Reads every result row into a new row of tbl, keyed by fullid. The rows are created but
        /// not added to tbl.
        /// </summary>
        List<DataRow> TrnRowLoad( DbCommand cmd, ColDefGrp cds, DataTable tbl )
        {
            var l = new List<DataRow>();
            using (var dr = cmd.ExecuteReader())
                while (dr.Read())
                    l.Add(CmprRowRead2(dr, tbl, cds, "fullid"));
            return l;
        }

        DataRow CmprRowRead2(DbDataReader dr, DataTable tbl, ColDefGrp cds, string idCol)
        {
            var row = tbl.NewRow();
            var fullid = (int)dr[idCol];
            // Both of the first two MiscInfo arguments get fullid, where CmprRowRead passes id and
            // lineno.
            row.setMsc(new MiscInfo( fullid, fullid, false, null, null, null, null, null, null, null, null, null, null, null, null, null, true, int.MinValue, int.MinValue, null ));

            foreach (var cd in cds.conc)
                try
                {
                    string n = cd.Name;

                    // Columns that isDtaNewChgCmpr flags are not copied. Every other cds.conc
                    // column must exist in the result under its own name.
                    if (n.isDtaNewChgCmpr() == false)
                        row[n] = dr[n];
                }
                catch (System.Exception)
                {
                    // throw; passes the original exception up with its stack trace unchanged.
                    throw;
                }

            // Misc values are set through setVal. Id columns and marks are skipped.
            foreach (var cd in cds.Misc)
                if (cd.Name.isDtaID() == false && cd.Name != "marks")
                    row.setVal( cd.Name, dr[cd.Name] );

            return row;
        }

        /// <summary>
        /// Copies only the named columns, minus the ones the misc, new/change/compress and id
        /// predicates exclude. Each value passes through modifyDBVal.
        /// </summary>
        DataRow CmprRowRead(DbDataReader dr, DataTable tbl, List<string> cols)
        {
            var row = tbl.NewRow();
            var id = (int)dr["id"];
            var lineno = (int)dr["lineno"];
            row.setMsc(new MiscInfo(id, lineno, false, null, null, null, null, null, null, null, null, null, null, null, null, null, true, int.MinValue, int.MinValue, null ));

            foreach (var n in cols)
                if (n.isDtaMisc() == false && n.isDtaNewChgCmpr() == false && n.isDtaID() == false)
                    try
                    {
                        row.setVal( n, modifyDBVal(n, dr[n]));
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
            return row;
        }

        /// <summary>
        /// Reads just the first result row. With no rows it reaches throw null, which raises a
        /// NullReferenceException.
        /// </summary>
        DataRow CmprRowLoad(DbCommand cmd, DataTable tbl, List<string> cols)
        {
            using (var dr = cmd.ExecuteReader())
                if (dr.Read())
                    return CmprRowRead(dr, tbl, cols);
            throw null;
        }

        /// <summary>
        /// Turns DBNull into null. X and Y are stored as text and come back as int?: "12" becomes
        /// 12, "" becomes null, and non-numeric text makes int.Parse throw.
        /// </summary>
        public object modifyDBVal(string cn, object v)
        {
            if (v is System.DBNull) return null;

            switch (cn)
            {
                case "X":
                case "Y":
                    return !((string)v).exIsNullOrEmpty() ? int.Parse((string)v) : (int?)null;
                default:
                    return v;
            }
        }

        /// <summary>
        /// When no tbl_expand row has this fullid, ExecuteScalar returns null and unboxing it to
        /// int throws.
        /// </summary>
        public int SelCmprID(DbFacIF dbf, DbTransaction dba, int id)
        {
            var cmd = ExtDB.CreateCommand(dba, "select compressid from tbl_expand where fullid=:id");
            cmd.Parameters.Add(dbf.CreateParameter("id", DbType.Int32, id));
            return (int)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Breaks up group cid. Each member becomes its own group, is marked uncompressed and is no
        /// longer ambiguous. cid is an int, so formatting it into the text yields only digits.
        /// </summary>
        public void UpdCIDToFullIDByCID( DbTransaction dba, int cid )
        {
            string cmdstr = "update tbl_expand set uncompressed=true, compressid=fullid, isambiguous=false where compressid = {0}";
            ExtDB.ExCmd( dba, string.Format(cmdstr, cid) );
        }

        /// <summary>
        /// Clears the uncompressed flag for every member of group cid. It runs through the factory
        /// rather than a caller's transaction.
        /// </summary>
        public void UnsetCid(DbFacIF dbf, int cid)
        {
            string cmdstr = "update tbl_expand set uncompressed=false where compressid = {0}";
            dbf.ExCmdOpenCon( string.Format( cmdstr, cid ));
        }

        /// <summary>
        /// Detaches one row: its compressid becomes its own fullid and it is marked uncompressed.
        /// The single :id parameter fills both the SET and the WHERE.
        /// </summary>
        public void UpdCIDToFullIDByID(DbFacIF dbf, DbTransaction dba, string un, int id)
        {
            string cmdstr = "update tbl_expand set uncompressed=:uncompressed, compressid=:id, changedate=:changedate, changeusr=:changeusr where fullid=:id";
            var cmd = ExtDB.CreateCommand(dba, cmdstr);
            cmd.Parameters.Add(dbf.CreateParameter("id", DbType.Int32, id ));
            cmd.Parameters.Add(dbf.CreateParameter("changedate", DbType.DateTime, System.DateTime.Now ));
            cmd.Parameters.Add(dbf.CreateParameter("changeusr", DbType.String, un ));
            cmd.Parameters.Add(dbf.CreateParameter("uncompressed", DbType.Boolean, true));
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Starts belneren at 1 for the row itself and adds one for each other group member that
        /// has a translation in culture src. For example, two such members give 3. isamb turns true
        /// when any member's number split is an ambiguous substitution of this row's.
        /// </summary>
        public (bool isamb, int belneren) selBelnerenAmb(DbFacIF dbf, DbTransaction dba, Cul src, DataRow row, int cid)
        {
            var belneren = 1;
            bool isamb = false;
            var ns = row.getTxtTT(src).getNumSplit();


            string cmdstr = "select txt from tbl_expand left join tbl_translation on tid=fullid where compressid=:cid and culture=:cul and fullid<>compressid";
            var cmd = ExtDB.CreateCommand( dba, cmdstr );
            cmd.Parameters.Add( dbf.CreateParameter("cid", DbType.Int32, cid ) );
            cmd.Parameters.Add( dbf.CreateParameter("cul", DbType.String, src.Name ) );
            using( var dr = cmd.ExecuteReader() )
                while (dr.Read())
                {
                    ++belneren;
                    // Once isamb is true, || skips HasAmbiguousSubstitution for the remaining
                    // members.
                    isamb = isamb || StringOpsNum.HasAmbiguousSubstitution(ns, dr.getTxtTT(row.getCT()).getNumSplit());
                }

            return ( isamb, belneren );
        }

        /// <summary>
        /// Clears the ambiguity flag on the whole group in one statement.
        /// </summary>
        public void updIsAmbFalse(DbFacIF dbf, DbTransaction dba, int cid)
        {
            var cmd = ExtDB.CreateCommand(dba, "update tbl_expand set isambiguous=false where compressid=:cid");
            cmd.Parameters.Add(dbf.CreateParameter("cid", DbType.Int32, cid));
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Marks the whole group as uncompressed.
        /// </summary>
        public void updIsUprTrue(DbFacIF dbf, DbTransaction dba, int cid)
        {
            var cmd = ExtDB.CreateCommand(dba, "update tbl_expand set uncompressed=true where compressid=:cid");
            cmd.Parameters.Add(dbf.CreateParameter("cid", DbType.Int32, cid));
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Saves only the false case to the database. When the group is ambiguous, the stored flag
        /// stays as it was, and only cRow records true. The count and the flag are always written
        /// into cRow.
        /// </summary>
        public void CmprInsertUncmpr( DbFacIF dbf, DbTransaction dba, Cul src, int cid, DataRow cRow )
        {
            var ( isamb, belneren ) = selBelnerenAmb( dbf, dba, src, cRow, cid );
            if (!isamb)
                updIsAmbFalse(dbf, dba, cid);
            cRow.setAmb(isamb);
            cRow.setBelneren(belneren);
        }

        public TblSrcFile getSrcFiles(DbFacIF f)
        {
            // The aliases dsid, fn and crc are the names ReadSrcFile reads.
            string cmdString = "select id, datasource_id as dsid, filename as fn, sourcefilecrc as crc from tbl_datasource_files";
            return new TblSrcFile(f.ExCmdReadAll<RowSrcFile>(cmdString, ReadSrcFile));
        }

        public RowSrcFile ReadSrcFile( DbDataReader dr )
        {
            return new RowSrcFile((int)dr["id"], (int)dr["dsid"], (long)dr["crc"], (string)dr["fn"]);
        }

        /// <summary>
        /// Stores one source file under datasource id, along with its name, bytes and 64-bit CRC.
        /// </summary>
        public void saveSrcFile( DbFacIF dbf, DbTransaction dba, int id, long crc, string name, byte[] bytes)
        {
            var cmd = ExtDB.CreateCommand( dba, CMD_INSERT_DATASOURCE_FILES );
            cmd.Parameters.Add( dbf.CreateParameter("datasource_id", DbType.Int32, id));
            cmd.Parameters.Add( dbf.CreateParameter("sourcefiledata", DbType.Binary, bytes ));
            cmd.Parameters.Add( dbf.CreateParameter("filename", DbType.String, name));
            cmd.Parameters.Add( dbf.CreateParameter("sourcefilecrc", DbType.Int64, crc));
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Finds a stored file through the data source whose sourcefilename equals fn. It returns
        /// the first match, or null when there is none, and opens and closes its own connection.
        /// </summary>
        public byte[] getSrcFileBlob(DbFacIF dbf, string fn)
        {
            const string operation =
@"SELECT sourcefiledata as d from tbl_datasource_files, tbl_datasource
WHERE tbl_datasource_files.datasource_id = tbl_datasource.id
AND tbl_datasource.sourcefilename = :fn";
            using (var dbc = dbf.OpenConnection())
            {
                var cmd = ExtDB.CreateCommand( dbc, operation );
                cmd.Parameters.Add( dbf.CreateParameter("fn", DbType.String, fn ) );
                using (var rd = cmd.ExecuteReader())
                    return rd.Read() ? (byte[])rd["d"] : null;
            }
        }

        #endregion
    }
}
