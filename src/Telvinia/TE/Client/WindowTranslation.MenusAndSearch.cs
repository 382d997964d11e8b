/*
 * Part of the translation window that saves the spell-check user dictionary, sizes grid rows to
 * their visible translation and comment text, runs searches from the search dialog, and builds the
 * menus, toolbars and bulk filter and operation handlers. CreateMenu creates masterMenuPlugin, the
 * WinCCFlex toolbar and the font menu items, so it has to run before GetMenu, GetToolStripMenus or
 * UpdateMenuStates, which read those fields. Searches and bulk filters act on the filtered row
 * cache ChcTrn_ through the grid dgv_, and both wait on jobListWriteTrn before changing data in
 * bulk. After a filter or a filter removal, the previous row is found again by its ID, falling
 * back to row 0.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Drawing.Text;
using Telvinia.Resources;
using Telvinia.TE.DataSource;
using Telvinia.UIForms.TE;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.Client;
using Telvinia.TE.Components.Search;
using Telvinia.TE.Forms;
using Telvinia.TE.Ops;

using Cultures = Telvinia.Data.Base.Cul;

#endregion

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Provides advanced means to manipulate translations.
    /// </summary>
    public partial class WindowTranslation : WinTrnTMBase, IDocumentCallbacks, IBulkDelegateCallbackSource
    {
        #region Definitions

        /// <summary>
        /// Saves the user dictionary to a file for the next session, if it has changed since the last time
        /// </summary>
        private void SaveSpellCheck()
        {
            // Nothing is saved unless a data source is loaded and the grid exists.
            if (hasDS && dgv_ != null)
            {
                // Returns early when no spell checker is attached or its user dictionary is
                // unchanged, so an untouched dictionary is never rewritten.
                if (SpellCheck == null)
                {
                    return;
                }

                if (!SpellCheck.SpellCheck.HasChanged)
                {
                    return;
                }

                string fn = SpellCheck.UserDict;
                try
                {
                    // Exclusive access is checked only when the file already exists; a path with
                    // no file goes straight to SaveOwn.
                    if (File.Exists(fn))
                    {
                        // check for exclusivity
                        string user;
                        // If the file is held elsewhere, the error shows the holder's name
                        // returned by CheckExclusive, and the save is skipped.
                        if (!ExIO.CheckExclusive(fn, out user))
                        {
                            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.SaveUserDict", fn, user);
                            return;
                        }
                    }
                    SpellCheck.SpellCheck.SaveOwn(fn);
                }
                catch (Exception exc)
                {
                    // Any exception from the check or the save is reported with the file name and
                    // message and is not rethrown.
                    ExTEMessageBoxIF.ActiveUIFB.ShowError("error.SaveUserDict", fn, exc.Message);
                    return;
                }
            }
        }

        #endregion Definitions

        #region Functions

        /// <summary>Updates the height of the row at the index passed in.</summary>
        /// <param name="rowi">The index of the row that has changed.</param>
        private void UpdateRowHeight(int rowi)
        {
            // Indices outside the grid, including -1, are ignored.
            if(rowi >= dgv_.RowCount || rowi < 0)
                return;
            // When automatic row height is off, existing heights are left as they are.
            if(!UserSet.AutoRowHeight)
                return;
            int maxlines = UserSet.RowHeightLines;
            // Filtered row 0 is used only to reach the DataTable and its column list, which every
            // row shares.
            var datarow = ChcTrn_.getRowFiltered(0);
            List<TETextBoxColumn> translations = new List<TETextBoxColumn>();
            foreach(DataColumn columnI in datarow.Table.Columns)
            {
                if(columnI.DataType == typeof(string))
                {
                    // Only string columns count, and only if isDtaTrn accepts the name or the name
                    // starts with "Comment".
                    if(StringOpsDta.isDtaTrn(columnI.ColumnName) || columnI.ColumnName.StartsWith("Comment"))
                    {
                        // The cast assumes each matching data column has a grid column of the same
                        // name of type TETextBoxColumn. Hidden columns are skipped so they do not
                        // make rows taller.
                        var gridCol = (TETextBoxColumn) dgv_.Columns[columnI.ColumnName];
                        if(gridCol.Visible)
                            translations.Add(gridCol);
                    }
                }
            }

            var row = ChcTrn_.getRowFiltered(rowi);
            int maxHeight = 0;
            using (var frm = new Control())
            using (Graphics gfx = frm.CreateGraphics())
            {
                foreach (TETextBoxColumn tetx in translations)
                {
                    Font font;
                    // The column's own default style font is used when it has one; otherwise the
                    // font inherited from the grid is used.
                    if (tetx.HasDefaultCellStyle)
                        font = tetx.DefaultCellStyle.Font;
                    else
                        font = tetx.InheritedStyle.Font;
                    string text = (string) row[tetx.Name];
                    // Splitting keeps empty entries, so blank lines still count toward the height.
                    // With RowHeightLines 3, the text "a\nb\n\nc\nd" has five lines and is cut to
                    // "a\nb\n" before measuring.
                    var lines = text.Split(new[] {"\n"}, StringSplitOptions.None);
                    if(lines.Length > maxlines)
                        text = String.Join("\n", lines, 0, maxlines);
                    // The row height follows the tallest measured cell, not the sum of the cells.
                    maxHeight = Math.Max(maxHeight, GDI.GetMultilineTextSize(gfx, font, text, TextFormatFlags.Right).Height);
                }
            }
            // Eight pixels of padding are added, so a tallest cell of 45 gives 53. The height is
            // stored in the cache, and only this row's height info is refreshed because
            // updateToEnd is false.
            ChcTrn_.SetRowHeight(row, maxHeight + 8);
            dgv_.UpdateRowHeightInfo(rowi, updateToEnd: false);
        }

        /// <summary>
        /// Recalculates the heights of all rows in the background.
        /// </summary>
        private void UpdateRowHeights()
        {
            // Returns early when there is no cache, auto height is off, or the filtered view has
            // no rows. Filtered row 0 is read later for the column list.
            if (ChcTrn_ == null)
                return;

            if (!UserSet.AutoRowHeight)
                return;

            int maxlines = UserSet.RowHeightLines;

            if (ChcTrn_.RowCntFiltered == 0)
                return;

            // The measuring runs on a BackgroundWorker, and the list of visible text columns is
            // built inside DoWork.
            BackgroundWorker worker = new BGW();
            worker.DoWork += (_sender, _e) => {

                List<TETextBoxColumn> translations = new List<TETextBoxColumn>();
                foreach (DataColumn columnI in ChcTrn_.getRowFiltered(0).Table.Columns)
                {
                    if (columnI.DataType == typeof(string))
                    {
                        if (StringOpsDta.isDtaTrn(columnI.ColumnName) || columnI.ColumnName.StartsWith("Comment"))
                        {
                            var gridCol = (TETextBoxColumn) dgv_.Columns[columnI.ColumnName];
                            if (gridCol.Visible)
                                translations.Add(gridCol);
                        }
                    }
                }

                using (var frm = new Control())
            using (Graphics gfx = frm.CreateGraphics()) { 
                // Loops over every row of DS_.Tbl rather than only the filtered rows, so rows
                // hidden by a filter also get heights.
                foreach (DataRow row in DS_.Tbl.Rows)
                {
                    int maxHeight = 0;
                    foreach (TETextBoxColumn tetx in translations)
                    {
                        Font font;
                        if (tetx.HasDefaultCellStyle)
                            font = tetx.DefaultCellStyle.Font;
                        else
                            font = tetx.InheritedStyle.Font;
                        // The same line cap and font choice as in UpdateRowHeight apply to each
                        // cell here.
                        string text = (string) row[tetx.Name];
                            var lines = text.Split(new[] {"\n"}, StringSplitOptions.None);
                            if(lines.Length > maxlines)
                                text = String.Join("\n", lines, 0, maxlines);
                        maxHeight = Math.Max(maxHeight, GDI.GetMultilineTextSize(gfx, font, text, TextFormatFlags.Right).Height);
                    }

                    // The null-conditional call skips storing the height if ChcTrn_ is null at
                    // that moment.
                    ChcTrn_?.SetRowHeight(row, maxHeight + 8);
                }
            }
            };
            // After DoWork finishes without error, the grid reloads height info for all rows from
            // row 0 to the end and repaints. Any exception from that reload is discarded. When
            // DoWork failed, nothing is refreshed.
            worker.RunWorkerCompleted += (_sender, _e) => {
            if (_e.Error == null) {
                Trace.WriteLine("Rowheightinfo complete");
                try{
                dgv_.UpdateRowHeightInfo(0, updateToEnd:true);
                } catch(Exception) { /*swallow*/
                }
                dgv_.Refresh();
                }
                };
            worker.RunWorkerAsync();

        } // End UpdateRowHeights()

        /// <summary>
        /// Builds the plugin group around the two click handlers. The group fills filterDict and
        /// blockDict, and each plugin then gets a back reference to this window.
        /// </summary>
        private void CreateMenu()
        {
            masterMenuPlugin = new TranslationWindowBulkDelegateGroup(HandleClickBulkFilter, HandleClickBulkOP);
            masterMenuPlugin.RegisterFilterPlugins(this.filterDict);
            masterMenuPlugin.RegisterBlockOpPlugins(this.blockDict);
            // Null entries are skipped. Each block operation is cast to BulkOpGenericUI to set
            // WinTrans, so the cast assumes every registered operation is that type.
            foreach (IBulkOpDelegate blockOpPlugin in this.blockDict.Values)
            {
                if (blockOpPlugin == null)
                    continue;

                (blockOpPlugin as BulkOpGenericUI).WinTrans = this;
            }
            foreach (IBulkFilterDelegate filterPlugin in this.filterDict.Values)
            {
                if (filterPlugin == null)
                    continue;

                filterPlugin.WinTrans = this;
            }

            // The WinCCFlex toolbar is localized under the "WindowTranslation" key before it is
            // laid out.
            tsWinCCFlex = new WinCCFlexToolbar();
            Telvinia.Resources.LanguageTexts.DefaultTexts.LocalizeToolstrip(tsWinCCFlex, "WindowTranslation");

            mnuEditTexts = new ToolStripMenuItem();
            mnuFormatContext = new ToolStripMenuItem();

            mnuEditChangeFonts = new ToolStripMenuItem();
            mnuEditFontsCopy = new ToolStripMenuItem();

            tsWinCCFlex.Dock = DockStyle.None;
            tsWinCCFlex.Name = "tsWinCCFlex";
            tsWinCCFlex.Size = new Size(122, 31);
            tsWinCCFlex.TabIndex = 2;

            // The two font items get localized captions and click handlers here. Their visibility
            // and enabled state are set later in UpdateMenuStates.
            mnuEditChangeFonts.Name = "mnuEditChangeFonts";
            mnuEditChangeFonts.Text = ExLngTxts.ExlngDefTxt("frmMain.mnuEditChangeFonts");
            mnuEditChangeFonts.Click += new EventHandler(hcFntSet);

            mnuEditFontsCopy.Name = "mnuEditSetFonts";
            mnuEditFontsCopy.Text = ExLngTxts.ExlngDefTxt("frmMain.mnuEditFontsCopy");
            mnuEditFontsCopy.Click += new EventHandler(hcFntCopy);
        }


        /// <summary>
        /// Triggered by dlgsearch when search button on dialog box is activated.
        /// </summary>
        internal void HandleDlgsearchSearchStateChanged(object sender, SearchEventArgs args)
        {
            // Events from anything other than frmSearch, or with no data source loaded, are
            // ignored.
            if (!(sender is frmSearch) || !hasDS)
                return;
            var dialog = (frmSearch) sender;
            // Brings the window and grid forward, because results are shown by selecting cells in
            // the grid.
            if (!dgv_.Focused)
            {
                Activate();
                dgv_.Focus();
            }

#region Search_From_htgridsearch

            // With no current cell or no rows there is nothing to search from. Focus has already
            // moved by this point.
            if (dgv_.CurrentCell == null || dgv_.RowCount==0)
                return;

            // The traverser gives the engine the grid and the search options. The wait cursor
            // stays on until the action finishes.
            GridTraverser trav = new GridTraverser(dgv_, args);
            TopLevelControl.Cursor = Cursors.WaitCursor;
            switch (args.Action)
            {
                case SearchAction.Find:
                    args.Engine.FindNextAndSelect(trav, args);
                    break;

                // After a single replace, TRANSWND_SEARCH is sent with an empty two-element array.
                case SearchAction.Replace:
                    args.Engine.ReplaceAndSelectNext(trav, args);
                    Notify(WindowInfo.TRANSWND_SEARCH, new object[2]);
                    break;

                case SearchAction.ReplaceAll:
                {
                    // Waits for every queued translation write to finish before replacing across
                    // the cache.
                    jobListWriteTrn.WaitForAll();
                    args.Engine.ReplaceAllAndSelectLast(trav,ChcTrn_ , args);
                    Notify(WindowInfo.TRANSWND_SEARCH, new object[2]);
                }
                    break;
                case SearchAction.Close:
                    // eat
                    break;

                // Any other action saves the dialog's search and replace histories to the user
                // settings.
                default:
                    UserSet.SearchHistory = dialog.SearchHistory;
                    UserSet.ReplaceHistory = dialog.ReplaceHistory;
                    break;
            }

            TopLevelControl.Cursor = Cursors.Default;

#endregion
        }


        /// <summary>
        /// Finds the next occurrence of the search text in the current column, starting at the current cell.
        /// </summary>
        private bool FindNext(DataGridView grid, DataRowCacheTrn cache, string search, bool insensitive, bool matchword)
        {
            // Searches only the current column, starting at the current row. It returns true at
            // the first match, leaving that cell current and, when it is editable, the match
            // selected. It returns false if nothing matches before the last filtered row, without
            // wrapping around.
            int rowCnt = cache.RowCntFiltered;

            string column = grid.CurrentCell.OwningColumn.Name;
            int rowi = grid.CurrentRow.Index;
            // The column's culture is used for every lowercasing, so search and text are folded by
            // the same rules.
            Cultures culture = TEHelpers.GetCultureFromTranslationColumn(
                grid.CurrentCell.OwningColumn);

            if (insensitive)
                search = search.ToLower(culture);

            // TETextBoxCell values are parsed into documents before matching, while plain text box
            // cells are matched on their raw strings.
            string text;
            if (grid.CurrentCell is TETextBoxCell)
            {
                TETextBoxEditingControl tebx;
                if (grid.CurrentCell.IsInEditMode)
                {
                    tebx = (TETextBoxEditingControl) grid.EditingControl;

                    // matchword here means the whole cell text must equal the search text, not a
                    // word-boundary match.
                    if (matchword)
                    {
                        text = tebx.Document.GetText();

                        if (insensitive)
                            text = text.ToLower(culture);

                        if (text == search)
                        {
                            // Selects from position (0,0) to the end of the last line, which
                            // covers the whole document.
                            tebx.Select(
                DocPosFac.Create(0, 0), 
                DocPosFac.Create(tebx.Document.LineCount-1, tebx.Document.GetLineLength(tebx.Document.LineCount-1)));
                            return true;
                        }
                    }
                    else
                    {
                        // Inside the open editor, the search starts at the end of the current
                        // selection, so repeated Find calls move past the previous hit.
                        if (tebx.Document.FindText(search, insensitive, culture, tebx.Document.SelectionEndOffset, out DocPosAbs foundStart, out DocPosAbs foundEnd))
                        {
                            tebx.Select(foundStart, foundEnd); // Select the edit control content.
                            return true;
                        }
                    }
                    
                    // With no further hit in the edited cell, the edit is committed and the scan
                    // continues from the next row. When no cell is being edited, the current row
                    // itself is scanned from its start.
                    grid.EndEdit();
                    rowi++;
                }

                for (int rowlooper = rowi; rowlooper < rowCnt; rowlooper++)
                {
                    // Each candidate's raw value is parsed with the row's own parser, and matching
                    // runs on the resulting document text.
                    DocumentIF doc = cache.getRowFiltered(rowlooper).getCT().GetParser().RawToDoc(cache.getRowFiltered(rowlooper)[column].ToString());
                    if (matchword)
                    {
                        text = doc.GetText();

                        if (insensitive)
                            text = text.ToLower(culture);

                        if (text == search)
                        {
                            grid.CurrentCell = grid[column, rowlooper];
                            // In a read-only column the cell becomes current but no editor opens,
                            // so nothing is highlighted, yet the result is still true.
                            if (!grid.CurrentCell.OwningColumn.ReadOnly && grid.BeginEdit(false))
                            {
                                tebx = (TETextBoxEditingControl)grid.EditingControl;
                                tebx.Select(
                    DocPosFac.Create(0, 0),
                    DocPosFac.Create(tebx.Document.LineCount - 1, tebx.Document.GetLineLength(tebx.Document.LineCount - 1)));
                            }
                            return true;
                        }
                    }
                    else
                    {
                        // Rows after the starting point are searched from offset 0.
                        if (doc.FindText(search, insensitive, culture, 0, out DocPosAbs foundStart, out DocPosAbs foundEnd))
                        {
                            grid.CurrentCell = grid[column, rowlooper];
                            if (!grid.CurrentCell.OwningColumn.ReadOnly && grid.BeginEdit(false))
                            {
                                tebx = (TETextBoxEditingControl)grid.EditingControl;
                                tebx.Select(foundStart, foundEnd); // Select the edit control content.
                            }
                            return true;
                        }
                    }
                }
            }
            else if (grid.CurrentCell is DataGridViewTextBoxCell)
            {
                if (grid.CurrentCell.IsInEditMode)
                {
                    TextBox tebx = (TextBox) grid.EditingControl;
            
                    // The editor text is lowercased like the search text, so selection offsets
                    // come from the lowercased string.
                    text = tebx.Text;

                    if (insensitive)
                        text = text.ToLower(culture);

                    if (matchword)
                    {
                        if (text == search)
                        {
                            tebx.SelectAll();
                            return true;
                        }
                    }
                    else
                    {
                        if (text.Contains(search))
                        {
                            // Selects only the first occurrence. For example, text "abcabc" with
                            // search "bc" gives Select(1, 2).
                            tebx.Select(text.IndexOf(search), search.Length);
                            return true;
                        }
                    }
                    grid.EndEdit();
                    rowi++;
                }
                for (int rowlooper = rowi; rowlooper < rowCnt; rowlooper++)
                {
                    text = cache.getRowFiltered(rowlooper)[column].ToString();
            
                    if (insensitive)
                        text = text.ToLower(culture);

                    if (matchword)
                    {
                        if (text == search)
                        {
                            grid.CurrentCell = grid[column, rowlooper];
                            // For a whole-cell match, BeginEdit(true) opens the editor with all of
                            // its text selected.
                            if (!grid.CurrentCell.OwningColumn.ReadOnly)
                                grid.BeginEdit(true);
                            return true;
                        }
                    }
                    else
                    {
                        if (text.Contains(search))
                        {
                            grid.CurrentCell = grid[column, rowlooper];
                            if (!grid.CurrentCell.OwningColumn.ReadOnly && grid.BeginEdit(false))
                            {
                                TextBox tebx = (TextBox) grid.EditingControl;
                                tebx.Select(text.IndexOf(search), search.Length);
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion Functions

        #region WCCFlexFunctions

        /// <summary>
        /// Set the state of the WCCFlex operation buttons in the top panel.
        /// </summary>
        private void SetWinCCFlexToolstripButtonsEnabled(bool enabled)
        {
            // Every toolbar item gets the same enabled state.
            foreach (var button in tsWinCCFlex.Items)
            {
                ((ToolStripItem) button).Enabled = enabled;
            }
        }

        /// <summary>
        /// Moves to the same column one row down, clamped to the last row. On row index 9 of 10
        /// rows, Y becomes 10 and is clamped back to 9, so the cell stays put.
        /// </summary>
        private void HandleExpandedCellNextRecordWanted(object sender, EventArgs e)
        {
            Point currentCellAddress =
                new Point(dgv_.CurrentCellAddress.X, dgv_.CurrentCellAddress.Y + 1);
            if (currentCellAddress.Y < 0)
                currentCellAddress.Y = 0;
            if (currentCellAddress.Y >= dgv_.RowCount)
                currentCellAddress.Y = dgv_.RowCount - 1;
            dgv_.CurrentCell = dgv_[currentCellAddress.X, currentCellAddress.Y];
        }

        /// <summary>
        /// Moves one row up, clamped to 0, so on the first row the cell stays put.
        /// </summary>
        private void HandleExpandedCellPrevRecordWanted(object sender, EventArgs e)
        {
            Point currentCellAddress =
                new Point(dgv_.CurrentCellAddress.X, dgv_.CurrentCellAddress.Y - 1);
            if (currentCellAddress.Y < 0)
                currentCellAddress.Y = 0;
            if (currentCellAddress.Y >= dgv_.RowCount)
                currentCellAddress.Y = dgv_.RowCount - 1;
            dgv_.CurrentCell = dgv_[currentCellAddress.X, currentCellAddress.Y];
        }

        /// <summary>
        /// Copies the expanded editor's target text into the current row's target cell only when it
        /// differs, then invalidates that cell so it repaints.
        /// </summary>
        private void HandleExpandedCellTargetValidated(object sender, EventArgs e)
        {
            if (dgv_.CurrentRow == null)
                return;
            ExpandedCell cell = sender as ExpandedCell;
            if (cell == null)
                return;
            string sourceValue = dgv_.CurrentRow.Cells[cell.TargetNameCol].Value.ToString();
            string newValue = cell.TETBTgt.GetData().ToString();
            if (sourceValue != newValue)
            {
                dgv_.CurrentRow.Cells[cell.TargetNameCol].Value = newValue;
                dgv_.InvalidateCell(dgv_.CurrentRow.Cells[cell.TargetNameCol]);
            }
        }

        #endregion

        /// <summary>
        /// Entering the expanded text box binds the WinCCFlex toolbar to it, and leaving sets the
        /// binding to null, which disables the buttons.
        /// </summary>
        private void HandleExpandedTextBoxEnter(object sender, EventArgs e)
        {
            UpdateWinCCFlexBindings(sender as TETextBox);
        }


        private void HandleExpandedTextBoxLeave(object sender, EventArgs e)
        {
            UpdateWinCCFlexBindings(null);
        }


        /// <summary>
        /// Sets a value indicating whether the window operates on short (subtitle) mode, or on long (text page) mode.
        /// </summary>
        /// <value>The operating mode.</value>
        public EditContext editContext {
            // Setter only: it stores the mode and passes it on to dgvS_.
            set { _editContext = value;
                this.dgvS_.editContext = value; }
        }

        /// <summary>
        /// Notifies that the edit context has changed.
        /// </summary>
        protected void onEditContextChanged() {
            // A change of edit context is reported as TRANSWND_HTML_WARNING with no payload.
            Notify(WindowInfo.TRANSWND_HTML_WARNING, null);
        }

        private void handleDGVEditContextChanged(object o, EventArgs ea) {
          this.onEditContextChanged(); 
        }

        /// <summary>
        /// The clicked item's Name is the key into blockDict, so every menu item has to be named
        /// after its registered operation.
        /// </summary>
        private void HandleClickBulkOP(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            blockDict[menuItem.Name].Start();
        }

        /// <summary>
        /// Saves the row ID and cell position, commits edits, disables the window, and waits for
        /// queued writes before running the filter. The cache-change handler runs only when the
        /// filter was not aborted.
        /// </summary>
        public void HandleClickBulkFilter(object sender, EventArgs e)
        {
            var rowId = CurrentID;
            Point cellPos = dgv_.CurrentCell != null ? dgv_.CurrentCellAddress : new Point(0, 0);
            var item = sender as ToolStripItem;
            IBulkFilterDelegate filter = filterDict[item.Name] as IBulkFilterDelegate;
            dgv_.SuspendLayout();
            dgv_.EndEdit();
            TopLevelControl.Cursor = Cursors.WaitCursor;
            TopLevelControl.Enabled = false;
            jobListWriteTrn.WaitForAll();
            bool wasAborted = filter.Start();
            if (!wasAborted)
                hTrnCacheChg();
            TopLevelControl.Enabled = true;
            TopLevelControl.Cursor = Cursors.Default;
            dgv_.ResumeLayout();

#region reenter_cell   // Reenter last cell, if it still exists.
            // Clears the current cell, then finds the old row again by ID in the filtered cache.
            // If the row was filtered out, or there was no valid ID, row 0 is used in the same
            // column, and the cell is set only if it is visible.
            dgv_.CurrentCell = null;
            if (dgv_.RowCount > 0)
            {
                int rowIndex = -1;
                if (rowId > int.MinValue) // if we had a good row id
                    rowIndex = ChcTrn_.GetRowIndex(rowId);
                if (rowIndex == -1)
                    rowIndex = 0;
                if (rowIndex != -1 && dgv_[cellPos.X, rowIndex].Visible)
                    dgv_.CurrentCell = dgv_[cellPos.X, rowIndex];
            }
            else // empty DGV
            {
                // When the grid is empty, the current-cell-changed handler is called directly so
                // dependent UI shows that nothing is selected.
                HandleGridTranslationsCurrentCellChanged(null, EventArgs.Empty);
            }
#endregion
            // The filter's bit is added to FiltersRun whether or not the filter was aborted.
            FiltersRun |= filter.bit;
            Notify(WindowInfo.TRANSWND_FILTERS_CHANGED_STATUS, ChcTrn_.HasFilters);
            TopLevelControl.Cursor = Cursors.Default;
        }

        public void HandleClickViewRemoveColumnFilter()
        {
            // With no current cell, all filters are cleared. Otherwise only the filter on the
            // current cell's column is removed.
            if (dgv_.CurrentCell == null)
            {
                ChcTrn_.ClearFilters();
                Notify(WindowInfo.TRANSWND_FILTERS_CHANGED_STATUS, ChcTrn_.HasFilters);
                return;
            }

            Point pointPos = dgv_.CurrentCellAddress;
            int id = CurrentID;
            string column = dgv_.CurrentCell.OwningColumn.Name;
            dgv_.CurrentCell = null;
            ChcTrn_.RemoveFilter(column);
            // The old row is found again by ID, with row 0 as the fallback. Math.Max keeps the
            // column index from going below 0.
            if (id > int.MinValue) // if we had a good row id
                pointPos.Y = ChcTrn_.GetRowIndex(id);
            if (pointPos.Y == -1)
                pointPos.Y = 0;
            dgv_.CurrentCell = dgv_[Math.Max(pointPos.X, 0), pointPos.Y];
            Notify(WindowInfo.TRANSWND_FILTERS_CHANGED_STATUS, ChcTrn_.HasFilters);
        }

        #region Methods

        /// <summary>
        /// Updates the state of the WinCCFlex buttons to reflect those of the provided TETextBox.
        /// </summary>
        /// <param name="textbox">TETextbox.</param>
        public void UpdateWinCCFlexBindings(TETextBox textbox)
        {
            // The toolbar is always rebound, even to null. Its buttons are enabled only for a
            // writable text box whose content type is strict XML.
            tsWinCCFlex.TextBox = textbox;
            if (textbox != null)
            {
                SetWinCCFlexToolstripButtonsEnabled((!textbox.ReadOnly) &&
                                                    textbox.ContentType.IsXMLStrict());
            }
            else
            {
                SetWinCCFlexToolstripButtonsEnabled(false);
            }
        }
        #endregion

        #region Qadpter

        /// <summary>
        /// Maps each top-level menu item to its entries. Edit gets separators, the two font items
        /// and the plugin group's entries; the plugin group also supplies the filter and format
        /// menus. View combines opView's entries with the opQS entry.
        /// </summary>
        public override Dictionary<ToolStripItem, List<MenuItemEntry>> GetMenu() {
            Dictionary<ToolStripItem, List<MenuItemEntry>> menuItemsToRet = new Dictionary<ToolStripItem, List<MenuItemEntry>>();
            ToolStripMenuItem mnuEdit = new ToolStripMenuItem(ExLngTxts.ExlngDefTxt("frmMain.mnuEdit"))
            {
              Name = "mnuEdit"
            };
            List<MenuItemEntry> EditItems = new List<MenuItemEntry> {
                new MenuItemEntry(-1, new ToolStripSeparator(),                           MenuEntry.All),
                new MenuItemEntry(-1, this.mnuEditChangeFonts,                            MenuEntry.All),
                new MenuItemEntry(-1, this.mnuEditFontsCopy,                              MenuEntry.All),
                this.masterMenuPlugin.opGroupEditText.CreateMenuItemEntry(),
                new MenuItemEntry(-1, new ToolStripSeparator(),                           new MenuEntry(false, false, false, false, true)),
                this.masterMenuPlugin.opEditState.CreateMenuItemEntry(),
                this.masterMenuPlugin.opSetFlags.CreateMenuItemEntry(),
                this.masterMenuPlugin.opClearFlags.CreateMenuItemEntry(),
                new MenuItemEntry(-1, new ToolStripSeparator(),                           MenuEntry.All)
            };
            menuItemsToRet.Add(mnuEdit, EditItems);
            menuItemsToRet.Add(this.masterMenuPlugin.opFilterText.MenuItem, this.masterMenuPlugin.opFilterText.MenuEntrys);

            ToolStripMenuItem mnuView = new ToolStripMenuItem(ExLngTxts.ExlngDefTxt("frmMain.mnuView")); 
            mnuView.Name = "mnuView";
            EditItems = new List<MenuItemEntry>();
            EditItems.AddRange(this.masterMenuPlugin.opView.MenuEntrys);
            EditItems.Add(this.masterMenuPlugin.opQS.CreateMenuItemEntry());
            menuItemsToRet.Add(mnuView, EditItems);

            menuItemsToRet.Add(this.masterMenuPlugin.opFormats.MenuItem, this.masterMenuPlugin.opFormats.MenuEntrys);
            return menuItemsToRet;
        }

        /// <summary>
        /// Returns the WinCCFlex toolbar and the plugin group's toolbar.
        /// </summary>
        public override List<ToolStrip> GetToolStripMenus() {
            return new List<ToolStrip> {
                this.tsWinCCFlex,
                this.masterMenuPlugin.tsfg.ToolStrip
            };
        }

        /////////////////////////////////////////////////////////////////
        /// <summary>
        /// called by UpdateMenuStates()
        /// </summary>
        /// <param name="dss"></param>
        public void UpdateToolStripStates(DSSignature dss)
        {
            // The WinCCFlex toolbar is shown only when the data source can hold WCC tags.
            tsWinCCFlex.Visible = dss.CanWCCTag;
        }

        /////////////////////////////////////////////////////////////////////

        /// <summary>
        /// update the dependent behavior .. based on DataSource
        /// </summary>
        public override void UpdateMenuStates(DSSignature dss, Telvinia.UIForms.TE.Window w)
        {
            // HasSpellcheck is written into dss before the plugin group's update, so the plugins
            // see the grid's current spell-check ability.
            UpdateToolStripStates(dss);
            dss.HasSpellcheck = this.dgvS_.CanSpellCheck;
            this.masterMenuPlugin.update(dss, w);

#region Set menu item states
            // The font items are shown when FontMenusVisible is set, and enabled only when
            // translations are also writable.
            mnuEditFontsCopy.Available = mnuEditChangeFonts.Available = dss.FontMenusVisible;
            mnuEditFontsCopy.Enabled = mnuEditChangeFonts.Enabled = dss.FontMenusVisible && dss.CanTransWrite;
            mnuEditTexts.Available = dss.Exists;
            mnuEditTexts.Enabled = dss.Exists;

            if (hasDS)
            {
                // The edit-state context menu needs IsPGSQL_or_IsDCCXML and the right to write
                // text state. Each child item, looked up by its EditState name, is enabled by
                // IsSupportedEditState, independently of the parent.
                mnuContextEditState.Enabled = dss.IsPGSQL_or_IsDCCXML && Rights.CanWriteTextState;
                foreach (EditState i in (Enum.GetValues(typeof(EditState)) as IEnumerable<EditState>))
                {
                    if (mnuContextEditState.Items.ContainsKey(i.ToString()))
                        mnuContextEditState.Items[i.ToString()].Enabled = dss.IsPGSQL_or_IsDCCXML &&
                                                                          Rights.IsSupportedEditState(i);
                }
            }  
#endregion
        }
        #endregion Qadpter
    }
 }
