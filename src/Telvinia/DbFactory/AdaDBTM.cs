using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory {
	/// <summary>
	/// Holds no per-call state; all data lives in the database. Only ClearAndRestore commits a
	/// transaction, so every other write becomes durable only when the caller commits the
	/// transaction it passed in.
	/// </summary>
	public class AdaDBTM {
		/// <summary>
		/// The class has only constants besides this field, so one instance can serve every caller.
		/// </summary>
		public static readonly AdaDBTM I = new AdaDBTM();
		private const string? SEMICOLON_DUMMY = null;
		/// <summary>
		/// The left joins act like inner joins here, because the where clause tests columns of both
		/// joined text rows, so entries lacking either text row are not counted.
		/// </summary>
		private const string cmdCountTUByCuls = @"
select count(*) 
from tbl_tm_entries t1
left join tbl_tm_texts ts on ts.id = t1.sourceid
left join tbl_tm_texts tt on tt.id = t1.targetid
where ts.culture=:scul and tt.culture=:tcul";

		/// <summary>
		/// Counts entries whose source and target texts and cultures all match exactly; the comma
		/// join gets its join conditions from the last line.
		/// </summary>
		private const string cmdCountTUByTxtsCuls = @"
select count(*) 
from tbl_tm_entries t1, tbl_tm_texts ts, tbl_tm_texts tt
where ts.txt=:stxt and tt.txt=:ttxt and 
ts.culture=:scul and tt.culture=:tcul and 
t1.sourceid=ts.id and t1.targetid=tt.id";

		private const string selAster = "select count(*)";
		/// <summary>
		/// These aliases are the column names readTU reads (gid, id, ct, prj, chd, chu, crd, cru,
		/// tmp, src, tgt, srccul, tgtcul); renaming one here needs the same change there.
		/// </summary>
		private const string fullsel = "select te.groupid as gid, te.id, te.contenttype as ct, te.projectname as prj, te.changedate as chd, te.changeid as chu, te.createdate as crd, te.createid as cru, te.istemporary as tmp, ts.txt as src, tt.txt as tgt, ts.culture as srccul, tt.culture as tgtcul";
		private const string fromLeftJoin = @"from tbl_tm_entries te 
left join tbl_tm_texts ts on ts.id=te.sourceid 
left join tbl_tm_texts tt on tt.id=te.targetid";

		// cf. https://www.postgresqltutorial.com/postgresql-joins/
		private const string fromTables = @"from tbl_tm_entries te, tbl_tm_texts ts, tbl_tm_texts tt";

		/// <summary>
		/// A condition that is always true, so every following fragment can start with "and" and
		/// any subset of them can be appended.
		/// </summary>
		private const string where 		= @"where 1=1";
		/// <summary>
		/// Needed whenever fromTables is used, since the comma list carries no join condition of
		/// its own and would otherwise pair every entry with every text row.
		/// </summary>
		private const string andJoinIDs = "and te.sourceid=ts.id and te.targetid=tt.id";
		private const string andCulCul 	= @"and ts.culture=:srccul and tt.culture=:tgtcul";
		/// <summary>
		/// Compares only the first two characters of the source culture, so :srccul must be bound
		/// to a language string such as "de" (matching "de-DE" and "de-AT"), while :tgtcul stays a
		/// full culture name.
		/// </summary>
		private const string andLngCul 	= @"and substr(ts.culture, 1, 2)=:srccul and tt.culture=:tgtcul";
		private const string andLngLng 	= @"and substr(ts.culture, 1, 2)=:srccul and substr(tt.culture, 1, 2)=:tgtcul";
		/// <summary>
		/// Keeps non-temporary entries of any project, plus temporary entries only when they belong
		/// to :prj.
		/// </summary>
		private const string andTmpOrPrj= @"and (not te.istemporary or te.projectname=:prj)";
		private const string andPrj		= @"and te.projectname=:prj";
		private const string andTmp		= @"and te.istemporary=:tmp";
		private const string andCT		= @"and te.contenttype=:ct";
		private const string andSrcTxt	= @"and ts.txt=:srctxt";
		private const string andTgtTxt	= @"and tt.txt=:tgttxt";
		private const string andSrcTxtTgtTxt= @"and ts.txt=:srctxt and tt.txt=:tgttxt";
		/// <summary>
		/// Newest change first; selTUCC relies on this to return the most recently changed match.
		/// </summary>
		private const string orderCHD 	= @"order by te.changedate DESC";

		private const string? zzzz = null;

		/// <summary>
		/// Counts entries with this id, so the result is 0 when the id is absent.
		/// </summary>
		public int CntTU(DbFacIF dbf, DbTransaction dba, Guid tuid) {
			DbCommand cmd	= ExtDB.CreateCommand(dba, "select count(id) from tbl_tm_entries where id=:id");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, tuid));
			return Convert.ToInt32(cmd.ExecuteScalar());
		}
		/// <summary>
		/// The two overloads below build the command on a transaction or a plain connection and
		/// hand it to the DbCommand overload, which binds the parameters.
		/// </summary>
		public int CntTU(DbFacIF dbf, DbTransaction dba, CulPair cp) {
			return CntTU(dbf, ExtDB.CreateCommand(dba, cmdCountTUByCuls), cp);
		}
		public int CntTU(DbFacIF dbf, DbConnection dbc, CulPair cp) {
			return CntTU(dbf, ExtDB.CreateCommand(dbc, cmdCountTUByCuls), cp);
		}
		/// <summary>
		/// The command must carry cmdCountTUByCuls, since only :scul and :tcul are bound, from the
		/// full culture names.
		/// </summary>
		public int CntTU(DbFacIF dbf, DbCommand cmd, CulPair cp) {
			cmd.Parameters.Add(dbf.CreateParameter("scul", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tcul", System.Data.DbType.String, cp.Tgt.Name));
			return Convert.ToInt32(cmd.ExecuteScalar());
		}

		public int CntTU(DbFacIF dbf, DbTransaction dba, TxtCulPair cp) {
			return CntTU(dbf, ExtDB.CreateCommand(dba, cmdCountTUByTxtsCuls), cp);
		}
		public int CntTU(DbFacIF dbf, DbConnection dbc, TxtCulPair cp) {
			return CntTU(dbf, ExtDB.CreateCommand(dbc, cmdCountTUByTxtsCuls), cp);
		}
		/// <summary>
		/// Binds the four placeholders of cmdCountTUByTxtsCuls: exact source and target text, and
		/// full culture names.
		/// </summary>
		public int CntTU(DbFacIF dbf, DbCommand cmd, TxtCulPair cp) {
			cmd.Parameters.Add(dbf.CreateParameter("stxt", System.Data.DbType.String, cp.src.txt));
			cmd.Parameters.Add(dbf.CreateParameter("ttxt", System.Data.DbType.String, cp.tgt.txt));
			cmd.Parameters.Add(dbf.CreateParameter("scul", System.Data.DbType.String, cp.src.cul.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tcul", System.Data.DbType.String, cp.tgt.cul.Name));
			return Convert.ToInt32(cmd.ExecuteScalar());
		}

		// sel group id from culturecultural pair
		public object? SelGroupIDCC(DbFacIF dbf, DbTransaction dba, CulPair cp, string srctxt, bool tmp) {
			// ExecuteScalar yields the groupid of the first returned row, or null when nothing
			// matches; with several matches, which one is returned is not fixed because the query
			// has no order.
			DbCommand	cmd	= ExtDB.CreateCommand(
				dba, @"select groupid from tbl_tm_entries te 
left join tbl_tm_texts ts on ts.id=te.sourceid
left join tbl_tm_texts tt on tt.id=te.targetid
where 1= 1
and ts.culture=:src 
and tt.culture=:tgt 
and ts.txt=:txt 
and istemporary=:tmp");
			cmd.Parameters.Add(dbf.CreateParameter("src", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tgt", System.Data.DbType.String, cp.Tgt.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tmp", System.Data.DbType.Boolean, tmp));
			cmd.Parameters.Add(dbf.CreateParameter("txt", System.Data.DbType.String, srctxt));
			return cmd.ExecuteScalar();
		}

		// sel group id from culturecultural pair
		public object? SelGroupIDCC(DbFacIF dbf, DbTransaction dba, CulPair cp, string src) {
			// Unlike the overload above, this query has no temporary-flag condition; it likewise
			// returns the first groupid found or null.
			DbCommand	cmd	= ExtDB.CreateCommand(
				dba, @"select groupid from tbl_tm_entries t1, tbl_tm_texts ts, tbl_tm_texts tt
where 1=1
and ts.culture=:src 
and tt.culture=:tgt 
and ts.txt=:txt 
and t1.sourceid=ts.id");
			cmd.Parameters.Add(dbf.CreateParameter("src", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tgt", System.Data.DbType.String, cp.Tgt.Name));
			cmd.Parameters.Add(dbf.CreateParameter("txt", System.Data.DbType.String, src));
			return cmd.ExecuteScalar();
		}

		/// <summary>
		/// Reuses the group of an existing entry with the same source text and cultures, or makes a
		/// fresh id; a new id is not stored here and only exists once the caller writes an entry
		/// with it.
		/// </summary>
		public Guid SelOrCreateGroupID(DbFacIF dbf, DbTransaction action, CulPair cp, string srctxt) {
			var groupId = SelGroupIDCC(dbf, action, cp, srctxt);
			return (groupId == null) ? Guid.NewGuid() : (Guid)groupId;
		}


		// insert TU into with guids generated here
		public Guid insTUTUVs(DbFacIF dbf, DbTransaction dba
				, Guid grpid, string prj, TEContentType ct
				, string cru, DateTime crd, string chu, DateTime chd
				, TxtCulPair tcp, bool isTmp
				) {
			// Delegates to the next overload with a newly generated entry id.
			return insTUTUVs(dbf, dba, grpid, prj, ct, cru, crd, chu, chd, tcp
				, isTmp, Guid.NewGuid());
		}
		/// <summary>
		/// The two text rows are inserted first so their new ids can be written into the entry's
		/// sourceid and targetid; all three inserts share the caller's transaction.
		/// </summary>
		public Guid insTUTUVs(DbFacIF dbf, DbTransaction dba
				, Guid grpid, string prj, TEContentType ct
				, string cru, DateTime crd, string chu, DateTime chd
				, TxtCulPair tcp, bool isTmp, Guid tuid) {
			Guid srcid	= insTUV(dbf, dba, tcp.src);
			Guid tgtid = insTUV(dbf, dba, tcp.tgt);
			return insTU(dbf, dba, srcid, tgtid, grpid, prj, ct
				, cru, crd, chu, chd, isTmp, tuid);
		}
		/// <summary>
		/// Goes through the shorter insTU overload, which writes u as both creator and changer and
		/// DateTime.Now as both create and change date.
		/// </summary>
		public Guid insTUTUVs(DbFacIF dbf, DbTransaction dba
				, Guid grpid, string prj, TEContentType ct
				, string u, DateTime d
				, TxtCulPair tcp, bool isTmp) {
			Guid srcid	= insTUV(dbf, dba, tcp.src);
			Guid tgtid = insTUV(dbf, dba, tcp.tgt);
			return insTU(dbf, dba, srcid, tgtid, grpid, prj, ct, u, DateTime.Now
				, isTmp);
		}

		// insert TUV into tm db with guids generated here
		public Guid insTUV(DbFacIF dbf, DbTransaction dba, TxtCul tc) {
			// The new text id is returned so the caller can link it from an entry row.
			Guid tvid = Guid.NewGuid();
			insTUV(dbf, dba, new RawTMTxt(tvid, tc.txt, tc.cul));
			return tvid;
		}

		// insert TUI into tm db with guids generated here
		public Guid insTU(DbFacIF dbf, DbTransaction dba
				, Guid srcid, Guid tgtid, Guid grpid, string prj, TEContentType ct
				, string user, DateTime dt
				, bool isTmp) {
			// Uses the same user and date for the create and change columns and a newly generated
			// entry id.
			return insTU(dbf, dba, srcid, tgtid, grpid, prj, ct
				, user, dt
				, user, dt
				, isTmp, Guid.NewGuid());
		}

		// insert TUI into tm db with guids generated outside
		public Guid insTU(DbFacIF dbf, DbTransaction dba
				, Guid srcid, Guid tgtid, Guid grpid, string prj, TEContentType ct
				, string cru, DateTime crd, string chu, DateTime chd
				, bool isTmp, Guid tuid) {
			// The content type is stored as the enum name string, which
			// ExTEContentType.toContentType turns back into the enum when rows are read. The
			// returned id is the tuid passed in.
			DbCommand cmd	= ExtDB.CreateCommand(dba, string.Format(@"insert into tbl_tm_entries 
	(id, sourceid, targetid, groupid, projectname, istemporary, contenttype, createdate, createid, changedate, changeid)
values
	(:id,:sourceid,:targetid,:groupid,:projectname,:istemporary,:contenttype,:createdate,:createid,:changedate,:changeid)"));
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, tuid));
			cmd.Parameters.Add(dbf.CreateParameter("sourceid", System.Data.DbType.Guid, srcid));
			cmd.Parameters.Add(dbf.CreateParameter("targetid", System.Data.DbType.Guid, tgtid));
			cmd.Parameters.Add(dbf.CreateParameter("groupid", System.Data.DbType.Guid, grpid));
			cmd.Parameters.Add(dbf.CreateParameter("projectname", System.Data.DbType.String, prj));
			cmd.Parameters.Add(dbf.CreateParameter("contenttype", System.Data.DbType.String, ct.ToString()));
			cmd.Parameters.Add(dbf.CreateParameter("istemporary", System.Data.DbType.Boolean, isTmp));
			cmd.Parameters.Add(dbf.CreateParameter("createdate", System.Data.DbType.DateTime, crd));
			cmd.Parameters.Add(dbf.CreateParameter("createid", System.Data.DbType.String, cru));
			cmd.Parameters.Add(dbf.CreateParameter("changedate", System.Data.DbType.DateTime, chd));
			cmd.Parameters.Add(dbf.CreateParameter("changeid", System.Data.DbType.String, chu));
			cmd.ExecuteNonQuery();
			return tuid;
		}

		/// <summary>
		/// Each inner list is laid out as [entry id, source text id, target text id], the shape
		/// FindTemporaryEntries returns. DelTUVS removes the entries first, then DelTUS removes the
		/// text rows they pointed to.
		/// </summary>
		public void delTuAndTuvs(DbFacIF dbf, DbTransaction dba, List<List<Guid>> idss) {
			DelTUVS(dbf, dba, idss);
			DelTUS(dbf, dba, idss);
		}

		/// <summary>
		/// Deletes text rows: positions 1 and 2 of each inner list, so every list needs at least
		/// three items or indexing throws. One command is prepared once and only its parameter
		/// value changes per execution.
		/// </summary>
		public void DelTUS(DbFacIF dbf, DbTransaction dba, List<List<Guid>> idss) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "delete from tbl_tm_texts where id=:id");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, Guid.Empty));
			foreach (List<Guid> v in idss) {
				cmd.Parameters["id"].Value = v[1];
				cmd.ExecuteNonQuery();
				cmd.Parameters["id"].Value = v[2];
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes entry rows by position 0 of each inner list, reusing one command for all of
		/// them.
		/// </summary>
		public void DelTUVS(DbFacIF dbf, DbTransaction dba, List<List<Guid>> idss) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "delete from tbl_tm_entries where id=:id");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, Guid.Empty));
			foreach (List<Guid> v in idss) {
				cmd.Parameters["id"].Value = v[0];
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Both subqueries look up the ids through the entry row, so this must run while the entry
		/// still exists; the one :id parameter serves both places.
		/// </summary>
		private void delTuvsByTuId(DbFacIF dbf, DbTransaction dba, Guid id) {
			DbCommand cmd = ExtDB.CreateCommand(dba, @"delete from tbl_tm_texts 
where id=(select sourceid from tbl_tm_entries where id=:id) 
or id=(select targetid from tbl_tm_entries where id=:id);
");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, id));
			cmd.ExecuteNonQuery();
		}
		private void delTu(DbFacIF dbf, DbTransaction dba, Guid tuid) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "delete from tbl_tm_entries where id=:id;");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, tuid));
			cmd.ExecuteNonQuery();
		}
		/// <summary>
		/// Order matters: the texts are found through the entry, so they are deleted before the
		/// entry itself.
		/// </summary>
		public void delTuAndTuvsByTuId(DbFacIF dbf, DbTransaction dba, Guid tuid) {
			delTuvsByTuId(dbf, dba, tuid);
			delTu(dbf, dba, tuid);
		}

		/// <summary>
		/// Stamps the entry with the change date and user, then replaces its target text; the
		/// source text is left as it is.
		/// </summary>
		public void updateTUTgtTUV(DbFacIF dbf, DbTransaction dba, Guid tuid, DateTime chd, string chu, string txt) {
			updTU(dbf, dba, tuid, chd, chu);
			updTUV(dbf, dba, tuid, txt);
		}

// maintenance of tus and tuvs
		public void updTU(DbFacIF dbf, DbTransaction dba, Guid tuid, bool isTmp) {
			// Changes only the temporary flag of one entry.
			DbCommand cmd = ExtDB.CreateCommand(dba, "update tbl_tm_entries set istemporary=:isTmp where id=:tuid");
			cmd.Parameters.Add(dbf.CreateParameter("tuid", System.Data.DbType.Guid, tuid));
			cmd.Parameters.Add(dbf.CreateParameter("isTmp", System.Data.DbType.Boolean, isTmp));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Moves an entry to another group and sets its temporary flag in the same statement.
		/// </summary>
		public void updTU(DbFacIF dbf, DbTransaction dba, Guid tuid, Guid grpid, bool isTmp) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "update tbl_tm_entries set groupid=:grpid, istemporary=:isTmp where id=:tuid");
			cmd.Parameters.Add(dbf.CreateParameter("tuid", System.Data.DbType.Guid, tuid));
			cmd.Parameters.Add(dbf.CreateParameter("isTmp", System.Data.DbType.Boolean, isTmp));
			cmd.Parameters.Add(dbf.CreateParameter("grpid", System.Data.DbType.Guid, grpid));
			cmd.ExecuteNonQuery();
		}
		public void updTU(DbFacIF dbf, DbTransaction dba, Guid tuid, DateTime chd, string chu) {
			// Assigns both change columns at once with a row-value assignment.
			DbCommand cmd = ExtDB.CreateCommand(dba, "update tbl_tm_entries set (changedate,changeid) = (:changedate,:changeid) where id=:tuid");
			cmd.Parameters.Add(dbf.CreateParameter("tuid", System.Data.DbType.Guid, tuid));
			cmd.Parameters.Add(dbf.CreateParameter("changedate", System.Data.DbType.DateTime, chd));
			cmd.Parameters.Add(dbf.CreateParameter("changeid", System.Data.DbType.String, chu));
			cmd.ExecuteNonQuery();
		}
		/// <summary>
		/// Finds the target text through the entry's targetid and overwrites it; the entry row
		/// itself is not touched.
		/// </summary>
		public void updTUV(DbFacIF dbf, DbTransaction dba, Guid tuid, string txt) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "update tbl_tm_texts set txt=:txt where id=(select targetid from tbl_tm_entries where id=:tuid)");
			cmd.Parameters.Add(dbf.CreateParameter("tuid", System.Data.DbType.Guid, tuid));
			cmd.Parameters.Add(dbf.CreateParameter("txt", System.Data.DbType.String, txt));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Drops null and empty pieces and joins the rest with a line break and space, so optional
		/// fragments are passed as null. Example: (where, null, andPrj) gives "where 1=1\r\n and
		/// te.projectname=:prj".
		/// </summary>
		public string ConcStatement(params string?[] ss) {
			return "\r\n ".exJoin(ss.Where(p => ! p.exIsNullOrEmpty()))!;
		}

		/// <summary>
		/// contenttype=ct AND sourcetxt=srctxt AND targettxt=tgttxt
		/// </summary>
		public List<TUIF> selTUsCC(PrgSinkIF? ps, DbFacIF dbf, DbTransaction dba
							, CulPair cp, bool? tmp=null
							, TEContentType ct = TEContentType.Unknown
							, string? srctxt=null, string? tgttxt=null, string? prj=null) {
			// Each optional fragment is included only when its filter argument is set, and the
			// parameter adds below test the same conditions, so each placeholder in the SQL gets
			// exactly one parameter. tmp null matches both flag values, and TEContentType.Unknown
			// means any content type, so Unknown itself cannot be used as a filter value.
			DbCommand	cmd	= ExtDB.CreateCommand(dba, this.ConcStatement(
				fullsel,
				fromLeftJoin,
				where,
				andCulCul,
				(tmp == null) ? null : andTmp,
				(ct == TEContentType.Unknown) ? null : andCT,
				(srctxt == null) ? null : andSrcTxt,
				(tgttxt == null) ? null : andTgtTxt,
				(prj == null) ? null : andPrj,
				orderCHD
				)
			);
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, cp.Tgt.Name));
			if (tmp != null) {
				cmd.Parameters.Add(dbf.CreateParameter("tmp", System.Data.DbType.Boolean, tmp));
			}
			if (ct != TEContentType.Unknown) {
				cmd.Parameters.Add(dbf.CreateParameter("ct", System.Data.DbType.String, ct.ToString()));
			}
			if (srctxt != null) {
				cmd.Parameters.Add(dbf.CreateParameter("srctxt", System.Data.DbType.String, srctxt));
			}
			if (tgttxt != null) {
				cmd.Parameters.Add(dbf.CreateParameter("tgttxt", System.Data.DbType.String, tgttxt));
			}
			if (prj != null) {
				cmd.Parameters.Add(dbf.CreateParameter("prj", System.Data.DbType.String, prj));
			}
			// readTUs maps every row and advances ps once per row when it is not null.
			return readTUs(ps, cmd);
		}

		/// <summary>
		/// contenttype=ct AND sourcetxt=srctxt AND targettxt=tgttxt
		/// </summary>
		public TUIF? selTUCC(DbFacIF dbf, DbTransaction dba
							, CulPair cp, bool? tmp
							, TEContentType ct = TEContentType.Unknown
							, string? srctxt=null, string? tgttxt=null, string? prj=null) {
			// Same SQL and parameters as selTUsCC, but readTU keeps only the first row, which is
			// the most recently changed match because of orderCHD, or null when none match.
			DbCommand	cmd	= ExtDB.CreateCommand(dba, this.ConcStatement(
				fullsel,
				fromLeftJoin,
				where,
				andCulCul,
				(tmp == null) ? null : andTmp,
				(ct == TEContentType.Unknown) ? null : andCT,
				(srctxt == null) ? null : andSrcTxt,
				(tgttxt == null) ? null : andTgtTxt,
				(prj == null) ? null : andPrj,
				orderCHD
				)
			);
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, cp.Tgt.Name));
			if (tmp != null) {
				cmd.Parameters.Add(dbf.CreateParameter("tmp", System.Data.DbType.Boolean, tmp));
			}
			if (ct != TEContentType.Unknown) {
				cmd.Parameters.Add(dbf.CreateParameter("ct", System.Data.DbType.String, ct.ToString()));
			}
			if (srctxt != null) {
				cmd.Parameters.Add(dbf.CreateParameter("srctxt", System.Data.DbType.String, srctxt));
			}
			if (tgttxt != null) {
				cmd.Parameters.Add(dbf.CreateParameter("tgttxt", System.Data.DbType.String, tgttxt));
			}
			if (prj != null) {
				cmd.Parameters.Add(dbf.CreateParameter("prj", System.Data.DbType.String, prj));
			}
			return readTU(cmd);
		}

		public bool hasEntryCC(DbFacIF dbf, DbTransaction dba
							, CulPair cp, bool? tmp = null
							, TEContentType ct = TEContentType.Unknown
							, string? srctxt=null, string? tgttxt=null, string? prj=null) {
			// Counts rather than maps rows, using inner joins through fromTables and andJoinIDs;
			// the result is true when at least one entry matches.
			DbCommand	cmd	= ExtDB.CreateCommand(dba, this.ConcStatement(
				selAster,
				fromTables,
				where,
				andJoinIDs,
				andCulCul,
				(tmp == null) ? null : andTmp,
				(ct == TEContentType.Unknown) ? null : andCT,
				(srctxt == null) ? null : andSrcTxt,
				(tgttxt == null) ? null : andTgtTxt,
				(prj == null) ? null : andPrj
				)
			);
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, cp.Tgt.Name));
			if (tmp != null) {
				cmd.Parameters.Add(dbf.CreateParameter("tmp", System.Data.DbType.Boolean, tmp));
			}
			if (ct != TEContentType.Unknown) {
				cmd.Parameters.Add(dbf.CreateParameter("ct", System.Data.DbType.String, ct.ToString()));
			}
			if (srctxt != null) {
				cmd.Parameters.Add(dbf.CreateParameter("srctxt", System.Data.DbType.String, srctxt));
			}
			if (tgttxt != null) {
				cmd.Parameters.Add(dbf.CreateParameter("tgttxt", System.Data.DbType.String, tgttxt));
			}
			if (prj != null) {
				cmd.Parameters.Add(dbf.CreateParameter("prj", System.Data.DbType.String, prj));
			}
			return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
		}

		public List<TUIF> selTUsTmpOrPrj(PrgSinkIF ps, DbFacIF dbf, DbConnection dbc, CulPair cp, string prj, bool tgtCulOnly) {
			// With tgtCulOnly the source is matched by language and the target by full culture
			// name; otherwise both sides are matched by language. The binding of :tgtcul below
			// follows the same choice.
			string sqlCmd = this.ConcStatement(fullsel, fromTables, where, andJoinIDs
				, tgtCulOnly ? andLngCul : andLngLng, andTmpOrPrj);
			DbCommand	cmd	= ExtDB.CreateCommand(dbc, sqlCmd);
			cmd.Parameters.Add(dbf.CreateParameter("prj", System.Data.DbType.String, prj));
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, cp.Src.LngStr));
			cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, tgtCulOnly ? cp.Tgt.Name : cp.Tgt.LngStr));
			return readTUs(ps, cmd);
		}

		public TUIF? selTuCCNotTempOrPrj(DbFacIF dbf, DbTransaction dba, TxtCulPair tcp, TEContentType ct, string prj) {
			// Binds every placeholder unconditionally because all fragments are always present.
			// The query has no order clause, so with several matches the returned row is whichever
			// the database yields first.
			DbCommand	cmd	= ExtDB.CreateCommand(dba, this.ConcStatement(
				fullsel, 
				fromLeftJoin,
				where, andCulCul, andSrcTxtTgtTxt, andTmpOrPrj, andCT));
			cmd.Parameters.Add(dbf.CreateParameter("srctxt", System.Data.DbType.String, tcp.src.txt));
			cmd.Parameters.Add(dbf.CreateParameter("tgttxt", System.Data.DbType.String, tcp.tgt.txt));
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, tcp.src.cul.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, tcp.tgt.cul.Name));
			cmd.Parameters.Add(dbf.CreateParameter("prj", System.Data.DbType.String, prj));
			cmd.Parameters.Add(dbf.CreateParameter("ct", System.Data.DbType.String, ct.ToString()));
			return readTU(cmd);
		}

		/// <summary>
		/// Reads at most one row and closes the reader before returning so the connection is free
		/// for the next command; no progress sink is passed.
		/// </summary>
		private TUIF? readTU(DbCommand cmd) {
			DbDataReader dr = cmd.ExecuteReader();
			TUIF? r = null;
			if (dr.Read()) {
				r = readTU(null, dr);
			}
			dr.Close();
			return r;
		}
		/// <summary>
		/// Materialises the whole result into a list and closes the reader afterwards.
		/// </summary>
		private List<TUIF> readTUs(PrgSinkIF? ps, DbCommand cmd) {
			List<TUIF> r = new List<TUIF>();
			DbDataReader dr = cmd.ExecuteReader();
			while (dr.Read()) {
				r.Add(readTU(ps, dr));
			}
			dr.Close();
			return r;
		}

		/// <summary>
		/// Each cast assumes a non-null column of the aliased type from fullsel. A passed cp
		/// replaces the cultures read from the row; the calls in this class pass none, so cultures
		/// always come from srccul and tgtcul.
		/// </summary>
		private TUIF readTU(PrgSinkIF? ps, DbDataReader dr, CulPair? cp=null) {
			var rslt = TUTE.FromTM((Guid)dr["id"], new TxtPair((string)dr["src"], (string)dr["tgt"]),
				cp ?? new CulPair(CulFac.FromIETF(dr["srccul"].ToString()!),
					CulFac.FromIETF(dr["tgtcul"].ToString()!)),
				ExTEContentType.toContentType(dr["ct"]),
				(string)dr["prj"],
				(bool)dr["tmp"],
				(DateTime)dr["chd"], (string)dr["chu"],
				(DateTime)dr["crd"], (string)dr["cru"]);
			if (ps != null) ps.Inc();
			return rslt;
		}

		/// <summary>
		/// Matches both cultures by language prefix and filters by exact project and temporary
		/// flag, newest change first.
		/// </summary>
		public List<TUIF> selTUsLLOrderByChd(PrgSinkIF? ps, DbFacIF dbf, DbConnection dbc, CulPair cp, string prj, bool isTmp) {
			DbCommand	cmd	= ExtDB.CreateCommand(dbc
				, this.ConcStatement(
					fullsel, fromLeftJoin, where, andLngLng, andPrj, andTmp, orderCHD));
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, cp.Src.LngStr));
			cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, cp.Tgt.LngStr));
			cmd.Parameters.Add(dbf.CreateParameter("tmp", System.Data.DbType.Boolean, isTmp));
			cmd.Parameters.Add(dbf.CreateParameter("prj", System.Data.DbType.String, prj));
			return readTUs(ps, cmd);
		}

		public List<TUIF> selTUS(PrgSinkIF? ps, DbFacIF dbf, CulPair cp, bool useCulOnly, bool isTmp) {
			// Opens its own connection, which is disposed after readTUs has built the whole list,
			// so the returned objects do not depend on it.
			using (DbConnection dbc	= dbf.OpenConnection(false)) {
				DbCommand	cmd	= ExtDB.CreateCommand(dbc, this.ConcStatement(
					fullsel, fromLeftJoin, where, (useCulOnly) ? andLngCul : andLngLng, andTmp, orderCHD));
				cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, cp.Src.LngStr));
				cmd.Parameters.Add(dbf.CreateParameter("tgtcul", System.Data.DbType.String, (useCulOnly) ? cp.Tgt.Name : cp.Tgt.LngStr));
				cmd.Parameters.Add(dbf.CreateParameter("tmp", System.Data.DbType.Boolean, isTmp));
				return readTUs(ps, cmd);
			}
		}

		/// <summary>
		/// Counts temporary entries of one project on a connection opened and closed here.
		/// </summary>
		public int selCntTuIdsIsTmp(DbFacIF dbf, string projectname) {
			using (DbConnection dbc	= dbf.OpenConnection(false)) {
				const string s2 = "select count(id) from tbl_tm_entries where istemporary and projectname=:project";
				DbCommand	cmd	= ExtDB.CreateCommand(dbc, s2);
				cmd.Parameters.Add(dbf.CreateParameter("project", System.Data.DbType.String, projectname));
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		/// <summary>
		/// Reads the group id of one entry through ExtDB.ExCmdReadUID.
		/// </summary>
		public Guid getGroupID(DbFacIF dbf, DbTransaction dba, Guid tuid) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "select groupid from tbl_tm_entries set where id=:tuid");
			cmd.Parameters.Add(dbf.CreateParameter("tuid", System.Data.DbType.Guid, tuid));
			return ExtDB.ExCmdReadUID(cmd);
		}

		public void setTUGroupID(DbFacIF dbf, DbTransaction dba, Guid tuid, Guid newGuid) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "update tbl_tm_entries set groupid = :gid where id=:tuid");
			cmd.Parameters.Add(dbf.CreateParameter("tuid", System.Data.DbType.Guid, tuid));
			cmd.Parameters.Add(dbf.CreateParameter("gid", System.Data.DbType.Guid, newGuid));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Merges the src entry into tgt: tgt takes over src's change stamps and target text, then
		/// src's texts and src's entry are deleted. The two copies read from src rows, so they must
		/// run before the deletes.
		/// </summary>
		public void xferTuTuvs(DbFacIF dbf, DbTransaction dba, Guid tgttu, Guid srctu) {
			xferTuChgDateUsr(dbf, dba, tgttu, srctu);
			xferTuvTxt(dbf, dba, tgttu, srctu);
			delTuvsByTuId(dbf, dba, srctu);
			delTu(dbf, dba, srctu);
		}
		/// <summary>
		/// The inner subqueries resolve src entry to its target text row and read that text; the
		/// outer where resolves tgt entry to its own target text row, which receives it.
		/// </summary>
		public void xferTuvTxt(DbFacIF dbf, DbTransaction dba, Guid tgt, Guid src) {
			DbCommand cmd	= ExtDB.CreateCommand(
				dba, @"update tbl_tm_texts set 
txt=(	select txt 
		from tbl_tm_texts 
		where id=(	select targetid 
					from tbl_tm_entries 
					where id=:srcid))
where id=(select targetid from tbl_tm_entries where id=:tgtid);");
			cmd.Parameters.Add(dbf.CreateParameter("tgtid", System.Data.DbType.Guid, tgt));
			cmd.Parameters.Add(dbf.CreateParameter("srcid", System.Data.DbType.Guid, src));
			cmd.ExecuteNonQuery();
		}
		/// <summary>
		/// Copies change date and user from the src entry to the tgt entry; other columns of tgt
		/// stay unchanged.
		/// </summary>
		public void xferTuChgDateUsr(DbFacIF dbf, DbTransaction dba, Guid tgt, Guid src) {
			DbCommand cmd	= ExtDB.CreateCommand(
				dba, @"update tbl_tm_entries 
set 
changedate=(select changedate from tbl_tm_entries where id=:srcid),
changeid=(select changeid from tbl_tm_entries where id=:srcid)
where id=:tgtid;");
			cmd.Parameters.Add(dbf.CreateParameter("tgtid", System.Data.DbType.Guid, tgt));
			cmd.Parameters.Add(dbf.CreateParameter("srcid", System.Data.DbType.Guid, src));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Writes a meta row with fixed placeholder values for the other columns; the culture name
		/// stored in languages is what getMainCul reads back later.
		/// </summary>
		public void insInfo(DbFacIF dbf, DbConnection _conn, DateTime now, Cul c, int ver) {
			DbCommand cmd = ExtDB.CreateCommand(
				_conn, @"
insert into tbl_info (infoid, kundennr, orgname, statefinished, art, projektnr, languages, projecttype, version, createdate, changedate, createusr, changeusr) 
values (0, 0, '', false, '', '', :languages, '', :version, :createdate, :changedate, '','')");
			cmd.Parameters.Add(dbf.CreateParameter("languages", System.Data.DbType.String, c.Name));
			cmd.Parameters.Add(dbf.CreateParameter("version", System.Data.DbType.Int32, ver));
			cmd.Parameters.Add(dbf.CreateParameter("createdate", System.Data.DbType.DateTime, now));
			cmd.Parameters.Add(dbf.CreateParameter("changedate", System.Data.DbType.DateTime, now));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Finds only temporary entries with exactly these texts, cultures and content type. Each
		/// result is [id, sourceid, targetid], the index layout DelTUVS and DelTUS expect.
		/// </summary>
		public List<List<Guid>> FindTemporaryEntries(DbFacIF dbf, DbTransaction dba, TEContentType ct, CulPair cp, TxtPair tp) {
			DbCommand	cmd	= ExtDB.CreateCommand(
				dba, @"select 
te.sourceid, te.targetid, te.id, te.contenttype as ct, te.projectname as prj, te.changedate as chd, te.changeid as chu, te.createdate as crd, te.createid as cru, te.istemporary as tmp 
from tbl_tm_entries te, tbl_tm_texts ts, tbl_tm_texts tt
where ts.txt = :stxt and tt.txt=:ttxt and 
ts.culture=:scul and tt.culture=:tcul and 
te.sourceid=ts.id and te.targetid=tt.id and
te.contenttype = :ct and te.istemporary");
			cmd.Parameters.Add(dbf.CreateParameter("stxt", System.Data.DbType.String, tp.Src));
			cmd.Parameters.Add(dbf.CreateParameter("ttxt", System.Data.DbType.String, tp.Tgt));
			cmd.Parameters.Add(dbf.CreateParameter("scul", System.Data.DbType.String, cp.Src.Name));
			cmd.Parameters.Add(dbf.CreateParameter("tcul", System.Data.DbType.String, cp.Tgt.Name));
			cmd.Parameters.Add(dbf.CreateParameter("ct", System.Data.DbType.String, ct.ToString()));
			var ents = new List<List<Guid>>();
			using (DbDataReader dr = cmd.ExecuteReader()) {
				while (dr.Read()) {
					ents.Add(new List<Guid>(){(Guid)dr["id"], (Guid)dr["sourceid"], (Guid)dr["targetid"]});
				}
			}
			return ents;
		}
		/// <summary>
		/// Opens a factory, connection and transaction scoped to this call and never commits;
		/// disposing the uncommitted transaction rolls it back, and the queries only read.
		/// </summary>
		public Dictionary<TEContentType, Dictionary<string, List<Guid>>> DEBUGSelCTToSrcTxtToGid(PrgSinkIF? ps, SessionIF1 s, Cul src, string db) {
			using (var dbf = s.TEMaster.GetTelviniaDbFactory(db)) {
				using (var dbc = dbf.OpenConnection(false)) {
					using (var dba = dbc.BeginTransaction()) {
						return I.DEBUGSelCTToSrcTxtToGid(ps, dbf, dba, src);
					}
				}
			}
		}
		/// <summary>
		/// Groups the rows into content type, then source text, then the list of group ids;
		/// duplicates stay in the list. The map is seeded with four content types, so a row whose
		/// content type is not among them would make the indexer throw.
		/// </summary>
		public Dictionary<TEContentType, Dictionary<string, List<Guid>>> DEBUGSelCTToSrcTxtToGid(PrgSinkIF? ps, DbFacIF dbf, DbTransaction dba, Cul src) {
			var r = this.getCTSrcGrpID(ps, dbf, dba, src);
			var rr = new Dictionary<TEContentType, Dictionary<string, List<Guid>>>() {
				{TEContentType.Unknown, new Dictionary<string, List<Guid>>()},
				{TEContentType.Multiline, new Dictionary<string, List<Guid>>()},
				{TEContentType.Text, new Dictionary<string, List<Guid>>()},
				{TEContentType.TextLine, new Dictionary<string, List<Guid>>()}
			};
			foreach ((var ct, var s, var g) in r) {
				if (! rr[ct].ContainsKey(s)) {
					rr[ct].Add(s, new List<Guid>());
				}
				rr[ct][s].Add(g);
			}
			return rr;
		}
		/// <summary>
		/// The where clause on ts.culture keeps only entries whose source text is in the given
		/// culture, even though the join is written as a left join.
		/// </summary>
		private List<(TEContentType, string, Guid)> getCTSrcGrpID(PrgSinkIF? ps, DbFacIF dbf, DbTransaction dba, Cul src) {
			var rr = new List<(TEContentType, string, Guid)>();
			DbCommand cmd	= ExtDB.CreateCommand(dba, @"select te.groupid as gid, te.id, te.contenttype as ct, ts.txt as src
from tbl_tm_entries te
left join tbl_tm_texts ts on ts.id = te.sourceid
where ts.culture=:srccul");
			cmd.Parameters.Add(dbf.CreateParameter("srccul", System.Data.DbType.String, src.Name));
			using (var dr = cmd.ExecuteReader()) {
				while (dr.Read()) {
					rr.Add((ExTEContentType.toContentType((string)dr["ct"]), (string)dr["src"], (Guid)dr["gid"]));
				}
			}
			return rr;
		}

		public Dictionary<TEContentType, Dictionary<Guid, List<string>>> DEBUGSelCTToGidToSrcTxt(PrgSinkIF? ps
				, SessionIF1 s, Cul src, string db) {
			// Same scoped factory, connection and uncommitted transaction pattern as
			// DEBUGSelCTToSrcTxtToGid, returning the map built by the overload below.
			using (var dbf = s.TEMaster.GetTelviniaDbFactory(db)) {
				using (var dbc = dbf.OpenConnection(false)) {
					using (var dba = dbc.BeginTransaction()) {
						var r = this.DEBUGSelCTToGidToSrcTxt(null, dbf, dba, src);
						r[TEContentType.Multiline].Where(p2 => ! p2.Value.exAllEqual(BelnerenStr.A))
							.Any();
						r[TEContentType.Multiline].Where(p2 => ! p2.Value.exAllEqual(BelnerenStr.A)).Select(p => p.Key).ToList();
						return r;
					}
				}
			}
		}
		/// <summary>
		/// The inverse grouping of the overload above: content type, then group id, then the source
		/// texts found in that group.
		/// </summary>
		public Dictionary<TEContentType, Dictionary<Guid, List<string>>> DEBUGSelCTToGidToSrcTxt(PrgSinkIF? ps
				, DbFacIF dbf, DbTransaction dba, Cul src) {
			var r = this.getCTSrcGrpID(ps, dbf, dba, src);
			var rr = new Dictionary<TEContentType, Dictionary<Guid, List<string>>>() {
				{TEContentType.Unknown, new Dictionary<Guid, List<string>>()},
				{TEContentType.Multiline, new Dictionary<Guid, List<string>>()},
				{TEContentType.Text, new Dictionary<Guid, List<string>>()},
				{TEContentType.TextLine, new Dictionary<Guid, List<string>>()}
			};
			foreach ((var ct, var s, var g) in r) {
				if (! rr[ct].ContainsKey(g)) {
					rr[ct].Add(g, new List<string>());
				}
				rr[ct][g].Add(s);
			}
	 		return rr;
		}

		/// <summary>
		/// Reads the culture stored in the languages column of tbl_info on a connection opened for
		/// this call.
		/// </summary>
		public Cul getMainCul(DbFacIF dbf) {
			return CulFac.FromIETF(ExtDB.ExCmdReadStrOpenCon(dbf, "select languages from tbl_info"));
		}

		public Cul getMainCul(DbConnection dbc) {
			return CulFac.FromIETF(ExtDB.ExCmdReadStr(dbc, "select languages from tbl_info"));
		}

		/// <summary>
		/// Counts every entry, temporary ones included.
		/// </summary>
		public long getEntryCnt(DbFacIF dbf) {
			return ExtDB.ExCmdReadLongOpenCon(dbf, "select count(*) from tbl_tm_entries");
		}

		public long getEntryCnt(DbConnection dbc) {
			return ExtDB.ExCmdReadLong(dbc, "select count(*) from tbl_tm_entries");
		}

		public List<Cul> getAllTgtCuls(DbFacIF dbf, DbConnection dbc) {
			return getAllCuls(dbf, dbc, true);
		}
		public List<Cul> getAllSrcCuls(DbFacIF dbf, DbConnection dbc) {
			return getAllCuls(dbf, dbc, false);
		}

		/// <summary>
		/// The format argument picks which text row of the entry to join, so one query serves
		/// source and target cultures; the alias tt is used in both cases. Only non-temporary
		/// entries count, and the distinct culture list is sorted with BelnerenCul.DISP.
		/// </summary>
		public List<Cul> getAllCuls(DbFacIF dbf, DbConnection dbc, bool target) {
			var culs = new List<Cul>();
			string cmd = string.Format("select distinct tt.culture from tbl_tm_entries as e left join tbl_tm_texts as tt on e.{0} = tt.id where not e.istemporary", target ? "targetid" : "sourceid");
			using (DbCommand c = ExtDB.CreateCommand(dbc, cmd)) {
				DbDataReader dr = c.ExecuteReader();
				while (dr.Read()) {
					culs.Add(CulFac.FromIETF(dr["culture"] as string));
				}
			}
			culs.Sort(BelnerenCul.DISP);
			return culs;
		}

		/// <summary>
		/// Builds a select item that names the column after the culture's DBName; for a DBName of
		/// "x" this gives "tx.txt as x".
		/// </summary>
		private string getSel(Cul c, bool source) {
			return string.Format("{0}.txt as {1}", "t"+ c.DBName, c.DBName);
		}
		/// <summary>
		/// The table alias doubles as the name of the parameter carrying the culture name. The
		/// source is joined inner, so every row has a source text in that culture; targets are
		/// joined left, so a missing translation gives a null column. For DBName "x" as target:
		/// "left join tbl_tm_texts as tx on e.targetid = tx.id and tx.culture=:tx".
		/// </summary>
		private string getJoin(Cul c, bool source) {
			return string.Format("{2} join tbl_tm_texts as {0} on e.{1} = {0}.id and {0}.culture=:{0}"
				, "t"+ c.DBName, source ? "sourceid" : "targetid", source ? "inner" : "left");
		}
		/// <summary>
		/// One of these per target culture is ORed together in getData.
		/// </summary>
		private string getWhere(Cul c) {
			return string.Format("{0}.txt is not null", "t"+ c.DBName);
		}

		/// <summary>
		/// Takes the main culture from tbl_info as source and passes the invariant culture as
		/// target, which the next overload reads as "all target cultures".
		/// </summary>
		public TMRawCacheIF getData(DbFacIF dbf, LoggerIF? l=null) {
			var srcCul = this.getMainCul(dbf);
			return this.getData(dbf, new CulPair(srcCul, Cul.INVARIANT), l);
		}
		public TMRawCacheIF getData(DbFacIF dbf, CulPair cp, LoggerIF? l=null) {
			int loadedCount = 0;
			// By default only the requested target culture is loaded.
			var tgtCuls = cp.Tgt.exToList();

			// An invariant target widens the list to every culture used by non-temporary target
			// texts, minus the source culture; if none remain, an empty cache is returned without
			// running the main query.
			if (cp.Tgt == Cul.InvariantCulture) {
				using (DbConnection dbc = dbf.OpenConnection(false)) {
					tgtCuls = this.getAllTgtCuls(dbf, dbc);
					tgtCuls.Remove(cp.Src);
					if (tgtCuls.Count<1) {
						return new TMRawCache(dbf.DBRaw, cp.Src, tgtCuls,  new List<TUIF>());
					}
				}
			}
			var sels = new List<string> {this.getSel(cp.Src, true)};
			foreach (var c in tgtCuls) sels.Add(this.getSel(c, false));

			var joins = new List<string> {this.getJoin(cp.Src, true)};
			foreach (var c in tgtCuls) joins.Add(this.getJoin(c, false));

			var toptb = new List<string>();
			foreach (var c in tgtCuls) toptb.Add(this.getWhere(c));

			string jts = joins.exBlankJoin();
			string sls = sels.exCommaJoin();
			// The ORed conditions keep a row when at least one target culture has text; for
			// targets x and y: "(tx.txt is not null or ty.txt is not null)".
			string tbls= $"({" or ".exJoin(toptb.ToArray())})";

			// One row per non-temporary entry. Each target culture has its own left join on the
			// same targetid, and a text row has one culture, so at most one target column in a row
			// is non-null.
			string cmd = $@"select e.groupid as gid, e.id as id, e.contenttype as ct, e.projectname as prj, e.changedate as chd, e.createdate as crd, e.changeid as chu, e.createid as cru, {sls} from tbl_tm_entries as e {jts} where not e.istemporary and {tbls}";
			// Keyed by group id, so entries of one group are merged into a single unit holding
			// translations into several cultures.
			var dictGuidTUTE = new Dictionary<Guid, List<TUIF>>();
			using (DbConnection dbc	= dbf.OpenConnection(false)) {
				using (DbCommand dbco = ExtDB.CreateCommand(dbc, cmd)) {
					// Binds one culture-name parameter per alias made by getJoin: the source
					// first, then each target.
					dbco.Parameters.Add(dbf.CreateParameter("t" + cp.Src.DBName, System.Data.DbType.String, cp.Src.Name));
					foreach (var c in tgtCuls) dbco.Parameters.Add(dbf.CreateParameter("t" + c.DBName, System.Data.DbType.String, c.Name));
					DbDataReader dr = dbco.ExecuteReader();
					while (dr.Read()) {
						Guid guid = (Guid)dr["gid"];
						TEContentType ct = ExTEContentType.toContentType(dr["ct"]);
						DateTime chd = (DateTime)dr["chd"];
						DateTime crd = (DateTime)dr["crd"];
						string chu = (string)dr["chu"];
						string cru = (string)dr["cru"];
						string txt = (string)dr[cp.Src.DBName];
						string prj = (string)dr["prj"];
						// The first row seen for a group creates the unit with that row's entry
						// id, content type, stamps and source text. Later rows of the same group
						// add only their target text to it. Example: two entries of one group, one
						// to culture x and one to y, yield one unit with source, x and y texts.
						if (! dictGuidTUTE.ContainsKey(guid)) {
							dictGuidTUTE.Add(guid, new List<TUIF>());
							dictGuidTUTE[guid].Add(new TUTMX((Guid)dr["id"], ct, false));
							dictGuidTUTE[guid].Last().Add(cp.Src, TUV.FromPG(ct, txt, chd, chu, crd, cru, prj));
						}
						int cnt = 0;
						// Logs a running count of rows read, when a logger was given.
						if (l != null) l.logProgMed(loadedCount++);
						foreach (var c in tgtCuls) {
							string dbnc = c.DBName;
							// A null column means this row has no text in that culture, so nothing
							// is added for it.
							if (!(dr[dbnc] is System.DBNull)) {
								dictGuidTUTE[guid].Last().Add(c, TUV.FromPG(ct, (string)dr[dbnc], chd, chu, crd, cru, prj));
								cnt++;
							}
						}
					}
				}
			}

			// Flattens the units in the dictionary's enumeration order.
			var rslt = new List<TUIF>();
			foreach (Guid v in dictGuidTUTE.Keys) {
				rslt.AddRange(dictGuidTUTE[v]);
			}
			// Builds the cache from the source culture, the target culture list actually loaded
			// and the merged units, then sets the culture lists it holds.
			TMRawCacheIF trc = new TMRawCache(dbf.DBRaw, cp.Src, tgtCuls, rslt);
			trc.Culs.setCuls(cp, cp.Src.exToList(), tgtCuls);
			return trc;
		}
		/// <summary>
		/// Reads meta row, all texts and all entries on one connection into a snapshot that
		/// InsertTM can write back.
		/// </summary>
		public RawTM getRawTM(DbFacIF dbf) {
			using (DbConnection dbc	= dbf.OpenConnection(false)) {
				return new RawTM(dbf.DBRaw, this.GetRawMeta(dbc), this.getRawTxts(dbc), this.getRawEnts(dbc));
			}
		}
		public List<RawTMTxt> getRawTxts(DbConnection dbc) {
			return ExtDB.ExCmdReadAll(dbc, "select * from tbl_tm_texts", this.readRawTxt);
		}
		public List<RawTMEntry> getRawEnts(DbConnection dbc) {
			return ExtDB.ExCmdReadAll(dbc, "select * from tbl_tm_entries", this.readRawEnt);
		}
		private RawTMTxt readRawTxt(DbDataReader dr) {
			return new RawTMTxt((Guid)dr["id"], (string)dr["txt"], CulFac.FromIETF((string)dr["culture"]));
		}
		/// <summary>
		/// First throws when tbl_info is empty; with several rows only the first one returned is
		/// used.
		/// </summary>
		private RawTMMeta GetRawMeta(DbConnection dbc) {
			return ExtDB.ExCmdReadAll(dbc, "select version, languages, createdate, changedate from tbl_info", this.readMETA).First();
		}
		private RawTMMeta readMETA(DbDataReader dr) {
			return new RawTMMeta((int)dr["version"], CulFac.FromIETF((string)dr["languages"]), (DateTime)dr["createdate"], (DateTime)dr["changedate"]);
		}
		private RawTMEntry readRawEnt(DbDataReader dr) {
			return new RawTMEntry((Guid)dr["id"], (Guid)dr["groupid"], (Guid)dr["sourceid"], (Guid)dr["targetid"],
				(bool)dr["istemporary"], (string)dr["projectname"], ExTEContentType.toContentType((string)dr["contenttype"]),
				(DateTime)dr["createdate"],
				(DateTime)dr["changedate"],
				(string)dr["createid"], (string)dr["changeid"]);
		}

		/// <summary>
		/// Clearing and inserting run in one transaction that is committed only after both finish;
		/// if either throws, the transaction is disposed uncommitted and rolled back, leaving the
		/// previous contents.
		/// </summary>
		public void ClearAndRestore(DbFacIF dbf, RawTM tm, PrgSinkIF PS) {
			using (DbConnection dbc	= dbf.OpenConnection(false)) {
				using (DbTransaction dba = dbc.BeginTransaction()) {
					this.ClearTM(dba);
					this.InsertTM(dbf, dba, tm, PS);
					dba.Commit();
				}
			}
		}

		/// <summary>
		/// Writes meta, then texts, then entries, so every entry is inserted after the text rows it
		/// refers to. The progress sink is reset with each phase's total before that phase.
		/// </summary>
		public void InsertTM(DbFacIF dbf, DbTransaction dba, RawTM tm, PrgSinkIF ps) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "insert into tbl_info (version, languages, createdate, changedate) values (:id, :culture, :createdate, :changedate)");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Int32, tm.Meta.Version));
			cmd.Parameters.Add(dbf.CreateParameter("culture", System.Data.DbType.String, tm.Meta.lng.ToString()));
			cmd.Parameters.Add(dbf.CreateParameter("createdate", System.Data.DbType.DateTime, tm.Meta.crd));
			cmd.Parameters.Add(dbf.CreateParameter("changedate", System.Data.DbType.DateTime, tm.Meta.chd));
			cmd.ExecuteNonQuery();

			ps.Reset("Writing TM Texts(TUVs) to DB", tm.Txts.Count);
			foreach (var v in tm.Txts) {
				insTUV(dbf, dba, v);
				ps.Inc();
			}
			ps.Reset("Writing TM Entries(TUs) to DB", tm.Entries.Count);
			foreach (var v in tm.Entries) {
				insTU(dbf, dba, v);
				ps.Inc();
			}
		}

		/// <summary>
		/// Keeps the snapshot's text ids, so the entries' sourceid and targetid still point at the
		/// right rows after a restore.
		/// </summary>
		public void insTUV(DbFacIF dbf, DbTransaction dba, RawTMTxt v) {
			DbCommand cmd = ExtDB.CreateCommand(dba, "insert into tbl_tm_texts (id, txt, culture) values (:id, :txt, :culture)");
			cmd.Parameters.Add(dbf.CreateParameter("id", System.Data.DbType.Guid, v.ID));
			cmd.Parameters.Add(dbf.CreateParameter("txt", System.Data.DbType.String, v.Txt));
			cmd.Parameters.Add(dbf.CreateParameter("culture", System.Data.DbType.String, v.cul.Name));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Passes every stored column through, including the entry's own id, to the insTU overload
		/// that takes an externally generated id.
		/// </summary>
		public void insTU(DbFacIF dbf, DbTransaction dba, RawTMEntry v) {
			this.insTU(dbf, dba, v.SID, v.TID, v.GID, v.prj, v.ct, v.cru, v.crd, v.chu, v.chd, v.tmp, v.ID);
		}

		/// <summary>
		/// Empties all three tables on the caller's transaction, entries before the texts they
		/// refer to.
		/// </summary>
		public void ClearTM(DbTransaction dba) {
			ExtDB.ExCmd(dba, "delete from tbl_info");
			ExtDB.ExCmd(dba, "delete from tbl_tm_entries");
			ExtDB.ExCmd(dba, "delete from tbl_tm_texts");
		}
	}
}
