/*
 * Keeps undo and redo of cell edits in two in-memory stacks. Each column change reported to
 * hColChg is pushed as row id, column, old and new value, and any new edit clears the redo stack.
 * Undo and redo pop an entry, write its old or new value back into the row and push it on the
 * other stack.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Undo and redo of the cell edits of a file data source, kept in memory while the file is open
    /// (HistoryDB keeps them in the database).
    /// </summary>
    public class HistoryFile : HistoryAbs
    {
        private class HistEnt
        {
            public object TrnID;
            public string Col;
            public object OldValue;
            public object NewValue;
        }

        private readonly Stack<HistEnt> undos = new Stack<HistEnt>();
        private readonly Stack<HistEnt> redos = new Stack<HistEnt>();

        public HistoryFile(DataTable table, Func<DataRow, object> idg) : base(table, idg) { }

        public override bool CanUndo => undos.Count > 0;
        public override bool CanRedo => redos.Count > 0;

        protected override void hColChg(object sender, DataColumnChangeEventArgs e)
        {
            // Detached rows are skipped; undo and redo find rows again by id through GetRow.
            if (locked || e.Row.RowState == DataRowState.Detached) return;
            if (IgnoredColumns != null && IgnoredColumns.Contains(e.Column.ColumnName)) return;

            undos.Push(new HistEnt()
            {
                TrnID = idg(e.Row),
                Col = e.Column.ColumnName,
                OldValue = e.Row[e.Column, DataRowVersion.Current],
                NewValue = e.Row[e.Column, DataRowVersion.Proposed]
            });
            redos.Clear();
        }

        public override void Clear()
        {
            undos.Clear();
            redos.Clear();
        }

        private HistoryNode peek(Stack<HistEnt> st) => st.Count == 0 ? HistoryNode.Empty : new HistoryNode(GetRow(st.Peek().TrnID), st.Peek().Col);

        public override HistoryNode PeekUndo() => peek(undos);
        public override HistoryNode PeekRedo() => peek(redos);

        private HistoryNode move(Stack<HistEnt> from, Stack<HistEnt> to, bool undo)
        {
            // An empty stack gives HistoryNode.Empty and changes nothing.
            if (from.Count == 0) return HistoryNode.Empty;
            HistEnt he = from.Pop();
            DataRow row = GetRow(he.TrnID);
            // While locked, hColChg ignores this write, so it is not pushed as a fresh edit that
            // would also clear the redo stack.
            locked = true;
            try
            {
                row[he.Col] = undo ? he.OldValue : he.NewValue;
            }
            finally
            {
                locked = false;
            }
            to.Push(he);
            return new HistoryNode(row, he.Col);
        }

        public override HistoryNode Undo() => move(undos, redos, true);
        public override HistoryNode Redo() => move(redos, undos, false);
    }
}
