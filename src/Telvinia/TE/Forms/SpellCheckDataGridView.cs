/*
 * A grid that runs a spell check over its cells and gives the cells and editing controls it hosts
 * access to term marks, session formats and an edit context. CreateSpellCheck builds a
 * SpellCheckGrid when asked. While it exists, each changed cell is rechecked before
 * CellValueChanged reaches handlers, and RecheckAll and RecheckRow run wider checks. Each window
 * message goes first to WndProcEv handlers, which can keep that single message from default
 * processing by setting suppressProc. Marks and the term-edit flag come from delegates passed to
 * the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.Components.Search;

namespace Telvinia.TE.Forms
{
    /// <summary>
    /// A DataGridView with a SpellCheck assoziated to it and access to marks/term-database
    /// </summary>
    public class SpellCheckDataGridView : CnPDataGridView, IProcTap
    {
        public delegate void MaxLenUpdater(DocumentIF d);

        public delegate bool lenErrorGetter(DocumentIF d);

        public Action<int, string> updateTerm;

        public Func<bool> getTermCheckOnEdit;

        public lenErrorGetter isLengthExceeded;

        public MaxLenUpdater updateMaxLen;

        /// <summary>
        /// Handlers run before the base window procedure. If one of them sets suppressProc, this
        /// message skips base processing and the flag is cleared, so it affects only that message.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            this.onWndProc(this, new WndProcEventArgs(m));

            if (!this.suppressProc)
            {
                base.WndProc(ref m);
            }
            else
            { this.suppressProc = false; }
        }

        public event WndProcHandler WndProcEv;

        /// <summary>
        /// A null sender is replaced by this grid; with no subscribers nothing happens.
        /// </summary>
        public void onWndProc(object sender = null, WndProcEventArgs args = null)
        {
            WndProcHandler eh = this.WndProcEv;
            if (eh == null)
                return;
            eh.Invoke(sender ?? (object)this, args);
        }

        public bool suppressProc { get; set; }

        /// <summary>
        /// Supplied by the constructor and invoked on every getMarks call; TETextBoxCell calls
        /// getMarks while painting.
        /// </summary>
        private System.Func<RowCol, MarksDoc> gMarks { get; }
        public MarksDoc getMarks(RowCol rc)
        {
            return this.gMarks.Invoke(rc);
        }

        private System.Func<bool> gtrmMarkEdit { get; }
        public bool trmMarkEdit { get { return this.gtrmMarkEdit.Invoke(); } }

        /// <summary>
        /// Read by the editing control as its highlight color; stays Color.Empty until set.
        /// </summary>
        public Color errorColor = Color.Empty;
        
        public bool sessionCompareLines = true;

        public SpellCheckDataGridView(Func<RowCol, MarksDoc> gMarks, Func<bool> gtrmMarkEdit)
        {
            this.gMarks = gMarks;
            this.gtrmMarkEdit = gtrmMarkEdit;
        }

        public SpellCheckGrid SpellCheck
        {
            get;
            private set;
        }

        public bool CanSpellCheck
        {
            get
            {
                return (this.SpellCheck != null);
            }
        }

        /// <summary>
        /// Because the check runs before base, CellValueChanged handlers already see the updated
        /// spell results.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            this.SafeCheckCell(e.RowIndex, e.ColumnIndex);
            base.OnCellValueChanged(e);
            return;
        }

        /// <summary>
        /// Header cells (index -1) and grids without a spell check are ignored.
        /// </summary>
        protected void SafeCheckCell(int RowIndex, int ColumnIndex)
        {
            if ((RowIndex < 0) || (ColumnIndex < 0))
            {
                return;
            }
            if (this.SpellCheck == null)
            {
                return;
            }
            this.SpellCheck.CheckCell(RowIndex, ColumnIndex);
            return;
        }

        /// <summary>
        /// Only AccessViolationException is caught: it is logged, an error message is shown, and
        /// the grid is left without a spell check, returning false. Other exceptions from the
        /// SpellCheckGrid constructor propagate to the caller.
        /// </summary>
        public bool CreateSpellCheck(Func<int, object> keygetter, string dictfile, string afffile)
        {
            try
            {
                this.SpellCheck = new SpellCheckGrid(this, keygetter, dictfile, afffile);
                return (this.SpellCheck != null);
            }
            catch (AccessViolationException ex)
            {
                this.SpellCheck = null;
                ErrorManager.Write(ex);
                ExTEMessageBoxIF.ActiveUIFB.ShowError("error.SpellCheckInternalError");
                return false;
            }
        }

        public void ResetSpellCheck()
        {
            this.SpellCheck = null;
            return;
        }

        public void RecheckAll()
        {
            if (this.SpellCheck != null)
            {
                this.SpellCheck.CheckAll();
            }
            // The whole grid and its child controls are repainted even when no spell check exists.
            this.Invalidate(true);
            return;
        }

        public void RecheckRow(DataGridViewRow row)
        {
            this.RecheckRow(row.Index);
            return;
        }

        /// <summary>
        /// Unlike RecheckAll, this does not invalidate the grid.
        /// </summary>
        public void RecheckRow(int row)
        {
            if (this.SpellCheck != null)
            {
                this.SpellCheck.CheckRow(row);
            }
            return;
        }

        public EditContext editContext { get; set; }
        public event EventHandler EditContextChanged;
        protected void onEditContextChanged()
        {
            this.EditContextChanged?.Invoke(this, EventArgs.Empty);
        }
        public void RaiseEditContextChanged(object sender, EventArgs ea = null)
        {
            this.EditContextChanged?.Invoke(sender, ea ?? EventArgs.Empty);
        }

        public Color getDefaultCellBgColor(int rowindex)
        {
            // Odd rows take the alternating style's back color and even rows the default one: row
            // 3 gets the alternating color, row 0 the default.
            return rowindex % 2 == 1 ? this.AlternatingRowsDefaultCellStyle.BackColor : this.DefaultCellStyle.BackColor;
        }

        public IDocumentCallbacks SessionDocFormats { get; set; }
    }
}
