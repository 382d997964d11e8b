/*
 * Reads and writes terminology rows in the trm, rel and tbl_info tables over ADO.NET, turning each
 * trm row into a Trm and each rel row into a relation object. The list loaders share one pattern:
 * build a command, bind positional arguments as p0, p1 and so on, fire the optional progress
 * callback once, then map every row read. Write methods run on a caller-supplied transaction,
 * except the DelTrm overload that opens its own connection and Prep, which commits the transaction
 * it is given. tbl_info holds one header row with the schema version and source culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory {
	public class AdaDBTerm {
		/// <summary>
		/// Shared instance; the class keeps no fields, so all callers can use it.
		/// </summary>
		public static readonly AdaDBTerm I = new AdaDBTerm();

		/// <summary>
		/// Returns the term whose uid equals g, or null when no row matches; only the first row
		/// read is mapped.
		/// </summary>
		public TrmIF loadTrmByUID(DbConnection dbc, DbFacIF dbf,
				Action progTrigger, Guid g) {
			string query = "select trm.* from trm where trm.uid = :uid";

			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				cmd.Parameters.Add(dbf.CreateParameter("uid", DbType.Guid, g));

				// The progress callback runs just before the query executes, not once per row.
				if(progTrigger != null) {
					progTrigger();
				}
				using(DbDataReader dr = cmd.ExecuteReader()) {
					if(dr.Read()) {
						return loadTrmFromReader(dr);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same filter as loadTrmsByCulPair, but each term also gets its relation object looked up
		/// in rels.
		/// </summary>
		public List<TrmIF> loadTrmsByCulPairOLD(DbConnection dbc, SortedDictionary<Guid, RelIF> rels,
				bool useChkCul, Action progTrigger, CulPair cp) {

			// With useChkCul the target side must match the full culture name exactly, while the
			// source side always matches on the first two characters of cul, so a stored "de-AT"
			// matches a source LngStr of "de".
			string query = useChkCul ?
				"select trm.* from trm where substr(cul, 1, 2)=:p0 or cul=:p1"
				: "select trm.* from trm where substr(cul, 1, 2)=:p0 or substr(cul, 1, 2)=:p1";

			// The two arguments become p0 and p1 in addArgs, matching the placeholders above in
			// that order.
			return loadTrmsFromQueryOLD(dbc, rels, query, progTrigger,
				cp.Src.LngStr, useChkCul ? cp.Tgt.Name : cp.Tgt.LngStr);
		}

		public List<TrmIF> loadTrmsByCulPair(DbConnection dbc, bool useChkCul,
				Action progTrigger, CulPair cp) {

			string query = useChkCul ?
				"select trm.* from trm where substr(cul, 1, 2)=:p0 or cul=:p1"
				: "select trm.* from trm where substr(cul, 1, 2)=:p0 or substr(cul, 1, 2)=:p1";

			return loadTrmsFromQuery(dbc, query, progTrigger,
				cp.Src.LngStr, useChkCul ? cp.Tgt.Name : cp.Tgt.LngStr);
		}

		public List<TrmIF> loadTrmsAll(DbConnection dbc, Action progTrigger) {
			string query = "select * from trm";
			return loadTrmsFromQuery(dbc, query, progTrigger);
		}

		/// <summary>
		/// Names each argument p followed by its index, so args[0] binds to :p0; an empty array
		/// adds no parameters and a null argument is sent as DBNull.
		/// </summary>
		private static void addArgs(DbCommand cmd, object[] args) {
			for(int i = 0; i < args.Length; i++) {
				DbParameter p = cmd.CreateParameter();
				p.ParameterName = "p" + i;
				p.Value = args[i] ?? DBNull.Value;
				cmd.Parameters.Add(p);
			}
		}

		private List<TrmIF> loadTrmsFromQueryOLD(DbConnection dbc, SortedDictionary<Guid, RelIF> rels,
				string query, Action progTrigger, params object[] args) {

			List<TrmIF> trms = new List<TrmIF>();

			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				addArgs(cmd, args);
				if(progTrigger != null) {
					progTrigger();
				}
				using(DbDataReader dr = cmd.ExecuteReader()) {
					while(dr.Read()) {
						// Rows are mapped in reader order; the list is empty when nothing matches.
						trms.Add(loadTrmFromReaderOLD(rels, dr));
					}
				}
			}
			return trms;
		}

		private List<TrmIF> loadTrmsFromQuery(DbConnection dbc, string query, Action progTrigger, params object[] args) {
			List<TrmIF> trms = new List<TrmIF>();
			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				addArgs(cmd, args);
				if(progTrigger != null) {
					progTrigger();
				}
				using(DbDataReader dr = cmd.ExecuteReader()) {
					while(dr.Read()) {
						trms.Add(loadTrmFromReader(dr));
					}
				}
			}
			return trms;
		}

		/// <summary>
		/// Same mapping as loadTrmFromReader plus the rel property, taken from rels by the row's
		/// rel id; the SortedDictionary indexer throws KeyNotFoundException if that id is not in
		/// rels.
		/// </summary>
		public TrmIF loadTrmFromReaderOLD(SortedDictionary<Guid, RelIF> rels, DbDataReader dr) {
			Debug.Assert(!(dr["uid"] is DBNull));
			// Missing dates become the file-time epoch, missing user, category and comment columns
			// become null, and a missing priority becomes 50.
			return new Trm((Guid)dr["rel"],
				(Guid)dr["uid"],
				ExtTermType.toEnumTermType((string)dr["typ"]),
				(string)dr["txt"],
				dr["chd"] is DBNull ? DateTime.FromFileTimeUtc(0) : (DateTime)dr["chd"],
				dr["chu"] is DBNull ? null : (string)dr["chu"],
				dr["crd"] is DBNull ? DateTime.FromFileTimeUtc(0) : (DateTime)dr["crd"],
				dr["cru"] is DBNull ? null : (string)dr["cru"],
				CulFac.FromIETF((string)dr["cul"]),
				dr["cat"] is DBNull ? null : (string)dr["cat"],
				dr["pos"].ToString() == "" ? PartOfSpeech.Unspecified : ExtPartOfSpeech.toEnumPOS((string)dr["pos"]),
				dr["com"] is DBNull ? null : (string)dr["com"],
				dr["pri"] is DBNull ? 50 : (int)dr["pri"]) {
					rel = rels[(Guid)dr["rel"]]
				};
		}

		/// <summary>
		/// Maps one row to a Trm without attaching a relation object; uid, rel, typ, txt and cul
		/// are cast directly and so must not be NULL.
		/// </summary>
		public TrmIF loadTrmFromReader(DbDataReader dr) {
			Debug.Assert(!(dr["uid"] is DBNull));
			return new Trm((Guid)dr["rel"],
				(Guid)dr["uid"],
				ExtTermType.toEnumTermType((string)dr["typ"]),
				(string)dr["txt"],
				dr["chd"] is DBNull ? DateTime.FromFileTimeUtc(0) : (DateTime)dr["chd"],
				dr["chu"] is DBNull ? null : (string)dr["chu"],
				dr["crd"] is DBNull ? DateTime.FromFileTimeUtc(0) : (DateTime)dr["crd"],
				dr["cru"] is DBNull ? null : (string)dr["cru"],
				CulFac.FromIETF((string)dr["cul"]),
				dr["cat"] is DBNull ? null : (string)dr["cat"],
				dr["pos"].ToString() == "" ? PartOfSpeech.Unspecified : ExtPartOfSpeech.toEnumPOS((string)dr["pos"]),
				dr["com"] is DBNull ? null : (string)dr["com"],
				dr["pri"] is DBNull ? 50 : (int)dr["pri"]);
		}

		/// <summary>
		/// Removes every term that belongs to relation rid, inside the caller's transaction.
		/// </summary>
		public void DelTrmsBytRelid(DbFacIF dbf, Guid rid, DbTransaction dba) {
			ExtDB.CreateCommand(dba, string.Format("delete from trm where rel='{0}'", rid))
				.ExecuteNonQuery();
		}

		public void DelTrm(DbFacIF dbf, TrmIF mt, DbTransaction dba) {
			ExtDB.CreateCommand(dba, string.Format("delete from trm where uid='{0}'", mt.UID))
				.ExecuteNonQuery();
		}

		/// <summary>
		/// Runs on a fresh connection outside any transaction, so the delete takes effect on its
		/// own.
		/// </summary>
		public void DelTrm(DbFacIF dbf, TrmIF mt) {
			using(DbConnection con = dbf.OpenConnection()) {
				ExtDB.CreateCommand(con, string.Format("delete from trm where uid='{0}'", mt.UID))
					.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Writes all thirteen columns of a term; mt.rel must be set, since its RelID fills the rel
		/// column.
		/// </summary>
		public void InsTrm(DbFacIF dbf, TrmIF mt, DbTransaction dba) {
			DbCommand cmd = ExtDB.CreateCommand(dba,
				"insert into trm(uid, rel, typ, txt, cul, cat, pos, crd, cru, chd, chu, com, pri) " +
				                         "values(:uid, :rel, :typ, :txt, :cul, :cat, :pos, :crd, :cru, :chd, :chu, :com, :pri)");

			cmd.Parameters.Add(dbf.CreateParameter("uid", DbType.Guid, mt.UID));
			cmd.Parameters.Add(dbf.CreateParameter("rel", DbType.Guid, mt.rel.RelID));
			cmd.Parameters.Add(dbf.CreateParameter("typ", DbType.String, mt.Typ.ToString()));
			cmd.Parameters.Add(dbf.CreateParameter("txt", DbType.String, mt.Txt));
			cmd.Parameters.Add(dbf.CreateParameter("cul", DbType.String, mt.Cul.Name));
			// A null category or description is stored as SQL NULL, which the readers turn back
			// into null.
			object ecat = mt.Cat != null ? (object)mt.Cat : DBNull.Value;
			cmd.Parameters.Add(dbf.CreateParameter("cat", DbType.String, ecat));
			cmd.Parameters.Add(dbf.CreateParameter("pos", DbType.String, mt.POS.ToString()));
			cmd.Parameters.Add(dbf.CreateParameter("crd", DbType.DateTime, mt.CreateDate));
			cmd.Parameters.Add(dbf.CreateParameter("cru", DbType.String, mt.CreateUser));
			cmd.Parameters.Add(dbf.CreateParameter("chd", DbType.DateTime, mt.ChangeDate));
			cmd.Parameters.Add(dbf.CreateParameter("chu", DbType.String, mt.ChangeUser));
			cmd.Parameters.Add(dbf.CreateParameter("com", DbType.String, (object)mt.Dsc ?? DBNull.Value));
			cmd.Parameters.Add(dbf.CreateParameter("pri", DbType.Int32, mt.Pri));

			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Stamps trm with the current local time and auth before writing, so the caller's object
		/// carries the new change data too. uid, rel, cul and the creation columns are left
		/// unchanged.
		/// </summary>
		public void UpdTrm(DbFacIF dbf, DbTransaction dba, Guid uid,
				TrmDataEx trm, string auth) {
			trm.ChangeDate = DateTime.Now;
			trm.ChangeUser = auth;
			DbCommand cmd = ExtDB.CreateCommand(dba,
				string.Format("update trm set(typ, txt, cat, pos, chd, chu, com, pri) =(:typ, :txt, :cat, :pos, :chd, :chu, :com, :pri) where uid='{0}'", uid));
			cmd.Parameters.Add(dbf.CreateParameter("typ", DbType.String, trm.Typ.ToString()));
			cmd.Parameters.Add(dbf.CreateParameter("txt", DbType.String, trm.Txt));
			cmd.Parameters.Add(dbf.CreateParameter("cat", DbType.String, (object)trm.Cat ?? DBNull.Value));
			cmd.Parameters.Add(dbf.CreateParameter("pos", DbType.String, trm.POS.ToString()));
			cmd.Parameters.Add(dbf.CreateParameter("chd", DbType.DateTime, trm.ChangeDate));
			cmd.Parameters.Add(dbf.CreateParameter("chu", DbType.String, trm.ChangeUser));
			cmd.Parameters.Add(dbf.CreateParameter("com", DbType.String, (object)trm.Dsc ?? DBNull.Value));
			cmd.Parameters.Add(dbf.CreateParameter("pri", DbType.Int32, trm.Pri));

			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Inserts the tbl_info header row with version ver and srccul as both languages and
		/// sourcelanguage, then commits dba, so the caller must not commit or reuse that
		/// transaction afterwards.
		/// </summary>
		public void Prep(DbTransaction dba, DbFacIF dbf, Cul srccul, int ver) {
			DateTime dt = DateTime.Now;
			DbCommand ic = ExtDB.CreateCommand(dba,
				string.Format("insert into tbl_info "+
					"(infoid, kundennr, orgname, statefinished, art, projektnr, languages, "+
					"projecttype, version, sourcelanguage,createdate, changedate, createusr, changeusr) "+
					"values(0, 0, '', false, '', '', :srclang, '', {0}, :srclang,"+
					":createdate, :changedate, '','')",
					ver));
			ic.Parameters.Add(dbf.CreateParameter("srclang", DbType.String, srccul.Name));
			ic.Parameters.Add(dbf.CreateParameter("createdate", DbType.DateTime, dt));
			ic.Parameters.Add(dbf.CreateParameter("changedate", DbType.DateTime, dt));
			ic.ExecuteNonQuery();

			dba.Commit();
		}

		/// <summary>
		/// Returns the version from tbl_info, or 0 when there is no row or the value is not an
		/// Int32.
		/// </summary>
		public int GetVersion(DbFacIF dbf) {
			using(DbConnection dbc = dbf.OpenConnection()) {
				try {
					DbCommand cmd = ExtDB.CreateCommand(dbc, "select version from tbl_info");
					object o = cmd.ExecuteScalar();
					return o is Int32 ? Convert.ToInt32(o) : 0;
				} catch(DbException dbe) {
					// This Npgsql SQLSTATE is rethrown as AccessDeniedException; every other
					// database error propagates unchanged.
					if((dbe as Npgsql.PostgresException)?.SqlState == "42501") {
						throw new AccessDeniedException(dbe);
					} else {
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Reads sourcelanguage from the first tbl_info row, or returns null when the table is
		/// empty.
		/// </summary>
		public Cul loadTechSrc(DbConnection dbc) {
			string query = "select sourcelanguage from tbl_info;";

			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				using(IDataReader dr = cmd.ExecuteReader()) {
					if(dr.Read()) {
						return CulFac.FromIETF((string)dr[0]);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Collects each distinct culture used by any term, sorted with BelnerenCul.DISP.
		/// </summary>
		public List<Cul> loadCuls(DbConnection dbc) {
			List<Cul> guis = new List<Cul>();

			string query = "select distinct cul from trm";
			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				using(DbDataReader dr = cmd.ExecuteReader()) {
					while(dr.Read()) {
						guis.Add(CulFac.FromIETF((string)dr["cul"]));
					}
				}
			}
			guis.Sort(BelnerenCul.DISP);
			return guis;
		}

		/// <summary>
		/// Opens a factory and connection for the named terminology, both disposed once the culture
		/// is read.
		/// </summary>
		public Cul GetSrcCul(TEMasterDBIF tem, string termi) {
			using (DbFacIF dbf = tem.GetTelviniaDbFactory("term_", termi, true)) {
				using(DbConnection dbc = dbf.OpenConnection()) {
					return GetSrcCul(dbf, dbc);
				}
			}
		}

		/// <summary>
		/// Reads the languages column rather than sourcelanguage; unlike loadTechSrc, an empty
		/// tbl_info throws instead of returning null.
		/// </summary>
		public Cul GetSrcCul(DbFacIF dbf, DbConnection dbc) {
			string query = "select languages from tbl_info";

			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				using(DbDataReader dr = cmd.ExecuteReader()) {
					if(dr.Read()) {
						return CulFac.FromIETF((string)dr["languages"]);
					}
				}
			}
			throw new Exception("tbl_info corrupted");
		}

		/// <summary>
		/// Has no where clause, so every tbl_info row gets the new version.
		/// </summary>
		public void updVer(DbTransaction dba, int ver) {
			using(DbCommand cmd = ExtDB.CreateCommand(dba, string.Format("update tbl_info set version={0}", ver))) {
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same header insert as Prep but with version 7 and without committing, leaving that to
		/// the caller.
		/// </summary>
		public void updTblInfo(DbFacIF dbf, DbTransaction dba, Cul src) {
			DbCommand ic = ExtDB.CreateCommand(dba,
				string.Format("insert into tbl_info "+
					"(infoid, kundennr, orgname, statefinished, art, projektnr, languages, "+
					"projecttype, version, sourcelanguage,createdate, changedate, createusr, changeusr) "+
					"values(0, 0, '', false, '', '', :srclang, '', {0}, :srclang,"+
					":createdate, :changedate, '','')",
					7));
			ic.Parameters.Add(dbf.CreateParameter("srclang", DbType.String, src.Name));
			DateTime dt = DateTime.Now;
			ic.Parameters.Add(dbf.CreateParameter("createdate", DbType.DateTime, dt));
			ic.Parameters.Add(dbf.CreateParameter("changedate", DbType.DateTime, dt));
			ic.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns each relation that has at least one term whose culture prefix matches either
		/// language, with distinct collapsing a relation matched by several terms.
		/// </summary>
		public List<RelIF> loadRelsByCulPair(DbConnection dbc, TCIF tc, Action progTrigger, CulPair cp) {
			return loadRelsByQuery(dbc, tc,
				"select distinct rel.uid, rel.com from rel "+
				  "join trm on rel.uid=trm.rel "+
				  "where substr(cul, 1, 2)=:p0 or substr(cul, 1, 2)=:p1",
				progTrigger, cp.Src.LngStr, cp.Tgt.LngStr);
		}

		public List<RelIF> loadRelsAll(DbConnection dbc, TCIF tc, Action progTrigger) {
			return loadRelsByQuery(dbc, tc, "select * from rel", progTrigger);
		}

		private List<RelIF> loadRelsByQuery(DbConnection dbc, TCIF tc, string query, Action progTrigger, params object[] args) {
			List<RelIF> rels = new List<RelIF>();
			using(DbCommand cmd = ExtDB.CreateCommand(dbc, query)) {
				addArgs(cmd, args);
				if(progTrigger != null) {
					progTrigger();
				}
				using(DbDataReader dr = cmd.ExecuteReader()) {
					while(dr.Read()) {
						rels.Add(LoadRelFromReader(dr, tc));
					}
				}
			}
			return rels;
		}

		/// <summary>
		/// A NULL comment column becomes a null comment on the relation.
		/// </summary>
		public RelIF LoadRelFromReader(DbDataReader dr, TCIF tc) {
			return TermRelFac.I.FromDB(tc, (Guid)dr["uid"], dr["com"] is DBNull? null : (string)dr["com"]);
		}

		/// <summary>
		/// Stores only the relation id and comment; its terms are written separately through
		/// InsTrm.
		/// </summary>
		public void InsRel(DbFacIF dbf, RelIF rel, DbTransaction dba) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "insert into rel(uid, com) values(:uid, :com)");
			cmd.Parameters.Add(dbf.CreateParameter("uid", DbType.Guid, rel.RelID));
			cmd.Parameters.Add(dbf.CreateParameter("com", DbType.String, rel.Com));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes only the rel row; its terms need DelTrmsBytRelid.
		/// </summary>
		public void DelRel(Guid relid, DbTransaction dba) {
			ExtDB.CreateCommand(dba, string.Format("delete from rel where uid = '{0}'", relid))
				.ExecuteNonQuery();
		}
	}
}
