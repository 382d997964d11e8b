/*
 * Handles the editing life of grid cells and the commands attached to the grid. New rows go
 * through ChcTrn_: AddNewRow when the grid needs one, then CommitNewRow on row validation or
 * CancelNewRow on cancel. A cell is locked in the data source before it is edited. The lock is
 * released by FinishCellWrite once a queued write finishes, or by CellEndEdit when no write was
 * queued. Sorting waits for pending writes before reordering ChcTrn_, and the edit-state and flag
 * menus change the current row through SetEditState and ToggleFlag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.Resources;
using Telvinia.UIForms;
using static Telvinia.Resources.LanguageTexts;

namespace Telvinia.TE.Client
{
    public partial class WindowTranslation : WinTrnTMBase, IDocumentCallbacks, IBulkDelegateCallbackSource
    {
        /// <summary>The names under which the other windows wait for the current cell of the grid.</summary>
        static readonly WindowInfo[] CellSelectionInfos = {
            WindowInfo.CellSelectChanged, WindowInfo.CellSelected, WindowInfo.SourceCellSelected,
            WindowInfo.Select, WindowInfo.DataCellChanged, WindowInfo.DgvrSelected };

        #region "DataGridView Events" (editing, rows, columns)
        private void HandleGridTranslationsNewRowNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // A new grid row is backed by a fresh translation from the data source; it stays
            // pending in ChcTrn_ until it is committed or cancelled.
            ChcTrn_.AddNewRow(DS_.CreateTranslation());
        }

        private void HandleGridTranslationsCancelRowEdit(object sender, QuestionEventArgs e)
        {
            if (ChcTrn_.InAddition)
                ChcTrn_.CancelNewRow();
        }

        private void HandleGridTranslationsRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The index is checked because the grid can raise validation for a row index it no
            // longer has.
            if (e.RowIndex < dgv_.RowCount)
                dgv_.Rows[e.RowIndex].ErrorText = string.Empty;
        }

        private void HandleGridTranslationsRowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (ChcTrn_ != null && ChcTrn_.InAddition)
                ChcTrn_.CommitNewRow();
        }

        /// <summary>A value that breaks a constraint of the data source is not taken.</summary>
        private void HandleGridTranslationsCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only a value typed in the editor is checked, and only with a data source loaded.
            // Cancelling keeps the editor open and shows the error text on the row.
            if (!hasDS || !dgv_.IsCurrentCellInEditMode)
                return;
            if (DS_.IsValidValue(dgv_.Columns[e.ColumnIndex].Name, e.FormattedValue) == ValueValidationType.InvalidConstraint)
            {
                dgv_.Rows[e.RowIndex].ErrorText = ExLngTxts.ExlngDefTxt("error.InvalidValue");
                e.Cancel = true;
            }
        }

        /// <summary>The cell being edited is locked in the data source; FinishCellWrite() unlocks it once the value is written.</summary>
        private (string tablename, string colNm, string cul) cellLockKey(int columnIndex)
        {
            // A name without "|" is a header column with no culture. "name|culture" splits into
            // column and culture of the translation table, e.g. "txt|de" gives ("tbl_translation",
            // "txt", "de"). FinishCellWrite splits names the same way, so lock and unlock hit the
            // same key.
            string colNm = dgv_.Columns[columnIndex].Name;
            if (!colNm.Contains("|"))
                return ("tbl_translation_header", colNm, null);
            string[] cuds = colNm.Split('|');
            return ("tbl_translation", cuds[0], cuds[1]);
        }

        private void HandleGridTranslationsCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var (tablename, colNm, cul) = cellLockKey(e.ColumnIndex);
            // If another holder has the cell locked, the edit is refused before the editor opens.
            if (!Session_.DS.LockCell(tablename, e.RowIndex, colNm, cul))
            {
                e.Cancel = true;
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.CellLocked");
            }
        }

        /// <summary>An edit that wrote nothing leaves no write job behind to unlock the cell: unlock it here.</summary>
        private void HandleGridTranslationsCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The same lock that CellValueNeeded takes guards the job lookup. A pending job for
            // this cell means FinishCellWrite will unlock it, so unlocking here would free the
            // cell before the write lands.
            lock (jobListWriteTrn)
            {
                if (jobListWriteTrn.ContainsKey(new Point(e.ColumnIndex, e.RowIndex)))
                    return;
            }
            var (tablename, colNm, cul) = cellLockKey(e.ColumnIndex);
            Session_.DS.UnlockCell(tablename, e.RowIndex, colNm, cul);
        }

        private void HandleGridTranslationsCurrentCellChanged(object sender, EventArgs e)
        {
            // Every listener gets the same array: the cell address, the cell, and false.
            curcellpos_ = dgv_.CurrentCell;
            object[] data = { dgv_.CurrentCellAddress, dgv_.CurrentCell, false };
            foreach (WindowInfo info in CellSelectionInfos)
                Notify(info, data);
            Notify(WindowInfo.CurrRecordChanged, null, null);
        }

        private void HandleGridTranslationsCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateRowHeight(e.RowIndex);
        }

        /// <summary>The relative width of a column is kept in the ini of the data source.</summary>
        private void HandleGridTranslationsColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // lockcolumnwidthsave is set while columns are rebuilt, so the width changes caused by
            // building them are not stored over the saved ones. The FillWeight saved here is
            // parsed back in SetSourceAndTargetColumns.
            if (lockcolumnwidthsave || !hasDS)
                return;
            Ini_.SetSectionValue("ColumnWidths", e.Column.Name, e.Column.FillWeight.ToString());
        }

        /// <summary>Edit states show as their image; target texts longer than allowed get the highlight colour.</summary>
        private void HandleGridTranslationsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The range check stops formatting of rows the cache no longer has after a filter
            // change.
            if (!hasDS || ChcTrn_ == null || e.RowIndex < 0 || e.RowIndex >= ChcTrn_.RowCntFiltered)
                return;
            DataGridViewColumn col = dgv_.Columns[e.ColumnIndex];
            // A value that is not yet an Image is taken as an edit-state name and replaced by the
            // resource "EditState_" plus that name.
            if (StringOpsDta.isDtaEditState(col.Name) && e.Value != null && !(e.Value is Image))
            {
                e.Value = Resources.Resources.ResourceManager.GetObject("EditState_" + e.Value);
                e.FormattingApplied = true;
            }
            else if (col == colTgt && HLLength && HLMode != HighlightMode.LengthInfo && colSrcs.Length > 0)
            {
                DataRow row = ChcTrn_.getRowFiltered(e.RowIndex);
                if (CheckLength(row[colTgt.Name] as string ?? "", row[colSrcs[0].Name] as string ?? ""))
                    e.CellStyle.BackColor = UserSet.HighlightColor;
            }
        }

        private DataGridViewColumn getSelectionFirstColumn()
        {
            // Returns the leftmost selected column by display position, or the current cell's
            // column if nothing is selected, or null if neither exists.
            return dgv_.SelectedCells.Cast<DataGridViewCell>().Select(p => p.OwningColumn)
                       .OrderBy(p => p.DisplayIndex).FirstOrDefault() ?? dgv_.CurrentCell?.OwningColumn;
        }

        /// <summary>Sorts once the pending writes are done; "no order" goes back to the order of the data source.</summary>
        private void SortTranslationGridSynced(DataGridViewColumn col, SortOrderEnum dir)
        {
            // Write jobs address their row by filtered index through getRowFiltered, so all of
            // them must finish before the order changes; otherwise a value would land on whichever
            // row moved to that index.
            jobListWriteTrn.WaitForAll();
            // The current cell is cleared so that no row index stays tied to the old order.
            dgv_.CurrentCell = null;
            foreach (DataGridViewColumn c in dgv_.Columns)
                c.HeaderCell.SortGlyphDirection = SortOrder.None;
            if (dir == SortOrderEnum.None)
            {
                // SortOrderEnum.None drops the sort and leaves every glyph cleared.
                ChcTrn_.ResetSort();
            }
            else
            {
                ChcTrn_.Sort(col.Index, dir, col is TETextBoxColumn);
                col.HeaderCell.SortGlyphDirection = dir == SortOrderEnum.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            }
            // curSrtColi is set for every direction, None included, so the next click on this
            // header keeps stepping the same column.
            curSrtColi = col.Index;
            // Reloads the grid from the reordered cache.
            hTrnCacheChg();
        }
        #endregion

        #region Context menus, edit state and flags
        private void updateHittest()
        {
            // The cursor position is taken at call time, so this must run while the cursor is
            // still where the menu was requested.
            contextmenuHitTestCoordinates = dgv_.PointToClient(Cursor.Position);
            contextmenuHitTestInfo = dgv_.HitTest(contextmenuHitTestCoordinates.X, contextmenuHitTestCoordinates.Y);
        }

        private void CreateTranslationContextMenu()
        {
            _contextMenu.AddTSMI("C&ut", Resources.Resources.ImageCut16x16, Cut, "Cut");
            _contextMenu.AddTSMI("&Copy", Resources.Resources.ImageCopy16x16, Copy, "Copy");
            _contextMenu.AddTSMI("&Paste", Resources.Resources.ImagePaste16x16, Paste, "Paste");
            _contextMenu.AddTSMI("&Delete", Delete, "Delete");
            // The texts and enabled states are renewed on each opening, so they follow the current
            // language, selection and rights.
            _contextMenu.Opening += (o, e) =>
            {
                DefaultTexts.LocalizeToolstrip(_contextMenu, _contextMenu.Name);
                _contextMenu.Items["Cut"].Enabled = CanCut;
                _contextMenu.Items["Copy"].Enabled = CanCopy;
                _contextMenu.Items["Paste"].Enabled = CanPaste;
                _contextMenu.Items["Delete"].Enabled = CanDelete;
            };
        }

        private void SetEditState(EditState newstate)
        {
            // A state is set only with a current cell, the right to write text states, and a state
            // the rights support.
            if (dgv_.CurrentCell == null || !Rights.CanWriteTextState || !Rights.IsSupportedEditState(newstate))
                return;
            CurrentRowByCll.setEditState(TgtCul, newstate);
        }

        /// <summary>Flag 0 is the import flag, 1 to 5 the colour flags.</summary>
        private void ToggleFlag(int flagnr)
        {
            if (dgv_.CurrentCell == null || !Rights.CanWriteTextState)
                return;
            DataRow row = CurrentRowByCll;
            // XOR toggles one bit of the target culture's flags. Example: flags 5 (binary 101)
            // with flagnr 1 become 7 (binary 111), and a second toggle restores 5.
            row.setFlags(TgtCul, row.getFlags(TgtCul) ^ (1L << flagnr));
        }

        internal void hcCMEditState(object sender, EventArgs e)
        {
            // The item Name is an EditState name given when the menu was built.
            SetEditState((EditState)Enum.Parse(typeof(EditState), ((ToolStripItem)sender).Name));
            dgv_.InvalidateRow(dgv_.CurrentCell.RowIndex);
        }

        internal void hcCMFlags(object sender, EventArgs e)
        {
            string name = ((ToolStripItem)sender).Name;
            // "FlagImport" maps to bit 0, and "FlagN" maps to bit N through the digits after the
            // four-letter prefix.
            ToggleFlag(name == "FlagImport" ? 0 : int.Parse(name.Substring(4)));
            dgv_.InvalidateRow(dgv_.CurrentCell.RowIndex);
        }
        #endregion
    }
}
