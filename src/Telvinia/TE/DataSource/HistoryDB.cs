/*
 * Keeps an undo and redo log of text-cell edits in tbl_history, keyed by a session id, and replays
 * it onto rows of the in-memory table. hColChg writes one entry per edit to a column whose name
 * starts with "txt", after deleting this session's entries beyond the undo position. Undo and Redo
 * read an entry and write its old or new value back into the row while locked keeps that write
 * from being logged. They then move both indices to the neighbouring entries of the same session.
 * Every call opens its own connection from the factory, and a later edit by another session blocks
 * undo and redo for that cell.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
    // This class handles records the history of current user session
    // Handles only tbl_translation and tbl_ranslation_header
    // Only user side changes are recorded. Import and Remove of language are not recorded.
    public class HistoryDB : HistoryAbs
    {
        /// <summary>
        /// Optional getter; when it is absent the data source counts as suspended (see
        /// IsDSSuspended).
        /// </summary>
        private readonly Func<bool> getDSSuspended;

        private DbFacIF dbf { get; }
        public int UndoIndex { get; private set; }
        public int RedoIndex { get; private set; }
        public int pid { get; }
        public string username { get; private set; }

        /// <summary>
        /// -1 means nothing to undo; any other value is an idx in tbl_history.
        /// </summary>
        public override bool CanUndo => UndoIndex != -1;
        public override bool CanRedo => RedoIndex != -1;
        /// <summary>
        /// A null getter yields true, so a HistoryDB built without one never logs edits.
        /// </summary>
        public bool IsDSSuspended => this.getDSSuspended == null || this.getDSSuspended();

        public HistoryDB(DataTable table, Func<DataRow, Object> idg, DbFacIF dbf__, int pid, string user, Func<bool> suspGetter)
            : base(table, idg)
        {
            this.dbf = dbf__;
            this.pid = pid;
            this.username = user;

            using (var con = dbf.OpenConnection(false))
                loadUndoIndex(con);

            this.getDSSuspended = suspGetter;
        }

        // history table contains undoable history operations.
        // Undo index refers to latest operation in history
        // Redo index refers to next available operation
        // When undo and redo are both available Redo index > Undo index
        // When an operation is performed, history will be cleared of everything after Undo index
        // Then insert or update will be performed in history
        private void loadUndoIndex(DbConnection dbc)
        {
            // A session without entries yields DBNull, which maps to -1; RedoIndex is always reset, since a
            // reload follows either construction or a fresh edit.
            var o = ExtDB.CreateCommand(dbc, "select max(idx) from tbl_history where usersessionid={0}".exFmt(this.pid)).ExecuteScalar();
            this.UndoIndex = o is DBNull ? -1 : Convert.ToInt32(o);
            this.RedoIndex = -1;
        }

        protected override void hColChg(object sender, DataColumnChangeEventArgs e)
        {
            // Skips edits made while the source is suspended, writes made by Undo or Redo
            // themselves (locked), and non-text columns.
            if (this.IsDSSuspended || this.locked || !e.Column.ColumnName.StartsWith("txt")) return;
            // A detached row does not belong to the table yet, so its edits are not logged.
            if (e.Row.RowState == DataRowState.Detached) return;

            // The split supplies the culture part of the column name; the stored columnname is
            // always plain "txt", with the culture kept in its own field.
            ColSplit cs = ExCol.getColSplit(e.Column.ColumnName);
            using (var con = this.dbf.OpenConnection(false))
            {
                var tr = con.BeginTransaction();
                try
                {
                    // A new edit drops this session's redo tail: with entries 3, 7, 9 and
                    // UndoIndex 7 after one undo, entry 9 is deleted before the insert.
                    DbCommand cmd = ExtDB.CreateCommand(tr, "delete from tbl_history where idx>{0} AND usersessionid={1}".exFmt(this.UndoIndex, this.pid));
                    cmd.ExecuteNonQuery();
                    cmd = ExtDB.CreateCommand(tr, "insert into tbl_history(tid,culture,columnname,sourcetable,oldvalue,newvalue,usersessionid,createdate,createusr) values(:tid,:culture,:columnname,:sourcetable,:oldvalue,:newvalue,:usersessionid,:createdate,:createusr)");
                    cmd.Parameters.Add(dbf.CreateParameter("tid", DbType.Int32, e.Row.getTrnID()));

                    cmd.Parameters.Add(dbf.CreateParameter("culture", DbType.String, cs.Cul));
                    cmd.Parameters.Add(this.dbf.CreateParameter("columnname", DbType.String, "txt"));
                    // A non-empty culture marks a per-culture translation cell; an empty culture
                    // marks the header text.
                    if (cs.Cul != "")
                    {
                        cmd.Parameters.Add(this.dbf.CreateParameter("sourcetable", DbType.String, "tbl_translation"));
                    }
                    else
                    {
                        cmd.Parameters.Add(this.dbf.CreateParameter("sourcetable", DbType.String, "tbl_translation_header"));

                    }
                    // Current holds the value before the edit and Proposed the incoming one, so
                    // the entry can restore either.
                    cmd.Parameters.Add(this.dbf.CreateParameter("oldvalue", DbType.String, e.Row[e.Column.ColumnName, DataRowVersion.Current]));
                    cmd.Parameters.Add(this.dbf.CreateParameter("newvalue", DbType.String, e.Row[e.Column.ColumnName, DataRowVersion.Proposed]));
                    cmd.Parameters.Add(this.dbf.CreateParameter("usersessionid", DbType.Int32, this.pid));
                    cmd.Parameters.Add(this.dbf.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                    cmd.Parameters.Add(this.dbf.CreateParameter("createusr", DbType.String, this.username));

                    cmd.ExecuteNonQuery();
                    tr.Commit();
                }
                catch (Exception)
                {
                    // On failure nothing is logged, and the row keeps its pending change because
                    // AcceptChanges below is skipped.
                    tr.Rollback();
                    return;
                }
                finally
                {
                    // Runs on success and on failure, so the undo position becomes this session's newest idx
                    // and redo is cleared.
                    loadUndoIndex(con);
                }
            }

            e.Row.AcceptChanges();
            return;
        }

        /// <summary>
        /// Deletes only this session's entries; other sessions' history stays in place.
        /// </summary>
        public override void Clear()
        {
            using (var con = dbf.OpenConnection(false))
                ExtDB.CreateCommand(con, "delete from tbl_history where usersessionid={0}".exFmt(this.pid)).ExecuteNonQuery();
            this.RedoIndex = this.UndoIndex = -1;
        }

        /// <summary>
        /// Runs the same checks as Undo but changes neither the row nor the indices.
        /// </summary>
        public override HistoryNode PeekUndo()
        {
            if (!this.CanUndo) return HistoryNode.Empty;
            using (var con = dbf.OpenConnection(false))
            {
                var he = getHistEnt(con, this.UndoIndex);
                var tr = GetRow(he.TrnID);
                // Returns Empty when another session logged a later change to the same cell.
                if (cntRedosOtherUsers(con, he, this.UndoIndex)) return HistoryNode.Empty;

                return new HistoryNode(tr, he.ColFull);
            }
        }
        public override HistoryNode Undo()
        {
            if (!this.CanUndo) return HistoryNode.Empty;
            // Set before the row is written, so hColChg ignores the assignment and the undo is not
            // logged as a new edit.
            this.locked = true;
            try
            {
                using (var con = this.dbf.OpenConnection(false))
                {
                    var he = getHistEnt(con, this.UndoIndex);
                    var tr = GetRow(he.TrnID);
                    if (cntRedosOtherUsers(con, he, this.UndoIndex)) return HistoryNode.Empty;

                    tr[he.ColFull] = he.OldValue;

                    // Example: with session entries 3, 7, 9 and UndoIndex 9, the cell gets entry
                    // 9's old value, RedoIndex becomes 9 and UndoIndex becomes 7; from UndoIndex 3
                    // the query returns DBNull and UndoIndex becomes -1.
                    var o = ExtDB.CreateCommand(con, "select max(idx) from tbl_history where idx<{0} AND usersessionid={1}".exFmt(this.UndoIndex, this.pid)).ExecuteScalar();
                    this.RedoIndex = this.UndoIndex;
                    this.UndoIndex = o is DBNull ? -1 : (int) o;
                    tr.AcceptChanges();
                    return new HistoryNode(tr, he.ColFull);
                }
            }
            catch (Exception)
            {
                // Any failure turns undo off until a new edit reloads the indices; RedoIndex is
                // left as it was.
                this.UndoIndex = -1;
                return HistoryNode.Empty;
            }
            finally
            {
                this.locked = false;
            }
        }
        public override HistoryNode PeekRedo()
        {
            if (!this.CanRedo) return HistoryNode.Empty;
            using (var con = this.dbf.OpenConnection(false))
            {
                var he = getHistEnt(con, this.RedoIndex);
                var tr = GetRow(he.TrnID);
                if (cntRedosOtherUsers(con, he, this.RedoIndex)) return HistoryNode.Empty;

                return new HistoryNode(tr, he.ColFull);
            }

        }
        public override HistoryNode Redo()
        {
            if (!this.CanRedo) return HistoryNode.Empty;
            this.locked = true;
            try
            {
                using (var con = this.dbf.OpenConnection(false))
                {
                    var he = getHistEnt(con, this.RedoIndex);
                    var tr = GetRow(he.TrnID);
                    if (cntRedosOtherUsers(con, he, this.RedoIndex)) return HistoryNode.Empty;

                    tr[he.ColFull] = he.NewValue;

                    // Continuing the example with RedoIndex 7: entry 7's new value is applied, 7
                    // becomes the undo position and redo moves to 9; redoing 9 finds no later
                    // entry and sets RedoIndex to -1.
                    var o = ExtDB.CreateCommand(con, "select min(idx) from tbl_history where idx > {0} AND usersessionid={1}".exFmt(this.RedoIndex, this.pid)).ExecuteScalar();
                    this.UndoIndex = this.RedoIndex;
                    if (o is DBNull) this.RedoIndex = -1;
                    else this.RedoIndex = (int)o;

                    tr.AcceptChanges();
                    return new HistoryNode(tr, he.ColFull);
                }
            }
            catch (Exception)
            {
                // A failure turns redo off and leaves the undo position unchanged.
                this.RedoIndex = -1;
                return HistoryNode.Empty;
            }
            finally
            {
                this.locked = false;
            }
        }

        /// <summary>
        /// Counts entries from other sessions with idx above i for the same tid, culture, column
        /// name and source table; any match means that cell carries a newer edit by someone else.
        /// </summary>
        private bool cntRedosOtherUsers(DbConnection dbc, HistoryChangeNode2 he, int i)
        {
            var cmd = ExtDB.CreateCommand(dbc, $"select count(*) from tbl_history where idx > {i} AND tid={he.TrnID} AND culture=:culture AND columnname=:columnname AND sourcetable=:sourcetable AND usersessionid<>{this.pid}");
            cmd.Parameters.Add(this.dbf.CreateParameter("culture", DbType.String, he.Cul));
            cmd.Parameters.Add(this.dbf.CreateParameter("columnname", DbType.String, he.Col));
            cmd.Parameters.Add(this.dbf.CreateParameter("sourcetable", DbType.String, he.Tbl));
            return (long)cmd.ExecuteScalar() > 0;
        }

        public class HistoryChangeNode2 : HistoryChangeNode
        {
            /// <summary>
            /// For tbl_translation the key passed to the base joins column and culture, e.g. "txt"
            /// and "de" give "txt|de", while header entries use the bare column name; Undo and Redo
            /// index the row with this key.
            /// </summary>
            public HistoryChangeNode2(object id, string col, string cul, string tbl, object vn, object vo) : base(id, tbl == "tbl_translation" ? col + "|" + cul : col, vn, vo)
            {
                this.Tbl = tbl; this.Col = col; this.Cul = cul;
            }
            public string Tbl { get; private set; }
            public string Cul { get; private set; }
            public string Col { get; private set; }
        }

        private HistoryChangeNode2 getHistEnt(DbConnection dbc, int i)
        {
            // Finds the entry by idx alone and reads its first row; the new and old values are
            // passed to the base in that order.
            using (var hrdr = ExtDB.CreateCommand(dbc, "select * from tbl_history where idx={0}".exFmt(i)).ExecuteReader())
            {
                hrdr.Read();
                return new HistoryChangeNode2(hrdr["tid"], (string)hrdr["columnname"], (string)hrdr["culture"], (string)hrdr["sourcetable"], hrdr["newvalue"], hrdr["oldvalue"]);
            }
        }
    }

    /// <summary>
    /// List entry for one file in an import list: new items have no ImportedFileInfo and get a
    /// loaded data source later through SetDS.
    /// </summary>
    public class LVIDS : System.Windows.Forms.ListViewItem
    {
        internal bool setPrg(int v)
        {

            // Sub-item 1 holds the status text, which is rewritten only when the text differs,
            // e.g. 42 gives "Analyzing... 42%"; the return value tells the caller whether it
            // changed.
            var currentText = this.SubItems[1].Text;
            var newText = string.Format("Analyzing... {0}%", v);
            if (!currentText.Equals(newText)) { this.SubItems[1].Text = newText;  return true; }

            return false;
        }

        public LVIDS() { }
        public LVIDS(ImportedFileInfo ifi) { this.IFI = ifi; }

        public int TextCount { get; set; }

        /// <summary>
        /// Pending means new but not yet loaded; NewLoaded depends only on a data source being set.
        /// </summary>
        public bool NewPending => this.New && this.DS == null;
        public bool NewLoaded => this.DS != null;
        public bool New => this.IFI == null;
        public bool Old => !this.New;

        internal ImportedFileInfo IFI { get; private set; }
        internal DSFileIF DS { get; private set; }
        internal void SetDS(DSFileIF ds)
        {
            // Only items without ImportedFileInfo may receive a data source.
            if (!this.New) throw new Exception("internal Error");
            this.DS = ds;
        }
        /// <summary>
        /// Closes and disposes the data source if one was attached; otherwise it does nothing.
        /// </summary>
        internal void rem() { this.DS?.Close(); this.DS?.Dispose(); }
    }

    public static class ActionsDSFile
    {
        public static void Import(PrgSinkIF ps, PostgreSQLDataSource db, params string[] fns)
        {
            // Imports the files one after another, using the same progress sink and target.
            fns.exForEach(p => Import(ps, db, p));
            return;
        }
        public static void Import(PrgSinkIF ps, PostgreSQLDataSource db, string fn)
        {
            using (var ds = DSFac.CreateFileDatasource(fn, true, true, ps).Item1)
            {
                // Collects the effective culture of every culture column; the first and last are
                // passed as the import's two cultures, so an empty list makes First throw.
                var culs = ds.CulCol.getAllCuls().Select(p => p.Eff).ToList();
                db.ImportDataDB(ds, culs.First(), culs.Last(), OptsImpFile.DEFAULT, ps);
            }

        }
    }
}
