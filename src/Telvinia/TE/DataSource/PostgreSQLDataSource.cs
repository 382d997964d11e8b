/*
 * Stores a translation project in a PostgreSQL database and exposes it as a data source. Importing
 * a source file writes rows into the datasource, culture, header, translation and expand tables.
 * GetTranslations then loads one row per representative text into the in-memory table Tbl, and
 * edits to Tbl are written back through the column-change handlers. A background poll thread logs
 * this client in, obtains the session id PID and repeatedly replays change-log entries written for
 * that session, so edits from other clients reach Tbl. Cell locks in the rowlock table are keyed
 * by PID. Revisions are snapshots copied into the matching _rev tables and copied back when
 * switching to them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Text;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Data.RalroRix;
using Telvinia.DbFactory;
using Telvinia.TE.Forms;
using Telvinia.Resources;
using Telvinia.UIForms;
using System.Drawing.Imaging;
using System.Data.SqlTypes;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Backs one opened project. A text is a header row plus one tbl_translation row per culture,
	/// keyed by the header id (tid) and the culture name. The grid instead works on a flattened
	/// table that has one text column per culture, named in the "type|culture" form that
	/// GetTrnBldCols splits on '|'.
	/// </summary>
	public class PostgreSQLDataSource : IDbDataSource
	{
		/// <summary>
		/// Format passed to SetFileName: the database name, '@', then the server port. For example,
		/// database "proj" on port 5432 gives "proj@5432".
		/// </summary>
		public const string S_FILE_STRING = "{0}@{1}";
		public const string S_SCRIPT_TERMINOLOGY_DIR = "SQLCreateDBTerm";
		public const string S_SCRIPT_TRANSLATIONMEMORY_DIR = "SQLCreateDBTranslationMemory";
		public const string S_SCRIPT_UPDATE_DIR = "SQLUpdateScripts";
		/// <summary>
		/// Session id returned by the newuserlogin database function inside Poll. It tags the locks
		/// this client inserts and filters the change-log rows meant for it. It keeps its default
		/// of 0 until the poll thread has logged in, and that thread only starts when Open is
		/// called with polling on.
		/// </summary>
		public int PID { get; private set; }
		/// <summary>
		/// Background thread running Poll. It is created in Open only when polling is requested,
		/// and Close joins it after setting PollStop.
		/// </summary>
		public Thread PollThread { get; private set; }
		/// <summary>
		/// Poll checks this flag once per loop, about every 500 ms, so Close can take up to one
		/// sleep plus one synchronization pass to return.
		/// </summary>
		public bool PollStop { get; private set; }
		/// <summary>
		/// Created on first use by GetContextInformation and reset to null by Close, so a later
		/// call after Close builds a fresh instance.
		/// </summary>
		public PostgresDBContextInformation CtxInfo { get; private set; }
		/// <summary>
		/// Replaced by GetTrnBldCols each time the cache table is rebuilt. HandleColumnChanging and
		/// HandleColumnChanged look up column definitions here by grid column name, so it must
		/// match the columns of the current Tbl.
		/// </summary>
		public ColDefGrp ColDefs { get; private set; }
        /// <summary>
        /// Session passed in by the constructor. No code here reads it after storing it.
        /// </summary>
        private SessionIF session__ { get; }


        /// <summary>
        /// Convenience overload that takes the master database object from the session.
        /// </summary>
        public PostgreSQLDataSource(SessionIF s, string dbn)
            : this(s, s.TEMaster, dbn)
        {
        }

        /// <summary>
        /// Builds the display file name from the database name and the master server port, then
        /// keeps the database name as well.
        /// </summary>
        public PostgreSQLDataSource(SessionIF s, TEMasterDBIF temaster, string dbname)
			: base(temaster, dbname)
		{
            session__ = s;
			SetFileName(string.Format(S_FILE_STRING, dbname, temaster.ServerPort), dbname);
		}

		public override int LatestVersion
		{
			get { return 16; }
		}

		public override int InitialVersion
		{
			get { return 15; }
		}

		/// <summary>
		/// Adds the fixed prefix to the database name. For example, "proj" becomes "trans_proj".
		/// </summary>
		public override string InternalDatabaseName
		{
			get { return "trans_" + DatabaseName; }
		}

        public override bool SupportsWinCCTags => true;

        public override ApplicationType ApplicationType => ApplicationType.PostGreSQL;

        public override FileType FileType => FileType.POSTGRESQL;


		public override bool CanChangeFonts { get { return false; } }


		/// <summary>
		/// Built with two queries on one connection. The first turns tbl_cultures into a culture
		/// collection per source-file id. The second counts header rows for each source file whose
		/// application type is not 'internal'. Each result of the second query looks up the first
		/// query's dictionary by file id, so a file that has headers but no culture rows raises
		/// KeyNotFoundException.
		/// </summary>
		public override List<ImportedFileInfo> ImportedFiles
		{
			get
			{
				List<ImportedFileInfo> retList = new List<ImportedFileInfo>();

                using (var dbc = dbf__.OpenConnection(false))
                {
                    Dictionary<int, CulEntryColl> retDict = new Dictionary<int, CulEntryColl>();
                    using (DbCommand com = ExtDB.CreateCommand(dbc, "select * from tbl_cultures"))
                    {
                        using (DbDataReader dr = com.ExecuteReader())
                        while (dr.Read())
                        {
                            // Cast directly, so sourcefileid must be a non-null integer column.
                            int fileid = (int)dr["sourcefileid"];
                            if (!retDict.ContainsKey(fileid))
                                retDict.Add(fileid, new CulEntryColl());
                            string culname = dr["culture"].ToString();
                            Cul cul;
                            // Culture names that CulFac cannot parse fall back to the invariant
                            // culture. The raw name is still passed to AddInternalCulture, so the
                            // stored string is kept.
                            try
                            {
                                cul = CulFac.FromIETF(culname);
                            }
                            catch (ArgumentException)
                            {
                                cul = Cul.InvariantCulture;
                            }                            
                            // An empty replaceculture means the effective culture is the culture
                            // itself. Otherwise the replacement name is parsed, and it must be a
                            // valid IETF tag.
                            Cul replculStr = string.IsNullOrEmpty((string)dr["replaceculture"]) ? cul : CulFac.FromIETF((string)dr["replaceculture"]);
                            retDict[fileid]
                                    .AddInternalCulture(cul, culname)
                                    .SetEff(replculStr);
                        }
                    }

                    // Counts header rows per source file. Rows whose datasource is missing from
                    // the left join fail the applicationtype filter and are dropped.
                    string sqlstr = "select sourcefileid, t1.sourcefilename, t1.applicationtype, t1.sourcefiletype, count(t2.id) from tbl_translation_header t2" 
                        + " left join tbl_datasource t1"
                        + " on sourcefileid=t1.id"
                        + " where t1.applicationtype<>'internal'"
                        + " group by sourcefileid, t1.sourcefilename, t1.applicationtype, t1.sourcefiletype";
                    using (DbCommand com2 = ExtDB.CreateCommand(dbc, sqlstr))
                    {
                        DbDataReader dr2 = com2.ExecuteReader();
                        while (dr2.Read())
                        {
                            // Column order follows the select: name, application type, file type,
                            // the culture collection for that id, then the row count, converted
                            // because count() yields a bigint.
                            retList.Add(new ImportedFileInfo(
                                    (string)dr2[1]
                                    , ExApplicationType.toAppType(dr2[2])
                                    , ExtFileType.toFileType(dr2[3])
                                    , retDict[(int)dr2[0]]
                                    , Convert.ToInt32(dr2[4])
                                    ));
                        }
                    }

                    return retList;
                }
			}
		}

		public override int MaxCultures { get { return -1; } }

		public override bool CanSave { get { return false; } }

		public override bool CanAddNewRecords { get { return false; } }

		public override bool SupportsContextInformation { get { return true; } }


		/// <summary>
		/// Registers a source file inside the import transaction and returns its new datasource id.
		/// FileExists runs first so a stream whose CRC cannot be read fails with
		/// DataSourceException before anything is inserted. The id is read back as max(id), which
		/// relies on the row just inserted having the highest id within this transaction.
		/// </summary>
		private int ImportDataSourceFile(DSFileIF ds2, DbTransaction dba)
		{
			FileExists(ds2);
			DbCommand cmd = ExtDB.CreateCommand(dba, "insert into tbl_datasource(sourcefilename,sourcefiletype,applicationtype) values(:sourcefilename,:sourcefiletype,:applicationtype)");
			cmd.Parameters.Add(dbf__.CreateParameter("sourcefilename", DbType.String, ds2.Filename));
			cmd.Parameters.Add(dbf__.CreateParameter("sourcefiletype", DbType.String, ds2.FileType.ToString()));
			cmd.Parameters.Add(dbf__.CreateParameter("applicationtype", DbType.String, ds2.ApplicationType.ToString()));
			cmd.ExecuteNonQuery();

			int ret = (int)ExtDB.CreateCommand(dba, "select max(id) from tbl_datasource").ExecuteScalar();

            // Stores the file's CRC, name and raw bytes under the new datasource id.
            // RestoreImportedFiles and FileExists read these back later.
            AdaDBDS.I.saveSrcFile(dbf__, dba, ret, ds2.StreamCRC, ds2.Filename ,ds2.StreamBytes);

			ret = (int)ExtDB.CreateCommand(dba, "select max(id) from tbl_datasource").ExecuteScalar();
			return ret;
		}

		/// <summary>
		/// Adds, to both the header table and its _rev twin, each column of the incoming source
		/// that the header table does not yet have. Each new column is given a default and a value
		/// in the existing rows. The new definitions are also recorded through
		/// InsertColumnDefinition, and the method returns them.
		/// </summary>
		private List<ColDef> SynchronizeTableDefs(DbTransaction dba, DSIF datasource)
		{
			var ret = new List<ColDef>();
            List<ColDef> dbColDef = AdaDBDS.I.getTranslationColumns(dba);
			foreach (ColDef cd in datasource.GetTranslationColumns().all) {
				string colname = cd.Name;
				// Skipped columns are: internal ones, names already present as header columns,
				// per-culture names containing '|' (such as "txt|de-DE"), and names starting with
				// "isinternal".
				if (!cd.Intern && (dbColDef.All(p => p.Name != colname || !p.isTblHead))
                    && !colname.Contains("|") && !colname.StartsWith("isinternal")){
                    // The name is spliced into ALTER TABLE text because identifiers cannot be
                    // passed as parameters, so it is validated first. An invalid name aborts the
                    // whole import transaction.
                    CheckColumnIdentifier(colname);
                    AdaDBDS.I.InsertColumnDefinition(dbf__, dba, cd);
                    ret.Add(cd);
                    // This parameter is never executed. It only carries the DbType so
                    // GetNativeTypeName can produce the PostgreSQL type name for the DDL.
                    DbParameter param = dbf__.CreateParameter("fake", DBTypeMapping.DbTypeMappings[cd.Typ]);

					ExtDB.CreateCommand(dba, S.exFmt(
                        "alter table {0} add column {1} {2};", 
                        Telvinia.DbFactory.TblTH.tbl_translation_header_name, cd.Name, 
                        DBTypeMappingPostgres.GetNativeTypeName(param))).ExecuteNonQuery();
					// The _rev table gets the same column because CopyToRevTable and
					// CopyFromRevTable copy by the live table's column list. A column missing from
					// the snapshot table would make those statements fail.
					ExtDB.CreateCommand(dba, S.exFmt(
                        "alter table {0}_rev add column {1} {2};", 
                        Telvinia.DbFactory.TblTH.tbl_translation_header_name, cd.Name, 
                        DBTypeMappingPostgres.GetNativeTypeName(param))).ExecuteNonQuery();

					// DDL cannot take bound parameters, so the default goes in as a quoted literal
					// built by ToSqlLiteral.
					string sqlstr = "alter table {0} alter {1} set default {2};";
					string sqlstr_rev = "alter table {0}_rev alter {1} set default {2};";
                    string defLiteral = ToSqlLiteral(cd.DefVal);
                    ExtDB.CreateCommand(
                        dba, 
                        ExString.exFmt(sqlstr, Telvinia.DbFactory.TblTH.tbl_translation_header_name, cd.Name, defLiteral)).ExecuteNonQuery();
                    ExtDB.CreateCommand(
                        dba, 
                        ExString.exFmt(sqlstr_rev, Telvinia.DbFactory.TblTH.tbl_translation_header_name, cd.Name, defLiteral)).ExecuteNonQuery();
                    // A column default only applies to rows inserted later, so existing header
                    // rows and their new column are filled explicitly with the same value through
                    // a parameter.
                    sqlstr = "update {0} set {1} = :v;";
                    DbCommand updCmd = ExtDB.CreateCommand(
                        dba, 
                        ExString.exFmt(sqlstr, TblTH.tbl_translation_header_name, cd.Name));
                    updCmd.Parameters.Add(dbf__.CreateParameter("v", DBTypeMapping.DbTypeMappings[cd.Typ], cd.DefVal));
                    updCmd.ExecuteNonQuery();
				}
			}
			return ret;
		}

		/// <summary>
		/// Accepts letters, digits, '_' and '$', but the first character may not be a digit or '$'.
		/// For example, "comment_2" passes, while "2col", "$x", "a-b" and "" throw
		/// DataSourceException. char.IsLetterOrDigit also accepts non-ASCII letters.
		/// </summary>
		private static void CheckColumnIdentifier(string name)
		{
			if (string.IsNullOrEmpty(name) || char.IsDigit(name[0]) || name[0] == '$'
				|| !name.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '$'))
				throw new DataSourceException(S.exFmt("invalid column name: {0}", name));
		}

		/// <summary>
		/// Formats the value as text, doubles every single quote and wraps the result in quotes.
		/// For example, O'Brien becomes 'O''Brien'.
		/// </summary>
		private static string ToSqlLiteral(object value)
		{
			return "'" + ExString.exFmt("{0}", value).Replace("'", "''") + "'";
		}

	    /// <summary>
	    /// Writes one tbl_cultures row per culture entry of the imported file, using a single
	    /// prepared insert whose parameter values are replaced on each pass.
	    /// </summary>
	    private void ImportNewCultures(List<CultureEntry> culs, Cul refCul, int fileID, DbTransaction dba)
        {
            DbCommand culCmd = ExtDB.CreateCommand(dba, "insert into tbl_cultures(culture,replaceculture,sourcefileid,sourcefilelanguage,sourcefilecolumnindex,codepage,mappingcodepage,compression) values(:culture,:replaceculture,:sourcefileid,:sourcefilelanguage,:sourcefilecolumnindex,:codepage,:mappingcodepage,:compression)");
            culCmd.Parameters.Add(dbf__.CreateParameter("culture", DbType.String));
            culCmd.Parameters.Add(dbf__.CreateParameter("replaceculture", DbType.String));
            culCmd.Parameters.Add(dbf__.CreateParameter("sourcefileid", DbType.Int32));
            culCmd.Parameters.Add(dbf__.CreateParameter("sourcefilelanguage", DbType.String));
            culCmd.Parameters.Add(dbf__.CreateParameter("sourcefilecolumnindex", DbType.Int32));
            culCmd.Parameters.Add(dbf__.CreateParameter("codepage", DbType.Int32));
            culCmd.Parameters.Add(dbf__.CreateParameter("mappingcodepage", DbType.Int32));
            culCmd.Parameters.Add(dbf__.CreateParameter("compression", DbType.Boolean));
            culCmd.Prepare();

            foreach(CultureEntry ce in culs){
                // For an entry parsed as the invariant culture, the raw culture string is stored
                // instead. This is how unparseable names from the file survive, and ImportedFiles
                // and GetCultureMappings map them back the same way.
                if (ce.Int == Cul.InvariantCulture)
                    culCmd.Parameters["culture"].Value = ce.IntCulStr;
                else
					culCmd.Parameters["culture"].Value = ce.Int.Name;
				culCmd.Parameters["replaceculture"].Value = ce.Eff.Name;
				culCmd.Parameters["sourcefileid"].Value = fileID;
				culCmd.Parameters["sourcefilelanguage"].Value = ce.EffDispName;
				// The column index is always -1 for files imported into this database.
				culCmd.Parameters["sourcefilecolumnindex"].Value = -1;
				// Both code-page columns receive the LCID of the effective culture.
				culCmd.Parameters["codepage"].Value = ce.Eff.LCID;
				culCmd.Parameters["mappingcodepage"].Value = ce.Eff.LCID;
				// Only the entry whose effective culture equals the reference culture is flagged
				// for compression.
				culCmd.Parameters["compression"].Value = ce.Eff.Equals(refCul);
                culCmd.ExecuteNonQuery();
            }
        }


		/// <summary>
		/// Turns the source file's translation table into in-memory header and translation tables
		/// shaped like the database columns. Each source row yields one header row, one translation
		/// row per imported culture, and one empty translation row per culture in culsMissingDS.
		/// Every column definition must belong to the header table or the translation table; any
		/// other definition hits throw null, which raises NullReferenceException.
		/// </summary>
		private static Tbls CreateUncompressedTables(PrgSinkIF ps, List<ColDef> colDefs, CulEntryColl CulColDS, List<Cul> culsMissingDS, DataTable dsTrns, Cul refculture, bool keepnumbers)
        {
            var retTbls = new Tbls();
            foreach (ColDef cd in colDefs){
                DataColumn dc = new DataColumn(cd.Name, cd.Typ) { DefaultValue = cd.DefVal };
                if (cd.isTblHead){
                    retTbls.tbl_header.Columns.Add(dc);
                }else if (cd.isTblTrn) {
                    retTbls.tbl_trans.Columns.Add(dc);
                } else {
                    throw null;
                }
            }

			ps.Reset(dsTrns.Rows.Count);
            foreach (DataRow dbtrns in dsTrns.Rows)
            {
                ExPrgSinkIF.Inc(ps);
                TEContentType ct = ExDataRow.getCT(dbtrns);

                DataRow newrw_hd = retTbls.tbl_header.NewRow();
                foreach (DataColumn cn in retTbls.tbl_header.Columns){
                    // Header values come from a same-named source column when there is one,
                    // otherwise from the row's misc info for the columns listed in DFC.MiscCols.
                    // All other header columns keep their DefaultValue.
                    if (dsTrns.Columns.Contains(cn.ColumnName)){
                        newrw_hd[cn] = dbtrns[cn.ColumnName];
                    }else if (DFC.MiscCols.Contains(cn.ColumnName)){
                        newrw_hd[cn] = ExDataRow.getMsc(dbtrns).getVal(cn.ColumnName);
                    }
                }
                retTbls.tbl_header.Rows.Add(newrw_hd);

                // Translatability is only decided when the file has the reference culture as an
                // effective culture. Otherwise header rows keep the default value of that column.
                if (CulColDS.HasEffCul(refculture))
                {
                    string rawsrc = ExDataRow.getTxtRaw(dbtrns, refculture);
                    // Tagged content is converted before the blank and number checks, so those
                    // checks see the converted text.
                    if (Telvinia.Data.Base.ExTEContentType.hasTags(ct))
                    {
                        rawsrc = StringOpsXML.TagNatToTelviniaTT(ct, rawsrc);
                    }

                    // A blank or whitespace-only reference text marks the header as not
                    // translatable.
                    if (rawsrc.exIsNullOrWS())
                    {
                        newrw_hd.setHeadTrnAble(false);
                    }
                    else
                    {
                        // A numeric reference text is copied into every other imported culture of
                        // the source row before the translation rows are built below, so the
                        // targets pick up the number. The header is translatable only when
                        // keepnumbers is set. For example, "42" with keepnumbers false fills all
                        // targets with "42" and marks the row not translatable.
                        var isNumber = rawsrc.IsNumber();
                        if (isNumber) {
                            foreach (var item in CulColDS.getCulsForImport()){
                                if (!item.Eff.Equals(refculture))
                                    dbtrns.setTxtRaw(item, rawsrc);
                            }
                        }
                        newrw_hd.setHeadTrnAble(!isNumber | keepnumbers);
                    }

                }

                foreach (CultureEntry ce in CulColDS.getCulsForImport())
                {
                    DataRow newrw_tr = retTbls.tbl_trans.NewRow();
                    foreach (DataColumn cn in retTbls.tbl_trans.Columns){
                        // The text column is skipped here because the culture-specific text is set
                        // explicitly just after.
                        if (cn.ColumnName != TblTD.tbl_translation_datafield_txt &&
                            dsTrns.Columns.Contains(cn.ColumnName)){
                            newrw_tr[cn] = dbtrns[cn.ColumnName];
                        }
                    }
                    newrw_tr.setTrnsCul(ce.EffName);
                    newrw_tr.setTrnsTxt(dbtrns.getTxtRaw(ce));
                    newrw_tr.setTrnsTID(dbtrns.getTrnID());
                    retTbls.tbl_trans.Rows.Add(newrw_tr);
                }

                // ImportDataDB passes its culsMissingPG list here, meaning the project's cultures
                // that the file lacks. Each such culture gets an empty text, converted for the
                // row's content type, so every header still has a row in every project culture.
                foreach (Cul c in culsMissingDS)
                {
                    DataRow newrw_tr = retTbls.tbl_trans.NewRow();
                    foreach (DataColumn cn in retTbls.tbl_trans.Columns){
                        // Translation-specific columns are not copied from the source. The tid
                        // column is always set from the row's translation id.
                        if (!StringOpsDta.isDtaTrn(cn.ColumnName) && dsTrns.Columns.Contains(cn.ColumnName)){
                            newrw_tr[cn] = dbtrns[cn.ColumnName];
                        }else if (cn.ColumnName == TblTD.tbl_translation_datafield_tid){
                            newrw_tr[cn] = dbtrns.getTrnID();
                        }
                    }
                    newrw_tr.setTrnsCul(c.Name);
                    newrw_tr.setTrnsTxt(StringOpsXML.ConvertText(ct, string.Empty));
                    newrw_tr.setTrnsTID(dbtrns.getTrnID());
                    retTbls.tbl_trans.Rows.Add(newrw_tr);
                }
            }
            return retTbls;
        }

        /// <summary>
        /// Inserts the prepared header rows and translation rows, shifting every id by offset,
        /// which is the previous maximum header id. It then adds empty rows in the file's new
        /// cultures for texts that existed before this import. Runs inside the import transaction.
        /// </summary>
        private void ImportNewTranslations(PrgSinkIF ps, DateTime now, int offset, Tbls tbls, Cul culRef, int fileID, List<Cul> culsMissingPG, DbTransaction dba)
        {
            string sqlCmd = "insert into tbl_translation_header({0}sourcefileid) values({1}:sourcefileid);";
            string headercols = "";
            string headercolssep = "";
            // Each column name is followed by ", " so the fixed sourcefileid closes the list. For
            // example, columns id and contenttype give "insert into tbl_translation_header(id,
            // contenttype, sourcefileid) values(:id, :contenttype, :sourcefileid);".
            foreach (DataColumn cn in tbls.tbl_header.Columns){
                headercols = headercols + cn.ColumnName + ", ";
                headercolssep = headercolssep + ":" + cn.ColumnName + ", ";
            }
            sqlCmd = S.exFmt(sqlCmd, headercols, headercolssep);
            DbCommand cmdHeader = ExtDB.CreateCommand(dba, sqlCmd);
            foreach (DataColumn cn in tbls.tbl_header.Columns){
                // Each parameter's DbType comes from the column's .NET type, so every header
                // column type must be present in DBTypeMappings.
                cmdHeader.Parameters.Add(dbf__.CreateParameter(cn.ColumnName, DBTypeMapping.DbTypeMappings[cn.DataType]));
            }
            cmdHeader.Parameters.Add(dbf__.CreateParameter("sourcefileid", DbType.Int32));
            cmdHeader.Prepare();

			ps.Reset(tbls.tbl_header.Rows.Count);
            foreach (DataRow rw in tbls.tbl_header.Rows)
            {
                ExPrgSinkIF.Inc(ps);
                foreach (DataColumn cn in tbls.tbl_header.Columns){
                    if (cn.ColumnName == TblTH.tbl_translation_header_datafield_id){
                        // Ids are shifted past the existing ones. For example, with a previous
                        // maximum of 1200, header row 5 is stored as 1205.
                        cmdHeader.Parameters["id"].Value = offset + rw.getHeadTrnID();
                    }else{
                        cmdHeader.Parameters[cn.ColumnName].Value = rw[cn];
                    }
                }
                cmdHeader.Parameters["sourcefileid"].Value = fileID;
                // These timestamp and user parameters are looked up by name, and parameters were
                // only created for the header columns, so the header table must contain these four
                // columns.
                cmdHeader.Parameters["createdate"].Value = now;
                cmdHeader.Parameters["createusr"].Value = TEMaster.Creds.un;
                cmdHeader.Parameters["changedate"].Value = now;
                cmdHeader.Parameters["changeusr"].Value = TEMaster.Creds.un;
                cmdHeader.ExecuteNonQuery();
            }

			// create translations
            List<int> cashedTIDs = getAllTIDsByCul(dba, culRef);
            DbCommand cmdins = getCmdSaveTrn(dba);
			

			ps.Reset(tbls.tbl_trans.Rows.Count);
            foreach (DataRow dbtrns in tbls.tbl_trans.Rows){
                ExPrgSinkIF.Inc(ps);
                // Uses the same offset as the headers, so each translation row points at its
                // shifted header id.
                saveTrn(cmdins, now, dbtrns[TblTD.tbl_translation_datafield_txt] as string, dbtrns[TblTD.tbl_translation_datafield_culture] as string, offset + (int)dbtrns["tid"]);
				cmdins.ExecuteNonQuery();
			}

            // save missing cultures
            if (culsMissingPG.Count < 1)
                return;

            DbCommand cmdmiss = getCmdSaveTrn(dba);
            ps.Reset(tbls.tbl_header.Rows.Count);
            foreach (int tid in cashedTIDs){
                ExPrgSinkIF.Inc(ps);
                foreach (Cul c in culsMissingPG){
                    saveTrn(cmdmiss, now, "", c.Name, tid);
					try {
						cmdmiss.ExecuteNonQuery();
					}
					catch (Exception)
					{
						throw;
					}
				}
			}
        }

		/// <summary>
		/// Prepares the reusable insert into tbl_translation. saveTrn only fills its parameters, so
		/// callers must execute the command after each fill.
		/// </summary>
		private DbCommand getCmdSaveTrn(DbTransaction dba)
		{
			var dbcmd =ExtDB.CreateCommand(dba,  "insert into tbl_translation(tid,culture,txt,createdate,createusr,changedate,changeusr) values(:tid,:culture,:txt,:createdate,:createusr,:changedate,:changeusr)");
			dbcmd.Parameters.Add(dbf__.CreateParameter("tid", DbType.Int64));
			dbcmd.Parameters.Add(dbf__.CreateParameter("culture", DbType.String));
			dbcmd.Parameters.Add(dbf__.CreateParameter("txt", DbType.String));
			dbcmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime));
			dbcmd.Parameters.Add(dbf__.CreateParameter("createusr", DbType.String));
			dbcmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime));
			dbcmd.Parameters.Add(dbf__.CreateParameter("changeusr", DbType.String));
			dbcmd.Prepare();
			return dbcmd;
		}

        /// <summary>
        /// Sets one row's values on the prepared insert. Creation and change share the same
        /// timestamp and user.
        /// </summary>
        private void saveTrn(DbCommand cmd, DateTime now, string trn, string cul, int tid)
        {
            cmd.Parameters["tid"].Value = tid;
            cmd.Parameters["culture"].Value = cul;
            cmd.Parameters["txt"].Value = trn;
            cmd.Parameters["createdate"].Value = now;
            cmd.Parameters["createusr"].Value = TEMaster.Creds.un;
            cmd.Parameters["changedate"].Value = now;
            cmd.Parameters["changeusr"].Value = TEMaster.Creds.un;
        }

		/// <summary>
		/// Returns the tids that have a row in the given culture. When the in-memory culture
		/// collection is empty, as for a project with no import yet, it returns an empty list
		/// without querying.
		/// </summary>
		private List<int> getAllTIDsByCul(DbTransaction dba, Cul c)
		{
			List<int> cashedTIDs = new List<int>();
			if (CulCol.Count > 0){
				using (DbCommand cmd = ExtDB.CreateCommand(dba, S.exFmt("select {0} from {1} where {2} = '{3}';", TblTD.tbl_translation_datafield_tid, TblTD.tbl_translation_name, TblTD.tbl_translation_datafield_culture, c.Name))){
					using (DbDataReader dr = cmd.ExecuteReader())
					while (dr.Read())
						cashedTIDs.Add((int)dr[TblTD.tbl_translation_datafield_tid]);
				}
			}
			return cashedTIDs;
		}

        /// <summary>
        /// Maps every fullid in tbl_expand to the compressid of its representative, advancing
        /// progress per row. It returns null if cancellation is requested, and a duplicate fullid
        /// throws ArgumentException.
        /// </summary>
        private Dictionary<int,int> getTidToCid(DbConnection dbc, PrgSinkIF ps)
        {
			ps.Reset(ExtDB.GetScalarInt2(dbc, "select count(*) from tbl_expand"));

			Dictionary<int, int>  trnToBelneren = new Dictionary<int, int>();
            using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select fullid, compressid from tbl_expand"))
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
					if (ps.CancellationPending)
						return null;
                    trnToBelneren.Add((int)dr["fullid"],  (int)dr["compressid"]);
					ExPrgSinkIF.Inc(ps);
				} 
            }
            return trnToBelneren;
        }

		/// <summary>
		/// Indexes rows by tid and then by culture name. A second row for the same tid and culture
		/// throws ArgumentException.
		/// </summary>
		private Dictionary<int, Dictionary<string, DataRow>> getTidToSrcToRow(DataTable tblTrn)
        {
            // create lookups
            Dictionary<int, Dictionary<string, DataRow>>  tblTableRows = new Dictionary<int, Dictionary<string, DataRow>>();
            foreach (DataRow rw in tblTrn.Rows)
            {
                int tid = (int)rw[TblTD.tbl_translation_datafield_tid];
                if (!tblTableRows.ContainsKey(tid))
                    tblTableRows.Add(tid, new Dictionary<string, DataRow>());
                tblTableRows[tid].Add((string)rw[TblTD.tbl_translation_datafield_culture], rw);
            }
            return tblTableRows;
        }

		/// <summary>
		/// Same index for TrnRow objects, keyed by the culture's IETF tag. For example, rows (tid
		/// 7, de-DE) and (tid 7, en-US) share one inner dictionary.
		/// </summary>
		private Dictionary<int, Dictionary<string, TrnRow>> getTidToSrcToRow(List<TrnRow> tblTrn)
		{
			Dictionary<int, Dictionary<string, TrnRow>> tblTableRows = new Dictionary<int, Dictionary<string, TrnRow>>();
			foreach (TrnRow rw in tblTrn)
			{
				int tid = rw.tid;
				if (!tblTableRows.ContainsKey(tid))
					tblTableRows.Add(tid, new Dictionary<string, TrnRow>());
				tblTableRows[tid].Add(rw.cul.IetfLanguageTag, rw);
			}
			return tblTableRows;
		}

        /// <summary>
        /// Loads every translation row and fills in expanded texts. For each header whose expand
        /// entry points at a different representative, each culture's text is derived from that
        /// row's own reference text and the representative's reference and target texts. It returns
        /// all rows, or null if cancellation is seen while scanning headers. A null reference
        /// culture is rejected at the start.
        /// </summary>
        private List<TrnRow> ExpandTranslations(PrgSinkIF ps, Cul culRef)
        {        
            if (culRef == null)
                throw null;
            
            using (var dbc = dbf__.OpenConnection(false))
            {
				// source lookup
				List<TrnRow> tblTableRows = ReadTrnRows(dbc, ps);
				if (culRef == null)
					return tblTableRows;


				Dictionary<int, Dictionary<string, TrnRow>> tblSrcTableRows = getTidToSrcToRow(tblTableRows);

				// get Caching Table
				Dictionary<int, int> trnToBelneren = getTidToCid(dbc, ps);

				// expand lookup
				ps.Reset(ExtDB.GetScalarInt2(dbc, "select count(*) from " + TblTH.tbl_translation_header_name));
                using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select " + TblTH.tbl_translation_header_datafield_id + ", " + TblTH.tbl_translation_header_datafield_contenttype + " from " + TblTH.tbl_translation_header_name + ";"))
                using (DbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
						if (ps.CancellationPending)
							return null;
                        int id = (int)dr[TblTH.tbl_translation_header_datafield_id];
                        TEContentType ct = ExtDataReader.getCT(dr);
                        // Headers without an expand entry keep their stored texts.
                        if (trnToBelneren.ContainsKey(id))
                        {
                            int cmpid = trnToBelneren[id];
                            // A header that is its own representative already holds the texts
                            // shown for the group, so it is left unchanged.
                            if (cmpid != id)
                            {
                                // Requires both the representative and this header to have a row
                                // in the reference culture and in every project culture. A missing
                                // one raises KeyNotFoundException.
                                TrnRow belnerenSrcTrn = tblSrcTableRows[cmpid][culRef.Name];
                                TrnRow rawSrcTrn = tblSrcTableRows[id][culRef.Name];
                                foreach (CultureEntry ce in CulCol.getAllCuls())
                                {
                                    TrnRow belnerenTgtTrn = tblSrcTableRows[cmpid][ce.Int.Name];
                                    TrnRow rawTgtTrn = tblSrcTableRows[id][ce.Int.Name];

                                    string rawSrc = rawSrcTrn.Trn;
                                    TxtPair belnerenTxts = new TxtPair(belnerenSrcTrn.Trn, belnerenTgtTrn.Trn);
                                    // The target for this row is computed by
                                    // StringOpsXML2.transitiveTranslation from the row's own
                                    // source text and the representative's source/target pair,
                                    // interpreted with the header's content type.
                                    string trans = StringOpsXML2.transitiveTranslation(rawSrc, belnerenTxts, ct);
                                    rawTgtTrn.Trn = trans;
                                }
                            }
                        }
						ExPrgSinkIF.Inc(ps);
                    }
                }
                return tblTableRows;
            }
        }

		/// <summary>
		/// Builds a TrnRow from the reader by column name. Each cast requires a non-null value of
		/// that type, and a NULL or an unparseable culture throws.
		/// </summary>
		private TrnRow ReadTrnRow(DbDataReader dr)
		{
			object[] rwobj = new object[dr.FieldCount];
			dr.GetValues(rwobj);
			try {
				return new TrnRow(
					(int)dr[TblTD.tbl_translation_datafield_id]
					, (int)dr[TblTD.tbl_translation_datafield_tid]
					, CulFac.FromIETF((string)dr[TblTD.tbl_translation_datafield_culture])
					, (string)dr[TblTD.tbl_translation_datafield_txt]
					, (DateTime)dr[TblTD.tbl_translation_datafield_createdate]
					, (DateTime)dr[TblTD.tbl_translation_datafield_changedate]
					, (string)dr[TblTD.tbl_translation_datafield_createusr]
					, (string)dr[TblTD.tbl_translation_datafield_changeusr]
					, ExtEditState.toEditState((string)dr[TblTD.tbl_translation_datafield_editstate])
					, (int)dr[TblTD.tbl_translation_datafield_customflags]
					);
			}
			catch (Exception) {
				throw;
			}
		}

		/// <summary>
		/// Reads all translation rows ordered by id. The count query sizes the progress sink.
		/// </summary>
		private List<TrnRow> ReadTrnRows(DbConnection dbc, PrgSinkIF ps)
		{
            return ExtDB.ExCmdReadAll<TrnRow>(dbc, S.exFmt("select * from {0} order by {1};", TblTD.tbl_translation_name, TblTD.tbl_translation_datafield_id),
				ReadTrnRow
				, S.exFmt("select count(*) from {0};", TblTD.tbl_translation_name)
				, ps
			);
		}

		/// <summary>
		/// Loads a table with its source schema from FillSchema, then reads the rows by hand so
		/// progress and cancellation are honoured. It returns null on cancellation. A null or empty
		/// where gives no where clause. The table must have a column named like the translation id,
		/// because results are ordered by it.
		/// </summary>
		private DataTable ReadFullTable(PrgSinkIF ps, DbConnection dbc, string table, string where)
		{
			DataTable dt = new DataTable();
			string whereClause = (where.exIsNullOrEmpty()) ? "" : string.Format("where {0}", where);
            DbDataAdapter dbda = dbf__.CreateDataAdapter(dbc,
				ExString.exFmt("select * from {0} {1} order by {2};",
				table, whereClause, TblTD.tbl_translation_datafield_id));
			dbda.FillSchema(dt, SchemaType.Source);

			ps.Reset(ExtDB.GetScalarInt2(dbc, ExString.exFmt("select count(*) from {0} {1};", table, whereClause)));

			using (DbCommand cmd = ExtDB.CreateCommand(dbc, ExString.exFmt("select * from {0} {1} order by {2};",
				table, whereClause, TblTD.tbl_translation_datafield_id)))
			using (DbDataReader r = cmd.ExecuteReader())
			{
				while (r.Read()){
					if (ps.CancellationPending)
						return null;
					DataRow dr = dt.NewRow();
					object[] ia = new object[r.FieldCount];
					r.GetValues(ia);
					dr.ItemArray = ia;
					dt.Rows.Add(dr);
					ExPrgSinkIF.Inc(ps);
				}
			}
			return dt;
		}

		private DataTable ReadFullTable(PrgSinkIF ps, DbConnection dbc, string table)
		{
			return ReadFullTable(ps, dbc, table, null);
		}

        /// <summary>
        /// find the sourcename ID-crc pared
        /// </summary>
        /// <param name="filecrc">crc 64 bit</param>
        /// <param name="sourcefile">soucrefile name</param>
        /// <param name="fuzzy_match">used ftype. PG: fix=false, csv=true</param>
        private int FindSourcefileID(long filecrc, string sourcefile, bool fuzzy_match)
        {
            int retID = -1;

            var srcFiles = AdaDBDS.I.getSrcFiles(dbf__);

            if (filecrc != 0)
            {
                var crcMatches = srcFiles.FindAll(p => p.crc == filecrc).ToList();
                if (crcMatches.Count == 1)
                    retID = crcMatches[0].id;
            }

            if (retID != -1)
                return retID;

            foreach (var r in srcFiles.RowsCopy)
            {
                if (sourcefile == r.path)
                    retID = r.id;
            }

            if (retID != -1)
                return retID;

            if (fuzzy_match)
            {
                foreach (var r in srcFiles.RowsCopy)
                {
                    if (Path.GetFileName(sourcefile) == Path.GetFileName(r.path))
                        retID = r.id;
                }
            }
            return retID;
        }

        /// <summary>
        /// Creates the context-information object on first call and returns the same instance
        /// afterwards.
        /// </summary>
        public override CtxInfoAbs GetContextInformation()
        {
            if (CtxInfo == null)
                CtxInfo = new PostgresDBContextInformation(dbf__, TEMaster.Creds.un);
            return CtxInfo;
        }

        /// <summary>
        /// Computes the CRC of the file on disk and checks for a CRC or exact-path match, without
        /// the file-name-only fallback. The file must exist and be readable.
        /// </summary>
        public override bool HasExactSourcefileMatch(string sourcefile)
        {
            using (FileStream fs = new FileStream(sourcefile, FileMode.Open, FileAccess.Read))
            {
                long filecrc = DSHelpers.CalculateCRC(fs);
                return FindSourcefileID(filecrc, sourcefile ,false) != -1 ? true : false;
            }
        }

        /// <summary>
        /// Adds a "misc" column that holds MiscInfo objects for each row.
        /// </summary>
        protected override DataTable CreateTranslationDataTable()
		{
			DataTable tbl = base.CreateTranslationDataTable();
			tbl.Columns.Add(new DataColumn("misc", typeof(MiscInfo)));
			return tbl;
		}

        /// <summary>
        /// Caches whether the header table has a "tid" column. It is computed on first access and
        /// never reset.
        /// </summary>
        private bool? hasTID_;
        /// <summary>the header table has a text id column "tid" (column definitions)</summary>
        private bool hasTID => hasTID_ ?? (bool)(hasTID_ = AdaDBDS.I.getTranslationColumns(dbf__).Any(p => p.isTblHead && p.Name == "tid"));

        /// <summary>
        /// Builds two indexes over the expanded rows, limited to the cultures of one source file:
        /// tid to culture to row, and culture to tid to row. It returns (null, null) when expansion
        /// was cancelled. culTrns is a lazy query, so the whole row list is scanned twice per
        /// culture. A duplicate tid within one culture throws ArgumentException.
        /// </summary>
        private (Dictionary<int, Dictionary<Telvinia.Data.Base.Cul, TrnRow>> byTid, Dictionary<Telvinia.Data.Base.Cul, Dictionary<int, TrnRow>> byCul) getCulToTIDToRow(tblCulsRep tblCuls, Telvinia.Data.Base.Cul src, PrgSinkIF ps)
        {
            var vexp = ExpandTranslations(ps, src);
            if (vexp == null)
                return (null, null);
            var byTid = new Dictionary<int, Dictionary<Cul, TrnRow>>();
            var byCul = new Dictionary<Cul, Dictionary<int, TrnRow>>();
            var itco = tblCuls.GetEnumerator();
            while (itco.MoveNext())
            {
                var culRow = itco.Current;
                var tidToRow = new Dictionary<int, TrnRow>();

                var culTrns = vexp.Where(p => p.cul == culRow.Rep);
                foreach (var p in culTrns)
                {
                    tidToRow.Add(p.tid, p);
                }
                byCul.Add(culRow.Rep, tidToRow);

                foreach (var p2 in culTrns)
                {
                    if (!byTid.ContainsKey(p2.tid))
                        byTid.Add(p2.tid, new Dictionary<Cul, TrnRow>());
                    byTid[p2.tid].Add(culRow.Rep, p2);
                }
            }
            return (byTid, byCul);
        }
        /// <summary>
        /// Exports the texts of one imported file. It finds the file by CRC, then path, then
        /// optionally file name, and loads the file's cultures and headers. It then expands all
        /// translations and emits one row per header, with a text column per culture and a TextID
        /// column when the header table has "tid". It returns null when header loading or the row
        /// loop is cancelled.
        /// </summary>
        public DataTable GetExportTranslations(PrgSinkIF ps, Telvinia.Data.Base.Cul src, string file, bool fuzzy)
        {
            FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
            long filecrc = DSHelpers.CalculateCRC(fs);
            fs.Close();

            int fileID = FindSourcefileID(filecrc, file, fuzzy);
            // With no matching source file there is nothing to export, so this is an error rather
            // than an empty table.
            if (fileID == -1)
				throw new DataSourceException("No matching sourcefile found for " + file);

			// The connection is only needed for the two loads and is disposed right after them.
			DbConnection dbc = dbf__.OpenConnection(false);
            tblCulsRep tblCuls = loadTblCuls(dbc, fileID);
            tblHeadRep tblHeaders = loadTblHeaders(dbc, ps, fileID);
            dbc.Dispose();

            if (tblHeaders == null)
				return null;


			var rowMaps = getCulToTIDToRow(tblCuls, src, ps);
            Dictionary<int, Dictionary<Cul, TrnRow>> trnsByTid = rowMaps.byTid;

			DataTable dtResult = CreateTranslationDataTable();

            var exportRows = new List<tblExpRow>();

			if (hasTID)
				dtResult.Columns.Add(new DataColumn("TextID", typeof(string)));
            foreach (var ce1 in tblCuls)
                dtResult.Columns.Add(new DataColumn(ce1.Rep.ColNameText, typeof(string)) { AllowDBNull = false, DefaultValue = "" });

			ps.Reset(tblHeaders.Count);
            foreach (var row in tblHeaders)
            {
				if (ps.CancellationPending)
					return null;
				DataRow newrow = dtResult.NewRow();

				// find header row and add to new row
				newrow.setMsc(new MiscInfo(row.TrnID, row.LineNO, false));
				// Each header's line number is carried in MiscInfo and TrnExp next to its
				// translation id.
				var newKeys = new TrnExp(row.TrnID, row.LineNO);
				newrow.setChg(true);

				if (hasTID)
					newrow.setTxtID(row.TID);

                foreach (var cultureRow in tblCuls)
                {
                    // Every header must have a row in each of the file's cultures. Otherwise this
                    // lookup throws KeyNotFoundException.
                    var trn = trnsByTid[row.TrnID][cultureRow.Rep];
                    string entry = trn.Trn;
                    newrow[cultureRow.Rep.ColNameText] = entry;
                    newKeys.CulToTxt.Add(cultureRow.Rep.IetfLanguageTag, entry);
                }
                dtResult.Rows.Add(newrow);
                exportRows.Add(new tblExpRow(newKeys, new MiscInfo(row.TrnID, row.LineNO, false)));
                ExPrgSinkIF.Inc(ps);
			}

			// AcceptChanges leaves every row Unchanged, while the change flag set with setChg
			// stays true as a column value.
			dtResult.AcceptChanges();
			
			return dtResult;

		}

		/// <summary>
		/// Imports translations from a cache inside one transaction. The transaction is kept in
		/// dbaImporttrn so the updTrn calls made through the getSaveTrn callback join it. The
		/// translation memory is locked unless updTM is set. Column-changed handling is suspended
		/// so the callback's in-memory edits do not also trigger per-cell writes outside the
		/// transaction. Any failure rolls back and is wrapped in DataSourceException.
		/// </summary>
		public override int ImportTranslations(TranslationMemoryIF tm, PrgSinkIF ps, List<DataRow> rows, TMRawCacheIF import, bool ow, List<Cul> usedTgts, bool updTM)
		{
			TrnImpCacheIF importMap = TranslationImport.CreImportMapPG(import, usedTgts);

			// inform user on duplicate entries
			if (importMap.duplicates > 0)
				OnDataSourceWarning("warning.ImportMultipleTranslations", importMap.duplicates);

			using (DbConnection dbc = dbf__.OpenConnection())
			{
				dbaImporttrn = dbc.BeginTransaction();
				try {
					if (tm != null)
						tm.LockChanges = !updTM;
					SuspendColumnChanged = true;
					int irs = TranslationImport.ImportAll(this, getSaveTrn(tm), ps, rows, ow, importMap);
					dbaImporttrn.Commit();
					return irs;
				}
				catch (Exception e) {
					dbaImporttrn.Rollback();
					throw new DataSourceException(e.Message, e);
				}
				finally {
					if (tm != null)
						tm.LockChanges = false;
					SuspendColumnChanged = false;
				}
			}
		}

		/// <summary>
		/// Valid only while ImportTranslations runs, and used by the import variant of updTrn.
		/// </summary>
		DbTransaction dbaImporttrn;

		/// <summary>
		/// Updates the text, change stamp and custom flags of one tid in the target culture, inside
		/// the current import transaction. The flags are narrowed from long to int.
		/// </summary>
		private void updTrn(object id, FullRowTxts rowTxts, PostgreSQLDataSource ds, long newFlags, string trn){
			int ix = (int)id;
			try
			{
                DbCommand cmd = ExtDB.CreateCommand(dbaImporttrn, ExString.exFmt("update {3} set (txt, changedate, changeusr, customflags) = (:v,:changedate,:changeusr, :flags) where {1}={0} and culture='{2}';", id, TblTD.tbl_translation_datafield_tid, rowTxts.cp.Tgt.Name, TblTD.tbl_translation_name));
                cmd.Parameters.Add(ds.dbf__.CreateParameter("v", DbType.String, trn));
                cmd.Parameters.Add(ds.dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(ds.dbf__.CreateParameter("changeusr", DbType.String, ds.TEMaster.Creds.un));
                cmd.Parameters.Add(ds.dbf__.CreateParameter("flags", DbType.Int32, (int)newFlags));
                cmd.ExecuteNonQuery();
            }
			catch (Exception) {
				throw;
			}
		}

		/// <summary>
		/// Updates text and change stamp for one tid and culture within the given transaction,
		/// leaving the flags untouched.
		/// </summary>
		private void updTrn(DbTransaction dba, object id, string result, Cul cul)
		{
            DbCommand cmd = ExtDB.CreateCommand(dba, ExString.exFmt("update {3} set (txt, changedate, changeusr) = (:v, :changedate,:changeusr) where {1}={0} and culture='{2}';", id, TblTD.tbl_translation_datafield_tid, cul.Name, TblTD.tbl_translation_name));
			cmd.Parameters.Add(dbf__.CreateParameter("v", DbType.String, result));
			cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
			cmd.Parameters.Add(dbf__.CreateParameter("changeusr", DbType.String, TEMaster.Creds.un));
			cmd.ExecuteNonQuery();
		}

        /// <summary>
        /// Returns the per-row save callback that TranslationImport.ImportAll invokes. It writes
        /// the text into the cached row, marks the row changed and ORs the manual-translation flag
        /// into the existing flags, so earlier flags stay set. It then persists the change, feeds
        /// the pair to the translation memory when there is one, and raises OnDataChanged.
        /// </summary>
        private Action<DataRow, FullRowTxts, string> getSaveTrn(TranslationMemoryIF tm)
        {
			var ds=this;
            return (row, rowTxts, trn) =>
                {
                    row.setTxtRaw(rowTxts.cp.Tgt, trn);
                    row.setChg(true);

                    long newFlags = row.getFlags(rowTxts.cp.Tgt) | (long)DSRowTranslatedTypeFlags.TrnManual;
                    row.setFlags(rowTxts.cp.Tgt, newFlags);
                    updTrn(row.getTrnID(), rowTxts, ds, newFlags, trn);

 					// notify sender
                    if (tm != null)
                        tm.UpdateEntry(new TxtPair(rowTxts.raw.Src, trn), rowTxts.ct, EffCuls, Filename);

                    OnDataChanged(row.getTrnIDInt(), rowTxts.cp.Tgt.ColNameText);
                    ChangedFromCurrentRevision = true;
                };
        }

        /// <summary>
        /// Clears the text of one culture for the given rows in one transaction. Rows locked by
        /// another session are skipped but still count for progress. Each text is parsed for its
        /// content type and cleared through the document model before it is written back.
        /// Column-changed handling is suspended so the row update is not written a second time, and
        /// the flag is reset on both the success and the failure path.
        /// </summary>
        public override void ClearTextColumn(PrgSinkIF ps, List<DataRow> rows, Cul cul)
        {
            SuspendColumnChanged = true;
            ps.Reset(rows.Count);
            using (DbConnection dbc = dbf__.OpenConnection())
            {
                DbTransaction dba = dbc.BeginTransaction();
                try
                {
                    foreach (DataRow rw in rows){
                        if (!IsCellLockedByOther(TblTD.tbl_translation_name, (int)rw[TblTD.tbl_translation_datafield_id], TblTD.tbl_translation_datafield_txt, cul.Name)){
                            TextParserIF tp = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDataRow.getCT(rw));
                            string raw = ExDataRow.getTxtRaw(rw, cul);
                            DocumentIF doc = tp.RawToDoc(raw);
                            doc.ClearText();
                            string rawNew = tp.DocToRaw(doc).ToString();
                            ExDataRow.setTxtRaw(rw, cul, rawNew);
                            updTrn(dba, rw.getTrnID(), rawNew, cul);
                        }
                        ExPrgSinkIF.Inc(ps);
                    }
                    dba.Commit();
                }
                catch (Exception)
                {
                    dba.Rollback();
                    SuspendColumnChanged = false;
                    throw;
                }
            }
            SuspendColumnChanged = false;
        }


        /// <summary>
        /// A stream whose CRC cannot be read is reported as DataSourceException. Otherwise the
        /// first stored file with the same name decides the result: Identical when the CRC matches,
        /// CRCMismatch when it does not. When no name matches, the result is No. Only datasources
        /// with a row in tbl_datasource_files are considered.
        /// </summary>
        public override SourceExistState FileExists(DSFileIF fileds)
        {
            long filecrc;
            try
            {
                filecrc = fileds.StreamCRC;
            }
            catch (Exception e)
            {
                throw new DataSourceException("Could not open file for reading.", e);
            }

            DataTable dt = ExtDB.exFill(dbf__, "select sourcefilename, sourcefilecrc from tbl_datasource join tbl_datasource_files on datasource_id = tbl_datasource.id");
            var retVal = SourceExistState.No;
            foreach (DataRow dr in dt.Rows)
            {
                if ((string)dr[TblDS.tbl_datasource_datafield_sourcefilename] == fileds.Filename)
                {
                    return (long)dr[TblDS.tbl_datasource_datafield_sourcefilecrc] == filecrc ? 
						SourceExistState.Identical : 
						SourceExistState.CRCMismatch;
                }
                retVal = SourceExistState.No;
            }
            return retVal;
        }

        /// <summary>
        /// Deletes the lock row that matches all four keys. It does not filter by session, so it
        /// removes any session's lock on that cell. Null strings become empty, matching the empty
        /// culture LockCell stores. Database errors are logged and not rethrown.
        /// </summary>
        public override void UnlockCell(string sourcetable, object id, string column, string culture)
        {
			try {
				using (var dbc = dbf__.OpenConnection(false)) { 
					DbCommand delrows = ExtDB.CreateCommand(dbc, ExString.exFmt(
						"delete from {0} where {1}=:sourcetable AND {2}=:tid AND {3}=:culture AND {4}=:columnname",
						TblRL.tbl_rowlock_name,
						TblRL.tbl_rowlock_datafield_sourcetable,
						TblRL.tbl_rowlock_datafield_tid,
						TblRL.tbl_rowlock_datafield_culture,
						TblRL.tbl_rowlock_datafield_columnname
                        ));
					delrows.Parameters.Add(dbf__.CreateParameter("sourcetable", DbType.String, sourcetable ?? string.Empty));
					delrows.Parameters.Add(dbf__.CreateParameter("tid", DbType.Int32, (int)id));
					delrows.Parameters.Add(dbf__.CreateParameter("culture", DbType.String, culture ?? string.Empty));
					delrows.Parameters.Add(dbf__.CreateParameter("columnname", DbType.String, column ?? string.Empty));

                    delrows.ExecuteNonQuery();
                }
			}
			catch (DbException dbe) {
				ErrorManager.Write("UnlockCell failed.", dbe);
			}
		}

		/// <summary>
		/// Counts locks on the cell held by sessions other than PID. A null culture matches the
		/// cell in any culture, which is how header columns are checked. count(*) yields a bigint,
		/// hence the long cast.
		/// </summary>
		private bool IsCellLockedByOther(string srctable, int id, string column, string culture)
		{
            using (var dbc = dbf__.OpenConnection(false)) { 
				DbCommand cmd;
				if (culture != null)
                {
					cmd = ExtDB.CreateCommand(dbc, string.Format("select count(*) from {0} where {1}=:sourcetable AND {2}=:tid AND {3}=:culture AND {4}=:columnname AND {5}<>{6}",
                        TblRL.tbl_rowlock_name,
                        TblRL.tbl_rowlock_datafield_sourcetable,
                        TblRL.tbl_rowlock_datafield_tid,
                        TblRL.tbl_rowlock_datafield_culture,
                        TblRL.tbl_rowlock_datafield_columnname,
                        TblRL.tbl_rowlock_datafield_usersessionid,
                        PID ));
					cmd.Parameters.Add(dbf__.CreateParameter("culture", DbType.String, culture));
                }
				else
                { 
					cmd = ExtDB.CreateCommand(dbc, string.Format("select count(*) from {0} where {1}=:sourcetable AND {2}=:tid AND {3}=:columnname AND {4}<>{5}",
                          TblRL.tbl_rowlock_name,
                          TblRL.tbl_rowlock_datafield_sourcetable,
                          TblRL.tbl_rowlock_datafield_tid,
                          TblRL.tbl_rowlock_datafield_columnname,
                          TblRL.tbl_rowlock_datafield_usersessionid,
                          PID));
				}
				cmd.Parameters.Add(dbf__.CreateParameter("sourcetable", DbType.String, srctable ?? string.Empty));
				cmd.Parameters.Add(dbf__.CreateParameter("tid", DbType.Int32, id));
				cmd.Parameters.Add(dbf__.CreateParameter("columnname", DbType.String, column ?? string.Empty));

				object ret = cmd.ExecuteScalar();
				if (!(ret is DBNull) && (long)ret > 0)
					return true;
				return false;
			}
        }

        /// <summary>
        /// Clears locks of disconnected clients with removenotconnectedusers, then refuses when any
        /// lock exists on the cell, including one from this session. Otherwise it inserts a lock
        /// tagged with the user name and PID. Any DbException, for example from the insert, makes
        /// it return false.
        /// </summary>
        public override bool LockCell(string sourcetable, object id, string column, string culture)
        {
			try {
				using (var dbc = dbf__.OpenConnection(false)) { 
					ExtDB.CreateCommand(dbc, "select removenotconnectedusers()").ExecuteNonQuery();

					DbCommand cmdcnt = ExtDB.CreateCommand(dbc, string.Format("select count(*) from {0} where {1}=:sourcetable AND {2}=:tid AND {3}=:culture AND {4}=:columnname",
						TblRL.tbl_rowlock_name,
						TblRL.tbl_rowlock_datafield_sourcetable,
						TblRL.tbl_rowlock_datafield_tid,
						TblRL.tbl_rowlock_datafield_culture,
						TblRL.tbl_rowlock_datafield_columnname));
					cmdcnt.Parameters.Add(dbf__.CreateParameter("sourcetable", DbType.String, sourcetable ?? string.Empty));
					cmdcnt.Parameters.Add(dbf__.CreateParameter("tid", DbType.Int32, (int)id));
					cmdcnt.Parameters.Add(dbf__.CreateParameter("culture", DbType.String, culture ?? string.Empty));
					cmdcnt.Parameters.Add(dbf__.CreateParameter("columnname", DbType.String, column ?? string.Empty));
					object ret = cmdcnt.ExecuteScalar();
					if (!(ret is DBNull) && (long)ret > 0)
					{
						return false;
					}

					DbCommand cmdins = ExtDB.CreateCommand(dbc,
						ExString.exFmt("insert into {0}(sourcetable, tid, culture, columnname, username, usersessionid) values(:sourcetable,:tid,:culture,:columnname,:username,:usersessionid)",TblRL.tbl_rowlock_name));

					cmdins.Parameters.Add(dbf__.CreateParameter("sourcetable", DbType.String, sourcetable));
					cmdins.Parameters.Add(dbf__.CreateParameter("tid", DbType.Int32, id));
					cmdins.Parameters.Add(dbf__.CreateParameter("culture", DbType.String, culture ?? string.Empty));
					cmdins.Parameters.Add(dbf__.CreateParameter("columnname", DbType.String, column));
					cmdins.Parameters.Add(dbf__.CreateParameter("username", DbType.String, TEMaster.Creds.un));
					cmdins.Parameters.Add(dbf__.CreateParameter("usersessionid", DbType.Int32, PID));
					cmdins.ExecuteNonQuery();
				}
			}
			catch (DbException)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Imports a source file in one transaction. In order, it registers the file, adds missing
        /// header columns, computes culture differences in both directions and reads the current
        /// maximum header id as the id offset. It then loads the file's translations, adds fonts
        /// and length info, writes cultures, headers and translations, and rebuilds the expand
        /// mapping. After the commit it updates the in-memory cultures, vacuums, and reloads the
        /// cache. Setting suspendpolling keeps Poll from replaying changes meanwhile.
        /// </summary>
        public override void ImportDataDB(DSFileIF ds, Cul culRef, Cul culTgt, OptsImpFile opts, PrgSinkIF ps)
        {
			List<Cul> culsMissingDS;
			using (DbConnection dbc = dbf__.OpenConnection())
			{
				DbTransaction dba = dbc.BeginTransaction();

				DateTime now = DateTime.Now;

				try
				{
					suspendpolling = true;
					int fileID = ImportDataSourceFile(ds, dba);
					// Must run before the column definitions are read just below, so columns added
					// for this file are in tbldefs.
					SynchronizeTableDefs(dba, ds);
					var tbldefs = AdaDBDS.I.getTranslationColumns(dba);

					List<Cul> tmpDest = new List<Cul>();
					foreach (CultureEntry ce in CulCol.getAllCuls()){
						tmpDest.Add(ce.Eff);
					}


					culsMissingDS = new List<Cul>();
					List<Cul> culsMissingPG = new List<Cul>();
					// culsMissingDS collects the file's cultures the project lacks. culsMissingPG
					// collects the project's cultures the file lacks. For example, project {de,
					// en} and file {en, fr} give fr and de respectively.
					foreach (var y in ds.CulCol.getCulsForImport())
					{
						if (!tmpDest.Contains(y.Eff))
							culsMissingDS.Add(y.Eff);
					}
					foreach (Cul z in tmpDest)
					{
						if (!ds.CulCol.HasEffCul(z))
							culsMissingPG.Add(z);
					}

					// Read before any insert. It is used both as the id offset for the new headers
					// and translations and as the lower bound for the identity expand entries.
					int maxid = ExtDB.GetScalarInt(dbc, S.exFmt("select max({0}) from {1};", Telvinia.DbFactory.TblTH.tbl_translation_header_datafield_id, TblTH.tbl_translation_header_name));
					DataTable dbtrns = ds.GetTranslations(ps);
					importFonts(dba, ds);

					ImportNewCultures(ds.CulCol.getCulsForImport(), culRef, fileID, dba);

					Tbls ctables = CreateUncompressedTables(ps, tbldefs, ds.CulCol, culsMissingPG, dbtrns, culRef, opts.KeepNumbers);
					ImportNewTranslations(ps, now, maxid, ctables, culRef, fileID, culsMissingDS, dba);

					if (!opts.UseCompression){
						// Without compression each new header gets an expand entry pointing at
						// itself.
						saveCompressionsNoCmpr(ps, dba, now, maxid);
					}else{
						// With compression the whole expand table is rebuilt from every
						// reference-culture text in the database, not just from this file's texts.
						CompressTables(ps, now, culRef, dba, opts.CaseSensitive, opts.CompressAbiguos);
					}

					dba.Commit();
				}
				catch (Exception)
				{
					dba.Rollback();
					suspendpolling = false;
					throw;
				}

				// Applied only after a successful commit, so the in-memory culture collection
				// never lists cultures the database rolled back.
				foreach (Cul cul in culsMissingDS) {
					CulCol.AddInternalCulture(cul, cul.Name);
				}

				CulCol.SetSrc(culRef);
				CulCol.SetTgt(culTgt);
				ReferenceCulture = culRef;

				// PostgreSQL does not allow VACUUM inside a transaction block, so it runs after
				// the commit on the plain connection. Its failures are ignored because the import
				// is already stored.
				try
				{
					foreach (string tbl in new string[] {
						TblDS.tbl_datasource_name,
						TblX.tbl_expand_name,
						TblTD.tbl_translation_name,
						TblTH.tbl_translation_header_name
					})
					{
						DbCommand vaccom = ExtDB.CreateCommand(dbc, $"VACUUM {tbl}");
						vaccom.ExecuteNonQuery();
                    }
				}
				catch (Exception)
				{
				}
			}

			// Dropping the cache forces GetTranslations to rebuild it with the new columns,
			// cultures and rows.
			Tbl = null;
			GetTranslations(ps);
			suspendpolling = false;

			ChangedFromCurrentRevision = true;
		}

		/// <summary>
		/// Adds fonts and length info from the source that the project lacks. Fonts are checked
		/// against the in-memory FontInfo, inserted with new ids, and added to the fontref-to-id
		/// map before the length infos are written, because InsLengthinfo resolves fonts through
		/// that map.
		/// </summary>
		private void importFonts(DbTransaction dba, DSIF ds)
		{
			Dictionary<string, Guid> postGresFonts = loadFonts(dba);

			if (ds.HasFontInfo)
			{
				// add missing fonts to database
				foreach (string key in ds.FontInfo.Keys)
				{
					FontCalc fontCalc = ds.FontInfo[key];

					// add missing fonts
					if (!FontInfo.ContainsKey(key))
					{
						Guid id = InsertFont(dba, fontCalc, key);
						FontInfo.Add(key, fontCalc);
						postGresFonts.Add(key, id);
					}
				}
			}

			// import lengthinfo
			if (ds.HasLengthInfo)
			{
				foreach (string lenref in ds.LengthInfos.Keys)
				{
					LengthInfo li = ds.LengthInfos[lenref];
					if (!LengthInfos.ContainsKey(lenref))
					{
						AdaDBDS.I.InsLengthinfo(dbf__, dba, lenref, li, postGresFonts);
						LengthInfos.Add(lenref, li);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first culture with the same two-letter language, for example de-AT for
		/// de-DE, or null when none shares it.
		/// </summary>
		private Cul FindSimilarCulture(List<Cul> current_cultures, Cul c)
		{
			foreach (Cul b in current_cultures)
			{
				if (b.TwoLetterISOLanguageName == c.TwoLetterISOLanguageName)
					return b;
			}
			return null;
		}

		/// <summary>
		/// Opens with polling enabled.
		/// </summary>
		public override bool Open(PrgSinkIF ps)
		{
			return Open(true, ps);
		}

		/// <summary>
		/// Loads the reference culture, the cultures, fonts and length info, the
		/// changed-since-revision flag and the revision tree. The current revision is set only when
		/// the stored value is an int, so a NULL leaves it unset. When usepolling is true it starts
		/// the background poll thread. Any failure is logged and wrapped in DataSourceException.
		/// </summary>
		public bool Open(bool usepolling, PrgSinkIF ps)
		{
			try {
                using (DbConnection dbc = dbf__.OpenConnection(true))
                {
                    ReferenceCulture = AdaDBDS.I.getCultureCompression(dbc);
                    foreach (KeyValuePair<Cul, bool> kvp in AdaDBDS.I.getCultures(dbc))
                    {
                        CulCol.AddInternalCulture(kvp.Key, kvp.Key.Name);
                    }
                    ReadLengthInfo(dbc);

                    DbCommand infoCmd = ExtDB.CreateCommand(dbc, "select " + TblI.tbl_info_datafield_changedfromcurrentrevision + " from " + TblI.tbl_info_name);
                    changedFromCurrentRev = Convert.ToBoolean(infoCmd.ExecuteScalar());

                    infoCmd = ExtDB.CreateCommand(dbc, "select " + TblI.tbl_info_datafield_currentrevision + " from " + TblI.tbl_info_name);
                    object ret = infoCmd.ExecuteScalar();

                    Revisions = new RevisionTree(AdaDBDS.I.getRevisons(dbc));
                    if (ret is int)
                        Revisions.Current = Revisions[Convert.ToInt32(ret)];

                    if (usepolling)
                    {
                        PollThread = new Thread(Poll);
                        PollThread.IsBackground = true;
                        PollThread.Name = "TENotificationPoll";
                        PollThread.Start();
                    }
                }

				
			}
			catch (Exception e) {
                ErrorManager.Write(e);
                throw new DataSourceException("Could not open database", e);
			}
			return true;
		}

		/// <summary>
		/// Parses each stored font by its type, "csv" or "ttf", and stores other types as null.
		/// Fonts are registered both by reference name and by id so the length infos can resolve
		/// their font ids. A duplicate reference name or id throws ArgumentException.
		/// </summary>
		private void ReadLengthInfo(DbConnection dbc_)
		{
			// read fonts
            Dictionary<Guid, FontCalc> guidToFont = new Dictionary<Guid, FontCalc>();

            foreach(var tmp in AdaDBDS.I.getFontInfoRaw(dbc_))
            {
				FontCalc fc =
					tmp.type == "csv" ? FontCalcCSV.parseCSV(tmp) :
					tmp.type == "ttf" ? FontCalcTTF.parseTTF(tmp) :
					(FontCalc)null;
				FontInfo.Add(tmp.fontref, fc);
				guidToFont.Add(tmp.id, fc);
			}

            LengthInfos = AdaDBDS.I.getLengthInfo(dbc_, guidToFont);
		}

		/// <summary>
		/// Runs on the poll thread. It registers this client through newuserlogin and keeps the
		/// returned session id in PID. It then replays change-log entries every 500 ms until
		/// PollStop is set, skipping them while suspendpolling is on. The connection stays open for
		/// the thread's lifetime.
		/// </summary>
		private void Poll()
		{
			using (DbConnection dbc = dbf__.OpenConnection(false))
			{
				DbCommand cmd = ExtDB.CreateCommand(dbc, ExString.exFmt("select newuserlogin(:username, '{0}')", dbf__.ClientId));
				cmd.Parameters.Add(dbf__.CreateParameter("username", DbType.String, TEMaster.Creds.un));
				PID = (int)cmd.ExecuteScalar();

				while (true)
				{
					if (PollStop)
						return;

					if (!suspendpolling)
                        SynchronizeData(dbc);

					Thread.Sleep(500);
				}
			}
		}

		/// <summary>
		/// Replays change-log rows addressed to this session. Header changes carry the header id
		/// and column name. Translation changes carry a tbl_translation row id, which is resolved
		/// to its tid and culture so the column name can be mapped to the per-culture grid column.
		/// Each payload is decoded from bytes to the type named in the log, the log row is deleted,
		/// and FireDataUpdate is raised. Rows for other tables stay in the log. Database errors are
		/// logged and wrapped.
		/// </summary>
		private void SynchronizeData(DbConnection dbc)
		{
			try
			{
				DataTable changes = ExtDB.exFill(dbf__, dbc, ExString.exFmt("select * from {0} where {1} = {2}", TblCL.tbl_changelog_name, TblCL.tbl_changelog_datafield_clientid, PID));
				foreach (DataRow dr in changes.Rows)
				{
					object val;
					Type datatype;
					if (dr[TblCL.tbl_changelog_datafield_tablename].Equals(TblTH.tbl_translation_header_name))
					{
						int commentidx = Tbl.Select(string.Format("{0} = {1}", TblTH.tbl_translation_header_datafield_id, (int)dr[TblCL.tbl_changelog_datafield_refid])).Length;
						if (commentidx == -1)
							throw new DataSourceException("Could not find the changed record or its ID is not unique");

						datatype = DBTypeMappingPostgres.NpgsqlDbTypeStringMappings[(string)dr[TblCL.tbl_changelog_datafield_dtype]];
						val = DSHelpers.ConvertFromByteA((byte[])dr[TblCL.tbl_changelog_datafield_newvalue], datatype);

						ExtDB.CreateCommand(dbc, "delete from "+TblCL.tbl_changelog_name+" where "+TblCL.tbl_changelog_datafield_changelogid + " = " + dr[TblCL.tbl_changelog_datafield_changelogid]).ExecuteNonQuery();
						FireDataUpdate((int)dr[TblCL.tbl_changelog_datafield_refid], (string)dr[TblCL.tbl_changelog_datafield_columnname], val);
					}
					else if (dr[TblCL.tbl_changelog_datafield_tablename].Equals(TblTD.tbl_translation_name))
					{
						int headerid;
						int id = (int)dr[TblCL.tbl_changelog_datafield_refid];
						Cul culture;
						string sqlstr = ExString.exFmt("select * from {0} where {1} = {2}", TblTD.tbl_translation_name, TblTD.tbl_translation_datafield_id, id);
						using (DbCommand cmd2 = ExtDB.CreateCommand(dbc, sqlstr))
						using (DbDataReader cmdr = cmd2.ExecuteReader())
						{
							cmdr.Read();
							headerid = (int)cmdr[TblTD.tbl_translation_datafield_tid];
							culture = CulFac.FromIETF((string)cmdr[TblTD.tbl_translation_datafield_culture]);
						}

						// The header must appear exactly once in the cached table. Otherwise
						// replay stops with DataSourceException.
						List<DataRow> rows = Tbl.Rows.OfType<DataRow>().Where(p => p.getTrnIDInt() == headerid).ToList();
						if (rows.Count != 1)
							throw new DataSourceException("Could not find the changed record or its ID is not unique");

						datatype = DBTypeMappingPostgres.NpgsqlDbTypeStringMappings[(string)dr[TblCL.tbl_changelog_datafield_dtype]];
						val = DSHelpers.ConvertFromByteA((byte[])dr[TblCL.tbl_changelog_datafield_newvalue], datatype);

						ExtDB.CreateCommand(dbc, "delete from " + TblCL.tbl_changelog_name + " where " + TblCL.tbl_changelog_datafield_changelogid + " = " + dr[TblCL.tbl_changelog_datafield_changelogid]).ExecuteNonQuery();
						FireDataUpdate(headerid, culture.GetColName((string)dr[TblCL.tbl_changelog_datafield_columnname]), val);
					}
				}
				// Any replayed change, even one only left in the log, marks the project as changed
				// since its current revision.
				if (changes.Rows.Count > 0)
				{
					ChangedFromCurrentRevision = true;
				}
			}
			catch (DbException dbe)
			{
				ErrorManager.Write(dbe);
				throw new DataSourceException("Error during synchronizing data from server.", dbe);
			}
		}

		/// <summary>
		/// Returns the version stored in tbl_info, or 0 when it is not an int, for example NULL.
		/// SQLSTATE 42501, PostgreSQL's insufficient_privilege, becomes AccessDeniedException, and
		/// other database errors are rethrown.
		/// </summary>
		public override int GetDatabaseVersion()
		{
			using (var dbc = dbf__.OpenConnection(false))
			{
				try {
					DbCommand verCmd = ExtDB.CreateCommand(dbc, "select version from tbl_info");
					object ver = verCmd.ExecuteScalar();
					if (ver is int)
						return Convert.ToInt32(ver);
					else
						return 0;
				}
				catch (DbException dbe) {
					if ((dbe as Npgsql.PostgresException)?.SqlState == "42501")
						throw new AccessDeniedException(dbe);

					throw;
				}
			}
		}

		/// <summary>
		/// Builds the grid column set from the stored definitions. The header "tid" column is left
		/// out. Expandable translation columns are repeated once per project culture, and other
		/// translation columns are dropped. Header columns are kept, and a definition that is
		/// neither throws through throw null. Further columns are then appended in a fixed order by
		/// CmprCnt, Ambiguous, Uncompressed, Marks and AddFieldsVirtForPG.
		/// </summary>
		public override ColDefGrp GetTranslationColumns()
		{
			var retCol = new TranslationColumnFactory2();
            var colList = AdaDBDS.I.getTranslationColumns(dbf__);
			foreach (ColDef colDef in colList){
				string clddbname = colDef.Name;
				if (clddbname == "tid")
					continue;
				if (colDef.isTblTrn){
                    if (DFC.Expandable.Contains(clddbname))
                    {
                        foreach (CultureEntry ce in CulCol.getAllCuls())
                            retCol.addpgCul(ce, colDef);
                    }
                    continue;
                }else if (colDef.isTblHead)
                {
                    retCol.addHeaderRow(colDef);
                }else {
                    throw null;
                }
            }
            retCol.CmprCnt();
            retCol.Ambiguous();
            retCol.Uncompressed();
            retCol.Marks();
            retCol.AddFieldsVirtForPG();
            return retCol.Table;
        }

        /// <summary>
        /// Counts distinct compressids, meaning the number of representative texts rather than all
        /// entries.
        /// </summary>
        public override int GetTextCount(PrgSinkIF ps)
		{
			using (var dbc = dbf__.OpenConnection(false))
			{
				return ExtDB.GetScalarInt2(dbc, "select count(distinct compressid) from tbl_expand");
			}
		}

        /// <summary>
        /// Maps each compressid to the number of full ids it stands for. For example, compressid 7
        /// representing ids 7, 12 and 15 maps to 3. count() is a bigint, so it is read as Int64 and
        /// narrowed.
        /// </summary>
        private Dictionary<int, int> QueryTblCpr(DbConnection dbc)
        {
            Dictionary<int, int> ret = new Dictionary<int, int>();

            using (DbCommand cmd = ExtDB.CreateCommand(dbc, $"select {TblX.tbl_expand_datafield_compressid}, count({TblX.tbl_expand_datafield_compressid}) from {TblX.tbl_expand_name} group by {TblX.tbl_expand_datafield_compressid}"))
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    ret.Add(dr.GetInt32(0), (int)dr.GetInt64(1));
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the cached table when there is one. Otherwise GetTrnBldCols builds the query and
        /// creates a new Tbl with matching columns, and each representative row is read through
        /// TrnRowRead4. Progress counts compressids. Failures are wrapped in DataSourceException.
        /// </summary>
        public override DataTable GetTranslations(PrgSinkIF ps)
		{
			if (Tbl != null)
				return Tbl;

			using (var dbc = dbf__.OpenConnection(false)) {
				try {
                    // get count of entries (used for compression)
                    Dictionary<int, int> cidToCnt = QueryTblCpr(dbc);

                    if (ps != null)
                        ps.Reset(cidToCnt.Count);

                    ColDefGrp cds = GetTranslationColumns();

					string sql=GetTrnBldCols(cds);

					// Must follow GetTrnBldCols, because that call replaces Tbl.
					ExtDSCols.AddMisc(this);

					using (DbCommand cmd = ExtDB.CreateCommand(dbc, sql))
					using (DbDataReader dr = cmd.ExecuteReader())
					{
						while (dr.Read())
						{
                            if (ps != null)
							    ExPrgSinkIF.Inc(ps);
							TrnRowRead4(dr, Tbl, cds, cidToCnt);
						}
					}
				}
				catch (Exception e2) {
					throw new DataSourceException("Error during creation of internal database cache table.", e2);
				}
			}
            // Changes are accepted before the handlers are attached. This leaves all loaded rows
            // Unchanged and keeps loading from triggering database writes.
            Tbl.AcceptChanges();
            Tbl.ColumnChanging += new DataColumnChangeEventHandler(HandleColumnChanging);
            Tbl.ColumnChanged += new DataColumnChangeEventHandler(HandleColumnChanged);
           
			return Tbl;
		}

		/// <summary>
		/// Counts representative texts (compressid = fullid) whose text in the effective source
		/// culture contains the term, as decided by the database function contains_term.
		/// </summary>
		public override int GetTermCount(string txt)
		{
			using (var dbc = dbf__.OpenConnection(false))
			{
				DbCommand cmd = ExtDB.CreateCommand(dbc, string.Format(
					"select count(t1.{0}) from {1} tex left join {2} t1 on tex.{3}=t1.{0} and culture='{4}' where tex.{5}=tex.{3} and contains_term(t1.{6}, :txt)",
					TblTD.tbl_translation_datafield_tid,
					TblX.tbl_expand_name,
					TblTD.tbl_translation_name,
					TblX.tbl_expand_datafield_compressid,
					EffSrcCul,
					TblX.tbl_expand_datafield_fullid,
					TblTD.tbl_translation_datafield_txt));
				cmd.Parameters.Add(dbf__.CreateParameter("txt", DbType.String, txt));

				return (int)(long)cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// Finds representative texts whose source-culture text contains the term, together with
		/// their target text and content type. Columns 0 and 6 are selected as empty strings to
		/// fill those SimTrnDS fields. After cancellation the list is cleared, so a cancelled
		/// search returns nothing rather than a partial result.
		/// </summary>
		public override List<SimTrnDS> GetTranslationsMatchingTerm(PrgSinkIF ps, string term, CulPair cp)
		{
			List<SimTrnDS> ret = new List<SimTrnDS>();

			string sqlstr = S.exFmt("select '', compressid, t1.culture, t1.txt, t2.culture, t2.txt, '', tth.contenttype from tbl_expand tex" +
				" left join tbl_translation t1 on t1.tid=tex.compressid and t1.culture='{0}'" +
				" left join tbl_translation t2 on t2.tid=tex.compressid and t2.culture='{1}'" +
				" left join tbl_translation_header tth on tth.id=tex.compressid" +
				" where compressid=fullid and contains_term(t1.txt, :txt);",
				cp.Src.Name, cp.Tgt.Name);

			using (var dbc = dbf__.OpenConnection(false))
			{
				DbCommand cmd = ExtDB.CreateCommand(dbc, sqlstr);
				cmd.Parameters.Add(dbf__.CreateParameter("txt", DbType.String, term));

				using (DbDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						if (ps != null && ps.CancellationPending)
							break;
						SimTrnDS stds = new SimTrnDS((string)dr[0], (int)dr[1]
							, new TxtPair((string)dr[3], (string)dr[5])
							, new CulPair(CulFac.FromIETF((string)dr[2]), CulFac.FromIETF((string)dr[4]))
							, (string)dr[6], Telvinia.Data.Base.ExTEContentType.toContentType((string)dr[7]));
						ret.Add(stds);
					}
				}
			}
			if ((ps != null && ps.CancellationPending))
				ret.Clear();
			return ret;
		}

		#region private methodes

        /// <summary>
        /// In-memory copy of one tbl_translation row. Only Trn is settable, so ExpandTranslations
        /// can replace the text while the keys stay fixed.
        /// </summary>
        public class TrnRow
        {
            public TrnRow(int id, int tid, Cul cul, string txt, DateTime crd, DateTime chd, string cru, string chu, EditState editstate, int flags)
            {
                this.id = id;
				this.tid = tid;
				this.cul = cul;
				this.Trn = txt;
				this.crd = crd;
				this.chd = chd;
				this.cru = cru;
				this.chu = chu;
				this.editstate = editstate;
				this.flags = flags;
			}

			public override string ToString()
			{
				return string.Format("{0}{1}", this.cul, this.Trn);
			}

			public int id { get; }
			public int tid { get; }
			public Cul cul { get; }
			public string Trn { get; set; }
            public DateTime crd { get; }
            public DateTime chd { get; }
			public string cru { get; }
			public string chu { get; }
			public EditState editstate { get; }
            public int flags { get; }
		}


		/// <summary>
		/// Runs before a grid cell changes and throws LockedCellException when another session
		/// locks that cell, which cancels the edit. Translation columns must have the
		/// "type|culture" form and are checked for their culture. Header columns are checked across
		/// all cultures. Detached rows are ignored.
		/// </summary>
		private void HandleColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			if (e.Row.RowState == DataRowState.Detached)
				return;

			ColDef colDef = ColDefs[e.Column.ColumnName];
			int id = e.Row.getTrnIDInt();
			if (colDef.isTblTrn){
                ColSplit colSplit = e.Column.ColumnName.getColSplit();
                if (!colSplit.hasCul){
                    throw new DataSourceException(S.exFmt("wrong column format: {0}", e.Column.ColumnName));
                }
				if (IsCellLockedByOther(TblTD.tbl_translation_name, id, colSplit.Typ, colSplit.Cul))
					throw new LockedCellException();
			}else if (colDef.isTblHead){
				if (IsCellLockedByOther(TblTH.tbl_translation_header_name, id, e.Column.ColumnName, null))
					throw new LockedCellException();
            }
		}

        private void updTblHead()
        {
            
        }

        /// <summary>
        /// Writes one changed cell. A header column is updated with a new change stamp, and
        /// anything other than exactly one affected row throws. A translation column goes through
        /// UpdTblTrnFromDSRow. Before that, the first non-blank text in a NotEdited cell switches
        /// it to Edited and reports an "editstate|culture" change. An edit of the effective target
        /// text column also raises FireTxtChg.
        /// </summary>
        private void updCllToDB(ColDef cd, string colname, int tid, object v, TEContentType ct, DataRow row)
        {
            if (cd.isTblHead){
                using (DbConnection dbc = dbf__.OpenConnection())
                {
					DbCommand cmd = ExtDB.CreateCommand(dbc, S.exFmt("update {3} set ({0}, changedate, changeusr) = (:v, :changedate, :changeusr) where {1}={2};", colname, TblTH.tbl_translation_header_datafield_id, tid.ToString(), TblTH.tbl_translation_header_name));
					// The parameter type comes from the runtime type of the new value, so that
					// type must be present in DBTypeMappings.
					cmd.Parameters.Add(dbf__.CreateParameter("v", DBTypeMapping.DbTypeMappings[v.GetType()], v));
					cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
					cmd.Parameters.Add(dbf__.CreateParameter("changeusr", DbType.String, TEMaster.Creds.un));
                    if (cmd.ExecuteNonQuery()!= 1){
                        throw new DataSourceException("Update Error, no records were modified.");
                    }
                }
            }
            else if (cd.isTblTrn)
            {
                ColSplit colSplit = colname.getColSplit();
                if (!colSplit.hasCul){
                    throw new DataSourceException(string.Format("wrong column format: {0}", colname));
                }
				if (!StringOpsDta.isDtaES(colname) && !StringOpsDta.isDtaFlags(colname)
                    && row.getEditState(colSplit.Cul) == EditState.NotEdited && StringOpsDta.isDtaTrn(colname)){
					// Only text that is non-blank after tag conversion counts as an edit.
					if (StringOpsXML.TagXMLToTelvinia(ct, v as string ?? "", true, true).exIsNotNullOrWS()){
                        row.setEditState(colSplit.Cul, EditState.Edited);
                        OnDataChanged(tid, "editstate|" + colSplit.Cul);
                    }
                }
                if (colname.Equals(CulCol.Tgt.Eff.ColNameText)){
                    FireTxtChg(ct, row.getTxtsRaw(CulCol.toCulPairEff), CulCol.toCulPairEff, Filename);
                }
                AdaDBDS.I.UpdTblTrnFromDSRow(dbf__, colSplit, TEMaster.Creds.un, tid, v);
            }
        }

        /// <summary>
        /// Writes a committed grid change to the database. It does nothing while
        /// SuspendColumnChanged is set for bulk operations or when the row is detached. Deletions
        /// are refused. For rows with errors, the errors are cleared and nothing is written.
        /// Otherwise the proposed value is stored and the project is marked changed.
        /// </summary>
        protected void HandleColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (SuspendColumnChanged)
				return;
			if (e.Row.RowState == DataRowState.Detached)
				return;
            string colname = e.Column.ColumnName;
            int tid = e.Row.getTrnIDInt();
			if (e.Row.RowState == DataRowState.Deleted) {
				throw new NotSupportedException("row deletion is not supported.");
			}
            if (e.Row.HasErrors){
				e.Row.ClearErrors();
				return;
			}

            ColDef colDef = ColDefs[colname];
            updCllToDB(colDef, colname, tid, e.ProposedValue, e.Row.getCT(), e.Row);
            ChangedFromCurrentRevision = true;
        }

        #endregion

        /// <summary>
        /// Stops polling and waits for the poll thread to finish its current pass, then drops the
        /// context information and disposes the connection factory. Dispose calls this as well.
        /// </summary>
        public override void Close()
        {
            PollStop = true;
            if (PollThread != null)
                PollThread.Join();
            CtxInfo = null;

            dbf__.Dispose();
        }

        public override void Dispose()
        {
            Close();
        }

        protected override HistIF GetHistoryObject()
        {
            // The history object gets a delegate rather than the flag's value, so it reads
            // SuspendColumnChanged at the time it is called.
            return new HistoryDB(Tbl, ExDataRow.getTrnID, dbf__, PID, TEMaster.Creds.un, () => SuspendColumnChanged);
        }

		protected override IniObject CreatNewIniObject()
		{
			return new IniObjectDB(dbf__, TEMaster.Creds.un);
		}

		public override List<ConClient> GetConnectedClients()
		{
			try {
				using (var dbc = dbf__.OpenConnection(false))
				{
					return GetConnectedClients(dbc);
				}
			}
			catch (DbException ex) {
				throw new DataSourceException("could not retrieve client table", ex);
			}
		}

		/// <summary>
		/// Removes disconnected clients through the database function before listing, so the result
		/// holds only live sessions. Each clientid must parse as a Guid.
		/// </summary>
		public override List<ConClient> GetConnectedClients(DbConnection dbc)
		{
			dbc.ExCmd("select removenotconnectedusers()");
			return dbc.ExCmdReadAll("select * from tbl_connectedclients", readConClient);
		}

        private ConClient readConClient(DbDataReader r)
        {
            return new ConClient((string)r["username"], Guid.Parse((string)r["clientid"]), (int)r["clientconnectionid"], int.MinValue, (DateTime)r["logindate"]);
        }

		/// <summary>
		/// Clears the edit history only when exactly one client is connected. With more clients it
		/// returns false. When that single client is not this session (PID), it throws.
		/// </summary>
		public override bool ClearHistory()
		{
			List<ConClient> ccl = GetConnectedClients();
			if (ccl.Count != 1)
				return false;
			if (ccl.First().ConID != PID)
				throw new DataSourceException("could not delete the history: client id mismatch.");
			using (var dbc = dbf__.OpenConnection(false)) {
				try {
					DbCommand clrhist = ExtDB.CreateCommand(dbc, "delete from tbl_history");
					clrhist.ExecuteNonQuery();
                    
                }
				catch (DbException ex) {
					throw new DataSourceException("could not delete the history", ex);
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the stored blob for the key to target, overwriting any existing file. An
		/// IOException yields false, and other exceptions propagate.
		/// </summary>
		public override bool RestoreImportedFiles(string target, string key)
		{
			try
			{
				using (var file = new FileStream(target, FileMode.Create, FileAccess.Write))
				using (var bw = new BinaryWriter(new BufferedStream(file)))
					bw.Write(AdaDBDS.I.getSrcFileBlob(dbf__, key));
				return true;
			}
			catch (IOException)
			{
			}
			return false;

		}

		/// <summary>
		/// Finds the file by path and then by file name alone (CRC 0 skips the CRC step), then
		/// rebuilds its culture mapping. A culture name that cannot be parsed becomes the invariant
		/// culture with the raw name kept, but the replacement culture must still parse.
		/// </summary>
		public override CulEntryColl GetCultureMappings(string filename)
		{
			CulEntryColl culMaps = new CulEntryColl();
			int sourcefileid = FindSourcefileID(0, filename, true);
			if (sourcefileid == -1)
				throw new DataSourceException("could not retrieve the culture mappings");

			using (var dbc = dbf__.OpenConnection(false))
			{
				try {
					string sqlstr = ExString.exFmt("select * from tbl_cultures where sourcefileid={0}", sourcefileid);
					using (DbCommand cmd = ExtDB.CreateCommand(dbc, sqlstr))
					using (DbDataReader dr = cmd.ExecuteReader())
					{
						while (dr.Read())
						{
							string culName = dr[TblC.tbl_cultures_datafield_culture].ToString();
                            string culRepName = dr["replaceculture"].ToString();
                            if (string.IsNullOrEmpty(culRepName))
                                culMaps.AddInternalCulture(CulFac.FromIETF(culName), culName);
                            else {

                                try {
                                    Cul culRepr = CulFac.FromIETF(culRepName);
                                    Cul culObj = CulFac.FromIETF(culName);

                                    culMaps.AddInternalCulture(culObj, culName).SetEff(culRepr);
                                }
                                catch (ArgumentException)
                                {
                                    Cul culRepr = CulFac.FromIETF(culRepName);
                                    culMaps.AddInternalCulture(Cul.InvariantCulture, culName).SetEff(culRepr);
                                }
                            }
						}
					}
				}
				catch (DbException e) {
					throw new DataSourceException("could not retrieve the culture mappings", e);
				}
			}
			return culMaps;
		}

		/// <summary>
		/// Lists only dictionaries of type PGTerm. A duplicate name throws ArgumentException.
		/// </summary>
		public override Dictionary<string, DictionaryType> GetTrmList()
		{
			Dictionary<string, DictionaryType> ret = new Dictionary<string, DictionaryType>();
			using (var dbc = dbf__.OpenConnection(false)) {
				using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select * from tbl_dictionaries"))
				using (DbDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						var type = dr["dictionarytype"].toDictType();
						string name = dr["dictionary"].ToString();
						if (type == DictionaryType.PGTerm)
							ret.Add(name, type);
					}
				}
			}
			return ret;
		}

        /// <summary>
        /// Reports every value as invalid, whatever the column.
        /// </summary>
        public override ValueValidationType IsValidValue(string column, object value)
        {
            return ValueValidationType.Invalid;
        }

        public override void SetFonts(Dictionary<CultureEntry, FontSimpleEx> fonts, bool backup, BackupFileFormat format, PrgSinkIF ps)
        {
			throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Counts the words of one file's headers, using the source-culture text for each header id
        /// from htblTransFull after tag conversion. A header with no entry there throws
        /// KeyNotFoundException. nTexts is the number of headers.
        /// </summary>
        private void getFileStats(DbConnection _conn, int sourcefileid, out int nwords, out int nTexts, Dictionary<int, string> htblTransFull)
		{
			nwords = 0;
			DataTable sizes = ExtDB.exFill(dbf__, _conn, "select "+ TblTH.tbl_translation_header_datafield_id + "," + TblTH.tbl_translation_header_datafield_contenttype + " from " + TblTH.tbl_translation_header_name + " where "+ TblTH.tbl_translation_header_datafield_source + " = " + sourcefileid);
			foreach (DataRow drrow in sizes.Rows)
			{
				try {
					string text = htblTransFull[(int)drrow["id"]];
					text = StringOpsXML.TagNatToTelviniaTT(ExDataRow.getCT(drrow), text);
					List<string> words = text.SplitWordsForStatistics();
					nwords += words.Count;
				}
				catch (Exception) {
					throw;
				}
			}
			nTexts = sizes.Rows.Count;
		}

		/// <summary>
		/// Computes per-file statistics for every datasource except those with the 'internal'
		/// application type.
		/// </summary>
		private List<StatisticsFile> getFilesStats(DbConnection dbc, Dictionary<int, string> htblTransFull)
		{
			List<StatisticsFile> statsHandler = new List<StatisticsFile>();
			DataTable dtsrcs = ExtDB.exFill(dbf__, dbc, "select * from " + TblDS.tbl_datasource_name);
			foreach (DataRow drrow in dtsrcs.Rows)
			{
				string filename = (string)drrow[TblDS.tbl_datasource_datafield_sourcefilename];
				int id = (int)drrow["id"];

				if (!drrow[TblDS.tbl_datasource_datafield_applicationtype].Equals("internal"))
				{
					int nwords, ntexts;
					getFileStats(dbc, id, out nwords, out ntexts, htblTransFull);
					statsHandler.Add(new StatisticsFile(filename, ntexts, nwords));
				}
			}
			return statsHandler;
		}

		/// <summary>
		/// Maps each tid to its raw text in the given culture. The stored value is the unconverted
		/// text, and getFileStats converts it itself.
		/// </summary>
		private Dictionary<int, string> gethtblTransFull(Cul culture)
		{
			Dictionary<int, string> htblTransFull = new Dictionary<int, string>();
			using (var dbc = dbf__.OpenConnection(false))
			{
				string sqlstr = S.exFmt("select tid, txt, contenttype, tth.translatable from tbl_translation tt left join tbl_translation_header tth on tth.id=tt.tid where culture='{0}';", culture.Name);
				using (DbCommand cmd = ExtDB.CreateCommand(dbc, sqlstr))
				using (DbDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						string text = dr.GetString(1);
						htblTransFull.Add(dr.GetInt32(0), text);
						text = StringOpsXML.TagNatToTelviniaTT(dr.getCT(), text);
					}
				}
			}
			return htblTransFull;
		}

		/// <summary>
		/// Groups cached rows by how many entries each representative stands for, weighting every
		/// row by that count. For example, a translatable 3-word text standing for 4 entries adds
		/// 12 words and 4 texts to the shown totals of group 4. Non-translatable rows go to hidden.
		/// </summary>
		private KompresscKollRaw getCompressionDetails(Cul cul)
        {
            KompresscKollRaw retKoll = new KompresscKollRaw();
            foreach (DataRow rw in Tbl.Rows)
            {
                int cmpcnt = ExDataRow.getBelneren(rw);
                string txt = rw.getTxtRaw(cul);
                bool translatable = rw.getTranslatable();
                txt = StringOpsXML.TagNatToTelviniaTT(ExDataRow.getCT(rw), txt);
                int wordcount = txt.SplitWordsForStatistics().Count;

                if (!retKoll.ContainsKey(cmpcnt))
                    retKoll.Add(cmpcnt, new WordText());

                if (translatable)
                    retKoll[cmpcnt].word.shown += wordcount * cmpcnt;
                else
                    retKoll[cmpcnt].word.hiddn += wordcount * cmpcnt;

                if (translatable)
                    retKoll[cmpcnt].text.shown += cmpcnt;
                else
                    retKoll[cmpcnt].text.hiddn += cmpcnt;
            }
            return retKoll;
        }

        /// <summary>
        /// Fills the tid-to-text map for the culture and counts each non-empty converted text, with
        /// its words, into the shown brutto totals.
        /// </summary>
        void gettotalbrutto(Cul culture, allCount all, StatisticsNetto stats, out Dictionary<int, string> htblTransFull)
        {
            using (DbConnection dbc = dbf__.OpenConnection(false))
            {
                htblTransFull = new Dictionary<int, string>();
                string sqlstr = S.exFmt("select tid, txt, contenttype, tth.translatable from tbl_translation tt left join tbl_translation_header tth on tth.id=tt.tid where culture='{0}';", culture.Name);
                using (DbCommand cmd = ExtDB.CreateCommand(dbc, sqlstr))
                using (DbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        string text = dr.GetString(1);
                        htblTransFull.Add(dr.GetInt32(0), text);
                        text = StringOpsXML.TagNatToTelviniaTT(dr.getCT(), text);

                        if (!string.IsNullOrEmpty(text))
                        {
                            List<string> words = text.SplitWordsForStatistics();
                            all.bruto.text.shown++;
                            all.bruto.word.shown += words.Count;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Counts all source-culture rows and their words in the database, then takes brutto and
        /// netto from the cached table via ExStats.go2. The difference between the two counts is
        /// added as hidden. For example, 1000 source rows in the database against a brutto text
        /// total of 940 adds 60 hidden texts.
        /// </summary>
        allCount gettotalbruttoandnetto(DbConnection dbc, out StatsBruttoFile ret2)
        {
            int totalNumRowsSrc = 0;
            using (DbCommand cmd = ExtDB.CreateCommand(dbc, S.exFmt("select count({0}) from {1} tt left join {2} tth on tth.id=tt.tid where culture='{3}'", TblTD.tbl_translation_datafield_tid, TblTD.tbl_translation_name, TblTH.tbl_translation_header_name, EffSrcCul.Name)))
            {
                totalNumRowsSrc = (int)(long)cmd.ExecuteScalar();
            }
            int totalNumRowsSrcTrnbl = 0;
            using (DbCommand cmd2 = ExtDB.CreateCommand(dbc, S.exFmt("select {0}, {1} from {2} tt left join {3} tth on tth.id=tt.tid where culture='{4}'", TblTD.tbl_translation_datafield_txt, TblTH.tbl_translation_header_datafield_contenttype, TblTD.tbl_translation_name, TblTH.tbl_translation_header_name, EffSrcCul.Name)))
            {
                foreach (DataRow dr in ExtDB.exFill(dbf__, dbc, S.exFmt("select {0}, {1} from {2} tt left join {3} tth on tth.id=tt.tid where culture='{4}'", TblTD.tbl_translation_datafield_txt, TblTH.tbl_translation_header_datafield_contenttype, TblTD.tbl_translation_name, TblTH.tbl_translation_header_name, EffSrcCul.Name)).Rows)
				{
                    string contentWT = dr[0] as string;
                    contentWT = StringOpsXML.TagNatToTelviniaTT(dr.getCT(),contentWT);
                    List<string> words = contentWT.SplitWordsForStatistics();
                    totalNumRowsSrcTrnbl += words.Count;
                    
                }
            }

            allCount allTrnCnt = new allCount();

            ret2 = new ExStats().go2(Tbl, CulCol.toCulPairEff);
            allTrnCnt.bruto += ret2.bruto;
            allTrnCnt.netto += ret2.netto;

            int numTextsNonTrnCandidate = totalNumRowsSrc - allTrnCnt.bruto.text.Total;
            allTrnCnt.bruto.text.hiddn += numTextsNonTrnCandidate;

            int numWordsNonTrn = totalNumRowsSrcTrnbl - allTrnCnt.bruto.word.Total;
            allTrnCnt.bruto.word.hiddn += numWordsNonTrn;

            return allTrnCnt;
        }


        /// <summary>
        /// Requires at least one culture, otherwise it throws ExcDSCuls. Combines the brutto/netto
        /// counts, the power-of-two compression classes and the per-file statistics for the
        /// effective source culture.
        /// </summary>
        public override StatisticsNetto getDBStats(bool calctranslated)
        {
            if (!CulCol.hasCuls)
                throw new ExcDSCuls();

            using (DbConnection dbc = dbf__.OpenConnection(false))
            {
                Dictionary<int, string> htblTransFull = gethtblTransFull(CulCol.Src.Eff);
                allCount dbStats;

                dbStats = gettotalbruttoandnetto(dbc, out StatsBruttoFile statsBruttoFile);
                var comprDetails = KomprKlasseKollFac.CreatePower2(getCompressionDetails(CulCol.Src.Eff));

				StatisticsNetto statsHandler = new StatisticsNetto(Filename, comprDetails, dbStats, statsBruttoFile.trnnon.word.shown, statsBruttoFile.trnnon.text.shown);
                List<StatisticsFile> statsFile = getFilesStats(dbc, htblTransFull);
                statsHandler.AddRange(statsFile);
                return statsHandler;
            }
        }

        public override string[] GetStatisticsText(Cul c)
        {
            return StatsFormatterNettoIntouch.exFormat(getDBStats(true), c);
        }

        #region entry point

        /// <summary>
        /// Reads and saves the database properties through AdaDBDS, passing the file name, latest
        /// schema version and user on reads.
        /// </summary>
        public override DBProperties DBProperties
        {
            get
            {
                return AdaDBDS.I.GetDBProperties(dbf__, Filename, LatestVersion, TEMaster.Creds.un);
            }
            set
            {
                AdaDBDS.I.SaveDBProperties(dbf__, value);
            }
        }
        #endregion
        #region revisions

        /// <summary>
        /// Copies every row of the live table into its _rev table, tagged with the revision id. The
        /// column list is read from the live table, so the _rev table must have the same columns
        /// plus rev_id.
        /// </summary>
        private void CopyToRevTable(string table, Guid rev_id, DbTransaction action)
        {


            var columns = dbf__.GetColumns(action.Connection, table);
            DbCommand dbc = ExtDB.CreateCommand(action, S.exFmt("insert into {0}_rev({1},rev_id) select {1}, :id from {0}", table, string.Join(",", columns.ToArray())));
            dbc.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, rev_id));
            dbc.ExecuteNonQuery();
        }

        /// <summary>
        /// Empties the live table and refills it from the snapshot of one revision. Running inside
        /// the caller's transaction means a failure leaves the old contents in place.
        /// </summary>
        private void CopyFromRevTable(string table, Guid rev_id, DbTransaction dba)
        {
			ExtDB.exNon(dba, "delete from " + table);

			var columns = dbf__.GetColumns(dba.Connection, table);
            DbCommand dbc = ExtDB.CreateCommand(dba, S.exFmt("insert into {0} select {1} from {0}_rev where rev_id=:id", table, string.Join(",", columns.ToArray())));
            dbc.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, rev_id));
            dbc.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes one revision's snapshot rows from a _rev table.
        /// </summary>
        private void DeleteFromRevTable(string table, Guid rev_id, DbTransaction action)
        {
            DbCommand dbc = ExtDB.CreateCommand(action, S.exFmt("delete from {0}_rev where rev_id='{1}'", table, rev_id.ToString()));
            dbc.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns one more than the highest revision number, or 1 when there are none yet. It uses
        /// its own connection, outside any open transaction.
        /// </summary>
        private int getNewRevisionNumber()
        {
            using (var dbc = dbf__.OpenConnection(false))
            {
                DbCommand com = ExtDB.CreateCommand(dbc, "select max(revision) from tbl_revisions");
                object dbMax = com.ExecuteScalar();
                return dbMax is DBNull ? 1 : ((int)dbMax) + 1;
            }
        }
        /// <summary>
        /// Allowed when fewer than two clients remain connected after stale clients are removed.
        /// Any error counts as not allowed.
        /// </summary>
        public override bool RevisionChangeAllowed()
        {
            try
            {
                using (var dbc = dbf__.OpenConnection(false)){
                    ExtDB.exNon(dbc, "select removenotconnectedusers()");
                    long reti = ExtDB.exSca<long>(dbc, "select count(clientid) from tbl_connectedclients");
                    return reti < 2;
                }
            }catch(Exception){
                return false;
            }
        }

        /// <summary>
        /// Allowed when every connected session belongs to this client id, so several connections
        /// from the same client still pass. With no clients, All returns true.
        /// </summary>
        public override bool RevisionChangeAllowedByID()
        {
            using (var dbc = dbf__.OpenConnection(false))
            {
                ExtDB.exNon(dbc, "select removenotconnectedusers()");
                var ret = GetConnectedClients(dbc);
                return ret.All(p => p.ClientID == dbf__.ClientId);
            }
        }

        public override List<ConClient> getConnectedClientsDistinct()
        {
            // Ordered by login time before removing duplicates.
            return GetConnectedClients().OrderBy(p => p.LoginTime).Distinct().ToList();
        }

        /// <summary>
        /// Creates a revision in one transaction. It inserts the revision row, copies nine tables
        /// (plus context information when requested) into their _rev tables and records the new
        /// current revision. The in-memory tree gains the revision before the commit and loses it
        /// again on failure, and the error is logged and wrapped. On success the project counts as
        /// unchanged since that revision.
        /// </summary>
        public override void CreateNewRevision(string txt, bool withcontextinformation, PrgSinkIF ps)
        {
            DateTime now = DateTime.Now;
            using (DbConnection dbc = dbf__.OpenConnection(false)){
                Revision rev = null;
                DbTransaction dba = dbc.BeginTransaction();

                try {
                    int revisionNumber = getNewRevisionNumber();

                    rev = Revisions.CreateNewRevision(revisionNumber, txt, TEMaster.Creds.un, now);

					DbCommand backup = ExtDB.CreateCommand(dba, "insert into tbl_revisions " +
						"("+ TblRV.tbl_revisions_datafield_id + ", "+ TblRV.tbl_revisions_datafield_revision + ", "+ TblRV.tbl_revisions_datafield_parent_rev + ", " + TblRV.tbl_revisions_datafield_comment + ", "+ TblRV.tbl_revisions_datafield_createusr + ", " + TblRV.tbl_revisions_datafield_createdate + ", "+ TblRV.tbl_revisions_datafield_changeusr + ", "+ TblRV.tbl_revisions_datafield_changedate +") values(:id, :rev, :parent, :comment, :createusr, :createdate, :changeusr, :changedate)");
					backup.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, rev.ID));
					backup.Parameters.Add(dbf__.CreateParameter("rev", DbType.Int32, rev.RevisionNumber));
					// A revision without a parent is stored with an empty Guid as its parent.
					backup.Parameters.Add(dbf__.CreateParameter("parent", DbType.Guid, rev.Parent == null ? Guid.Empty : rev.ParentID));
					backup.Parameters.Add(dbf__.CreateParameter("comment", DbType.String, txt));
					backup.Parameters.Add(dbf__.CreateParameter("createusr", DbType.String, TEMaster.Creds.un));
					backup.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, now));
					backup.Parameters.Add(dbf__.CreateParameter("changeusr", DbType.String, TEMaster.Creds.un));
					backup.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, now));
					backup.ExecuteNonQuery();

                    if (ps != null)
                        ps.Reset(100);

                    // Progress is reset to 100 and advanced in steps of 10 as each table is
                    // copied.
                    CopyToRevTable(Telvinia.DbFactory.TblCD.tbl_column_definitions_name, rev.ID, dba);
                    if (ps != null)
                        ps.Inc(10);
                    CopyToRevTable(Telvinia.DbFactory.TblC.tbl_cultures_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblDS.tbl_datasource_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblDSF.tbl_datasource_files_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblX.tbl_expand_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblFI.tbl_fontinfo_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblL.tbl_lengthinfo_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblTH.tbl_translation_header_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyToRevTable(Telvinia.DbFactory.TblTD.tbl_translation_name, rev.ID, dba);
					if (withcontextinformation)
						CopyToRevTable(TblTI.tbl_contextinformation_name, rev.ID, dba);

					DbCommand setCurrentRevision = ExtDB.CreateCommand(dba, ExString.exFmt("update {0} set {1}={2}", Telvinia.DbFactory.TblI.tbl_info_name, TblI.tbl_info_datafield_currentrevision, rev.RevisionNumber));
					setCurrentRevision.ExecuteNonQuery();


					if (ps != null)
						ps.Inc(10);

					dba.Commit();
                    ChangedFromCurrentRevision = false;
                } catch (Exception e) {
                    dba.Rollback();
                    Revisions.DeleteRevision(rev);
                    ErrorManager.Write("Error creating revision", e);
                    throw new DataSourceException("Error creating revision", e);
                }
            }
        }

        /// <summary>
        /// Restores a revision by replacing the live tables with its snapshots in one transaction,
        /// in the same table order used when creating it. Context information is restored only when
        /// requested. After the commit the cache is dropped and reloaded, the in-memory current
        /// revision is switched, and the project counts as unchanged.
        /// </summary>
        public override void SwitchToRevision(Revision rev, bool withcontextinformation, PrgSinkIF ps)
        {
            if (rev == null){
                throw new ArgumentException("Revision must not be null");
            }
            using (DbConnection dbc = dbf__.OpenConnection(false)){
                DbTransaction dba = dbc.BeginTransaction();
                try{
                    if (ps != null)
                        ps.Reset(100);

                    CopyFromRevTable(Telvinia.DbFactory.TblCD.tbl_column_definitions_name, rev.ID, dba);
                    if (ps != null)
                        ps.Inc(10);


					CopyFromRevTable(Telvinia.DbFactory.TblC.tbl_cultures_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblDS.tbl_datasource_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblDSF.tbl_datasource_files_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblX.tbl_expand_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblFI.tbl_fontinfo_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblL.tbl_lengthinfo_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblTH.tbl_translation_header_name, rev.ID, dba);
					if (ps != null)
						ps.Inc(10);
					CopyFromRevTable(Telvinia.DbFactory.TblTD.tbl_translation_name, rev.ID, dba);
					if (withcontextinformation)
						CopyFromRevTable(TblTI.tbl_contextinformation_name, rev.ID, dba);

					if (ps != null)
                        ps.Inc(10);

                    DbCommand setCurrentRevision = ExtDB.CreateCommand(dba, ExString.exFmt("update {0} set {1}={2}", Telvinia.DbFactory.TblI.tbl_info_name, TblI.tbl_info_datafield_currentrevision, rev.RevisionNumber));
                    setCurrentRevision.ExecuteNonQuery();

                    dba.Commit();

                    Tbl = null;
                    Revisions.Current = rev;
                    ChangedFromCurrentRevision = false;
                    GetTranslations(ps);
                } catch (Exception e) {
                    dba.Rollback();
                    throw new DataSourceException("Error switching to revision " + rev.RevisionNumber, e);
                }
            }
        }

        /// <summary>
        /// Lists the revisions in which one text pair differed. It collects the current revision
        /// and its ancestors, reads that tid's snapshots newest first, and keeps an ancestor's
        /// entry only when its texts differ from the next newer one, starting from the given
        /// current texts. For example, current A/B, rev 5 A/B, rev 4 A/C, rev 3 A/C yields only rev
        /// 4.
        /// </summary>
        public override List<TranslationRevision> GetRevisionHistory(int tid, Cul srccul, string srctxt, Cul tgtcul, string tgttxt)
        {
            Dictionary<int, Revision> ancestorRevisions = new Dictionary<int, Revision>();
            Revision r = Revisions.Current;
            while (r!=null){
                ancestorRevisions.Add(r.RevisionNumber, r);
                r = r.Parent;
            }

            List<TranslationRevision> ret = new List<TranslationRevision>();
            TranslationRevision newest = new TranslationRevision(srctxt, tgttxt);
            using (var dbc = dbf__.OpenConnection(false)){
                string sqlstr = string.Format(@"select ts.txt as src,tt.txt as tgt,tr.revision,tr.comment,tr.createusr,tr.createdate,th.contenttype from tbl_translation_header_rev th
	                    left join tbl_translation_rev ts on ts.tid=th.id
	                    left join tbl_translation_rev tt on tt.tid=th.id
	                    left join tbl_revisions tr on th.rev_id=tr.id
	                  where th.id={0} and ts.culture='{1}' and tt.culture='{2}' and 
	                        ts.rev_id=th.rev_id and tt.rev_id=th.rev_id order by tr.revision DESC",tid,srccul.Name,tgtcul.Name);
                DbCommand com = ExtDB.CreateCommand(dbc, sqlstr);
                DbDataReader dr= com.ExecuteReader();
                while (dr.Read())
                {
                    int revision = (int)dr["revision"];
                    if (ancestorRevisions.ContainsKey(revision))
                    {
                        TranslationRevision tr = new TranslationRevision((string)dr["src"], (string)dr["tgt"]);
                        tr.Revision = revision;
                        tr.RevisionText = dr["comment"].ToString();
                        tr.Username = dr["createusr"].ToString();
                        tr.Date = (DateTime)dr["createdate"];
                        tr.ContentType = dr.getCT();
                        if (newest.SourceText != tr.SourceText ||
                            newest.TargetText != tr.TargetText)
                        {
                            ret.Add(tr);
                        }
                        newest = tr;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the text pair of one tid in one revision, or null when that snapshot has no such
        /// pair.
        /// </summary>
        public override TranslationRevision GetRevisionText(int tid, Cul srccul, Cul tgtcul, int revision)
        {
            using (var dbc = dbf__.OpenConnection(false)){
                string sqlstr = ExString.exFmt(@"select ts.txt as src,tt.txt as tgt from tbl_translation_header_rev th
	                    left join tbl_translation_rev ts on ts.tid=th.id
	                    left join tbl_translation_rev tt on tt.tid=th.id
	                    left join tbl_revisions tr on th.rev_id=tr.id
	                  where th.id={0} and ts.culture='{1}' and tt.culture='{2}' and 
	                        ts.rev_id=th.rev_id and tt.rev_id=th.rev_id and tr.revision={3}",tid,srccul.Name,tgtcul.Name,revision);
                DbCommand com = ExtDB.CreateCommand(dbc, sqlstr);
                DbDataReader dr= com.ExecuteReader();
                if (dr.Read())
                {
                    return new TranslationRevision((string)dr["src"], (string)dr["tgt"]);
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes a revision record. A revision without a parent is never deleted. Children are
        /// re-parented to the deleted revision's parent. If the in-memory deletion reports a
        /// branch, the stored current revision moves to the parent and, after the commit, the
        /// project is marked changed.
        /// </summary>
        public override void DeleteRevision(PrgSinkIF ps, Revision rev)
        {
            if (rev.Parent == null)
                return;
            using (DbConnection dbc = dbf__.OpenConnection(false))
            {
                bool branch;
                DbTransaction dba = dbc.BeginTransaction();
                try
                {
                    if (ps != null)
                        ps.Reset(100);


                    foreach (Revision child in rev.Children)
                    {
                        DbCommand chg = ExtDB.CreateCommand(dba, "update tbl_revisions set parent_rev=:parentid where id=:id");
                        chg.Parameters.Add(dbf__.CreateParameter("parentid", DbType.Guid, rev.ParentID));
                        chg.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, child.ID));
                        chg.ExecuteNonQuery();
                    }


                    DbCommand del = ExtDB.CreateCommand(dba, "delete from tbl_revisions where id=:id");
                    del.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, rev.ID));
                    del.ExecuteNonQuery();

                    if (ps != null)
                        ps.Inc(90);

                    branch = Revisions.DeleteRevision(rev);
                    if (branch)
                    {
                        DbCommand setCurrentRevision = ExtDB.CreateCommand(dba, ExString.exFmt("update {0} set {1}={2}", TblI.tbl_info_name, TblI.tbl_info_datafield_currentrevision, rev.Parent.RevisionNumber));
                        setCurrentRevision.ExecuteNonQuery();
                    }

                    dba.Commit();

                }
                catch (Exception e) {
                    dba.Rollback();
                    ErrorManager.Write("Error deleting revision", e);
                    throw ;
                }
                if (branch)
                    ChangedFromCurrentRevision = true;
            }
        }


		#endregion

		#region tools

		/// <summary>
		/// Reads every reference-culture text with its content type, plus the header's lengthref
		/// when the header table has that column (checked through information_schema).
		/// Static.CompressTranslations groups the texts with the case and ambiguity options, and
		/// saveCompressions replaces the whole expand table with the result.
		/// </summary>
		private void CompressTables(PrgSinkIF ps, DateTime now, Cul culRef, DbTransaction dba, bool useCase, bool amb)
        {
            TrnGrp comptbltrnsPack = new TrnGrp();
            bool hasLenRefCol = ExtDB.GetScalarInt2(dba, "SELECT Count (COLUMN_NAME) as anzahl FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'tbl_translation_header' and column_name='lengthref';") > 0;
            string ssqlCmpr = hasLenRefCol ? S.exFmt("select tt.id, tid, txt, contenttype, tth.lengthref from tbl_translation tt left join tbl_translation_header tth on tt.tid=tth.id where culture = '{0}'", culRef.Name)
                       : S.exFmt("select tt.id, tid, txt, contenttype from tbl_translation tt left join tbl_translation_header tth on tt.tid=tth.id where culture = '{0}'", culRef.Name);
            using (DbCommand cmdCmpr = ExtDB.CreateCommand(dba, ssqlCmpr))
            using (DbDataReader dr = cmdCmpr.ExecuteReader())
            {
                while (dr.Read())
                {
                    Trn res;
                    if (hasLenRefCol)
						res = new Trn((int)dr["id"], (int)dr["tid"], (string)dr["txt"], dr.getCT(), (string)dr["lengthref"]);
                    else
                        res = new Trn((int)dr["id"], (int)dr["tid"], (string)dr["txt"], dr.getCT(), null);
                    comptbltrnsPack.Add(res);
                }
            }

            TrnGrp belnerenTrnsGrp2 = Static.CompressTranslations(comptbltrnsPack, ps, useCase, amb, culRef);
            saveCompressions(ps, now, dba, belnerenTrnsGrp2);
        }

        /// <summary>
        /// Writes identity expand entries, each id mapped to itself and not ambiguous, for header
        /// ids read from offset upward.
        /// </summary>
        private void saveCompressionsNoCmpr(PrgSinkIF ps, DbTransaction dba, DateTime now, int offset)
        {
			DataTable resDbQry = ExtDB.exFill(dbf__, dba.Connection, S.exFmt("select {0} from {1} where {0} >= {2};",Telvinia.DbFactory.TblTH.tbl_translation_header_datafield_id, Telvinia.DbFactory.TblTH.tbl_translation_header_name, offset.ToString()));
            DbCommand cmdins = getCmdInsCmpr(dba);

            foreach (DataRow dr in resDbQry.Rows)
            {
                InsCmprEntry(ps, cmdins, now, dr.getHeadTrnID() , false, dr.getHeadTrnID());
            }
        }

        /// <summary>
        /// Deletes the whole expand table first, so the grouping passed in must cover every header.
        /// It then writes one entry per grouped text.
        /// </summary>
        private void saveCompressions(PrgSinkIF ps, DateTime now, DbTransaction dba, TrnGrp tblBelneren)
        {
            ExtDB.CreateCommand(dba, "delete from tbl_expand").ExecuteNonQuery();

			ps.Reset(tblBelneren.trns.Count);

            try {
                DbCommand cmdins = getCmdInsCmpr(dba);
                foreach (Trn i in tblBelneren.trns){
                    InsCmprEntry(ps, cmdins, now, i.compressid, i.ambiguous, i.tid);
                }
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Expands only the given item, running the work in a modal progress dialog.
        /// </summary>
        public override List<DataRow> UncompressItem(int id)
        {
            return unBelneren(id, false);
        }

        /// <summary>
        /// Expands every item grouped with the given id, through the same path as UncompressItem.
        /// </summary>
        public override List<DataRow> UncompressItems(int id)
        {
            return unBelneren(id, true);
        }

        /// <summary>
        /// Runs the expansion synchronously behind a progress dialog, then stores the result's
        /// change indicator and returns the rows it produced.
        /// </summary>
        private List<DataRow> unBelneren(int id, bool all)
        {
            ColDefGrp gCds = GetTranslationColumns();
            AsyncUncompressItems auncmp = new AsyncUncompressItems(TEMaster, dbf__, this, gCds, id, all);
            PGWDialogwoKey pgw = new PGWDialogwoKey(auncmp, "test");

            pgw.DoWorkerAndWait(false);

            ChangedFromCurrentRevision = auncmp.NewRowCount;
            return auncmp.Result;
        }

        /// <summary>
        /// Builds a detached table for one representative and the entries it stands for. Header
        /// columns (misc columns are named but not added), "txt|culture" columns, the source file
        /// name and a misc column are included. The representative row comes first, then the other
        /// rows. It returns null while no cache table is loaded.
        /// </summary>
        public override ComprTbl GetCompressedItems(int id)
        {
            if (Tbl == null)
                return null;

            var ret_dt = new DataTable();

            using (var dbc = dbf__.OpenConnection(false)){
                try
                {
                    ColDefGrp cds = GetTranslationColumns();

                    List<string> translationColumnNames = new List<string>();
                    foreach (ColDef cd in cds.all){
                        if (cd.isTblHead){
                            if (!DFC.MiscCols.Contains(cd.Name))
                                addCol(cd, ret_dt);
                            translationColumnNames.Add(cd.Name);
                        }else if (cd.isTblTrn && cd.Name.StartsWith(TblTD.tbl_translation_datafield_txt + "|")){
                            addCol(cd, ret_dt);
                            translationColumnNames.Add(cd.Name);
                        }
                    }

                    ret_dt.Columns.Add(new DataColumn("sourcefilename", typeof(string)));
                    translationColumnNames.Add("sourcefilename");
                    ret_dt.Columns.Add(new DataColumn("misc", typeof(MiscInfo)));

                    var vtup1 = AdaDBDS.I.getNewRows2a(dbf__, dbc, cds, CulCol.getIETFToIndex(), ret_dt, translationColumnNames, id);
                    List<DataRow> cmprows = vtup1.Item1;
                    DataRow newrw = vtup1.Item2;

                    ret_dt.Rows.Add(newrw);

                    AdaDBDS.I.CmprTransponeTranslations(EffCuls, newrw, cmprows);

                    foreach (var row in cmprows){
                        if (row!=newrw)
                            ret_dt.Rows.Add(row);
                    }
                }
                catch (Exception e2) {
                    throw new DataSourceException("Error during creation of internal database cache table.", e2);
                }
            }

            var res = from DataRow p in ret_dt.Rows   select new ComprRow(p.ItemArray);

            var cols = from DataColumn p in ret_dt.Columns select p.ColumnName;

            return new ComprTbl(cols, res);
        }

        public override List<KeyValuePair<TEContentType, TxtPair>> getRawTxts(PrgSinkIF ps)
        {
            return EXDSIF.CreateTM2(this, ps);
        }

        /// <summary>
        /// Returns the source file name of the row's header. When nothing is found it throws
        /// DataSourceException.
        /// </summary>
        public override string getFileName(DataRow row)
        {
            using (var dbc = dbf__.OpenConnection(false)){
                using (DbCommand cmd8 = ExtDB.CreateCommand(dbc, ExString.exFmt("select "+
                    "t2.{0} from {1} t1 left join {2} t2 on t1.{3}=t2.{4} where t1.{4}={5};",
                    TblDS.tbl_datasource_datafield_sourcefilename,
                    TblTH.tbl_translation_header_name,
                    TblDS.tbl_datasource_name,
                    TblTH.tbl_translation_header_datafield_source,
                    TblDS.tbl_datasource_datafield_id,
                    row.getTrnIDInt())))
                using (DbDataReader dr = cmd8.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        return dr.GetString(0);
                    }
                }
            }
            throw new DataSourceException();
        }

        /// <summary>
        /// Reads the culture rows of one source file. replaceculture and culture must both be
        /// non-null strings.
        /// </summary>
        private tblCulsRep loadTblCuls(DbConnection dbc, int fileID)
        {
            return new tblCulsRep(dbc.ExCmdReadAll(string.Format("select * from {0} where {1} = {2}", TblC.tbl_cultures_name, TblC.tbl_cultures_datafield_sourcefileid, fileID), p => new tblCulRow((string)p["replaceculture"], (string)p["culture"])));
        }

        /// <summary>
        /// Reads the headers of one source file with id, line number and, when the header table has
        /// it, the text id, then sorts them with the BelnerenTblHeadRow comparer.
        /// </summary>
        private tblHeadRep loadTblHeaders(DbConnection dbc, PrgSinkIF ps, int fileID)
        {
            var ret = new tblHeadRep(dbc.ExCmdReadAll(string.Format("select * from {0} where {1} = {2}",  Telvinia.DbFactory.TblTH.tbl_translation_header_name, Telvinia.DbFactory.TblTH.tbl_translation_header_datafield_source, fileID), p => new tblHeadRow((int)p[TblTH.tbl_translation_header_datafield_id], (int)p[TblTH.tbl_translation_header_datafield_lineno], hasTID ? (string)p["tid"] : null)));
            ret.Sort(new BelnerenTblHeadRow());
            return ret;
        }

        /// <summary>
        /// Maps font reference names to their database ids. A duplicate name throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, Guid> loadFonts(DbTransaction dba)
        {
            Dictionary<string, Guid> res = new Dictionary<string, Guid>();

            using (DbCommand cmdfnt = ExtDB.CreateCommand(dba, "select "+TblFI.tbl_fontinfo_datafield_fontref+", " + TblFI.tbl_fontinfo_datafield_id +" from "+ TblFI.tbl_fontinfo_name))
            using (DbDataReader drfnt = cmdfnt.ExecuteReader())
            {
                while (drfnt.Read())
                {
                    Guid id = (Guid)drfnt["id"];
                    string fontname = (string)drfnt["fontref"];
                    res.Add(fontname, id);
                }
            }
            return res;
        }

        /// <summary>
        /// Inserts a font under a new Guid. CSV fonts are stored as one "charcode,width,height"
        /// line per character, for example 'A' at 7x12 gives "65,7,12\n". TTF fonts are stored as
        /// "family,size". Both are ASCII-encoded and typed "csv" or "ttf", which are the type
        /// strings ReadLengthInfo switches on.
        /// </summary>
        private Guid InsertFont(DbTransaction dba, FontCalc fc, string key)
        {
			DbCommand cmdfnt = ExtDB.CreateCommand(dba, "insert into "+TblFI.tbl_fontinfo_name+" (id, fontref, fonttype, fontdata) values(:id, :fontref, :fonttype, :fontdata)");
			Guid internaldbfontid = Guid.NewGuid();
			cmdfnt.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, internaldbfontid));
			cmdfnt.Parameters.Add(dbf__.CreateParameter("fontref", DbType.String, key));

			if (fc is FontCalcCSV)
			{
				FontCalcCSV csvfnt = fc as FontCalcCSV;
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<char, Size> gs in csvfnt.Chars)
				{
					sb.Append(string.Format("{0},{1},{2}\n", (int)gs.Key, gs.Value.Width, gs.Value.Height));
				}
				cmdfnt.Parameters.Add(dbf__.CreateParameter("fonttype", DbType.String, "csv"));
				cmdfnt.Parameters.Add(dbf__.CreateParameter("fontdata", DbType.Binary, Encoding.ASCII.GetBytes(sb.ToString())));
			}
			else if (fc is FontCalcTTF)
			{
				FontCalcTTF ttffnt = fc as FontCalcTTF;
				string str = string.Format("{0},{1}\n", ttffnt.Font.FontFamily.Name, ttffnt.Font.Size);
				cmdfnt.Parameters.Add(dbf__.CreateParameter("fonttype", DbType.String, "ttf"));
				cmdfnt.Parameters.Add(dbf__.CreateParameter("fontdata", DbType.Binary, Encoding.ASCII.GetBytes(str)));
			}
			cmdfnt.ExecuteNonQuery();
            return internaldbfontid;

        }

        /// <summary>
        /// Prepares the reusable insert into tbl_expand. InsCmprEntry fills and executes it for
        /// each entry.
        /// </summary>
        private DbCommand getCmdInsCmpr(DbTransaction dba)
        {
            DbCommand cmdinstrns = ExtDB.CreateCommand(dba, "insert into tbl_expand(fullid, compressid, isambiguous, createdate, createusr, changedate, changeusr) values(:fullid, :compressid, :isambiguous, :createdate, :createusr, :changedate, :changeusr)");
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("compressid", DbType.Int64));
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("isambiguous", DbType.Boolean));
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("fullid", DbType.Int64));
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime));
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("createusr", DbType.String));
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime));
            cmdinstrns.Parameters.Add(dbf__.CreateParameter("changeusr", DbType.String));
            cmdinstrns.Prepare();
            return cmdinstrns;
        }

        /// <summary>
        /// Writes one expand entry mapping a full id to its representative, then advances progress.
        /// </summary>
        private void InsCmprEntry(PrgSinkIF ps, DbCommand cmd, DateTime now, int cid, bool amb, int tid)
        {
            cmd.Parameters["compressid"].Value = cid;
            cmd.Parameters["isambiguous"].Value = amb;
            cmd.Parameters["fullid"].Value = tid;
            cmd.Parameters["createdate"].Value = now;
            cmd.Parameters["createusr"].Value = TEMaster.Creds.un;
            cmd.Parameters["changedate"].Value = now;
            cmd.Parameters["changeusr"].Value = TEMaster.Creds.un;
            cmd.ExecuteNonQuery();
			ExPrgSinkIF.Inc(ps);
        }

        /// <summary>
        /// Creates a fresh Tbl and sets ColDefs, adding a column per definition except the misc
        /// columns. It builds a select that joins one tbl_translation alias per culture on the
        /// compressid, so each representative yields one flat row. For example, "txt|de-DE" with
        /// culture index 2 becomes t2.txt as "txt|de-DE". The header id and translatable flag are
        /// always selected.
        /// </summary>
        private string GetTrnBldCols(ColDefGrp cds)
        {
            Dictionary<string, int> idxLookup = CulCol.getIETFToIndex();
            List<string> strayLookup = new List<string>();

			Tbl = new DataTable();

            ColDefs = cds;
			foreach (ColDef cd in cds.all)
			{
				DataColumn dc = new DataColumn(cd.Name, cd.Typ) { DefaultValue = cd.DefVal, AllowDBNull = false };
                if (!DFC.MiscCols.Contains(cd.Name)){
                    Tbl.Columns.Add(dc);
                }

                if (cd.isTblExp){
                    strayLookup.Add(string.Format("\ntex.{0} as \"{0}\" ", cd.Name));
                }else if(cd.isTblHead){
                    strayLookup.Add(string.Format("\nth.{0} as \"{0}\" ", cd.Name));
                }else if (cd.isTblTrn)  {
                    string[] colnameSplit = cd.Name.Split(new char[] { '|' });
                    // The culture part of the column name must be in the culture index. Otherwise
                    // this throws KeyNotFoundException.
                    strayLookup.Add(ExString.exFmt("\nt{0}.{1} as \"{2}\" ", idxLookup[colnameSplit[1]], colnameSplit[0], cd.Name));
                }
            }
			strayLookup.Add(string.Format("\nth.{0} as \"{0}\" ", TblTH.tbl_translation_header_datafield_id));
			strayLookup.Add(string.Format("\nth.{0} as \"{0}\" ", TblTH.tbl_translation_header_datafield_translatable));

            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("select {0} from tbl_expand tex\n", string.Join(",", strayLookup.ToArray())));
            sb.Append(string.Format("left join tbl_translation_header th on th.{0}=tex.{1}\n", TblTH.tbl_translation_header_datafield_id, TblX.tbl_expand_datafield_compressid));
            foreach (KeyValuePair<string, int> kvp in idxLookup)
                sb.Append(string.Format("left join tbl_translation t{0} on t{0}.{1}=tex.{2} and t{0}.{3}='{4}'\n", kvp.Value, TblTD.tbl_translation_datafield_tid, TblX.tbl_expand_datafield_compressid, TblTD.tbl_translation_datafield_culture, kvp.Key));

			// Only rows where compressid equals fullid are kept, so each representative appears
			// once, ordered by its id.
			sb.Append(string.Format("where compressid=fullid order by fullid"));

            return sb.ToString();
        }


		private void addCol(ColDef cd, DataTable tbl)
		{
			tbl.Columns.Add(new DataColumn(cd.Name, cd.Typ) { DefaultValue = cd.DefVal, AllowDBNull = false });
		}

        /// <summary>
        /// Reads one representative row into Tbl. The compression-count, id and dynamic columns are
        /// skipped because they are set separately or derived. Every selected row is its own
        /// compressid, so cidToCnt always holds its count, which is at least 1.
        /// </summary>
        private DataRow TrnRowRead4(DbDataReader dr, DataTable tbl, ColDefGrp cds, Dictionary<int,int> cidToCnt)
        {
            try {
                DataRow row = Tbl.NewRow();
                int trnid = (int)dr[TblTH.tbl_translation_header_datafield_id];
                row.setMsc(new MiscInfo(trnid, trnid, false));

                foreach (ColDef cd in cds.all){
                    if (StringOpsDta.isDtaCmprCnt(cd.Name) || StringOpsDta.isDtaID(cd.Name) || StringOpsDta.isDtaDyn(cd.Name))
                        continue;
					row.setVal(cd.Name, AdaDBDS.I.modifyDBVal(cd.Name, dr[cd.Name]));
                }

                row.setBelneren(cidToCnt[trnid]);
                Tbl.Rows.Add(row);
                return row;
            }catch (Exception ) {
                throw;
            }
        }

		#endregion
	}

}
