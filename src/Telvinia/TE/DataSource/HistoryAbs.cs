/*
 * Base for undo/redo histories tied to one DataTable. The constructor attaches the abstract
 * hColChg handler to the table's ColumnChanged event and Dispose detaches it, so a subclass sees
 * every cell edit made in between. Suspend sets the protected locked flag and Resume clears it,
 * for subclasses to read. Rows are found again by the key that idg computes from a row.
 */
using System;
using System.Data;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public abstract class HistoryAbs:IDisposable,HistIF
    {
        protected DataTable table;
        protected bool locked = false;

        public abstract bool CanUndo { get; }
        public abstract bool CanRedo { get; }

        public abstract HistoryNode Undo();
        public abstract HistoryNode PeekUndo();
        public abstract HistoryNode Redo();
        public abstract HistoryNode PeekRedo();

        protected abstract void hColChg(object sender, DataColumnChangeEventArgs e);
        public abstract void Clear();

        public Func<DataRow,object> idg { get; protected set; }
        public HistoryAbs(DataTable table, Func<DataRow,object> idg)
        {
            this.idg = idg;
            this.table = table;
            this.table.ColumnChanged += hColChg;
        }

        public string[] IgnoredColumns { get; set; }

        /// <summary>
        /// Scans every row and compares idg's result with id by Equals. It returns the single
        /// match, or null when nothing matches. When two or more rows share the id, throw null
        /// raises a NullReferenceException.
        /// </summary>
        protected DataRow GetRow(object id)
        {
            var l = table.Rows.Cast<DataRow>().Where(p => (idg(p).Equals(id))).ToArray();
            if (l.Length == 1)
                return l[0];
            else if (l.Length == 0) 
                return null;
            throw null;
        }

        public void Suspend()
        {
            locked = true;
        }

        public void Resume()
        {
            locked = false;
        }

        /// <summary>
        /// Detaching the handler matters because the table otherwise keeps a reference to this
        /// history and goes on calling hColChg.
        /// </summary>
        public void Dispose()
        {
            table.ColumnChanged -= hColChg;
        }
    }
}
