/*
 * Reacts to window notifications by their WindowInfo kind, for the translation grid dgv_ and its
 * editor. When a data source opens, it builds a new translation row cache, creates columns, sets
 * the row count and hooks cache, data and database events, in that order. Setting changes,
 * language or column changes and rights changes refresh completion, spell check, row heights,
 * menus and highlighting. Text from other windows or from assertion calls goes into the target
 * cell's editing control, followed by the same value-changed handler as typing. MarksDocAt reads
 * term marks for a row and column from the filtered cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.DataSource;
using Telvinia.Component;
using Telvinia.UIForms;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;
using Telvinia.TE.Ops;


using Document = Telvinia.Data.RalroRix.Document;

namespace Telvinia.TE.Client
{
    public partial class WindowTranslation : WinTrnTMBase, IDocumentCallbacks, IBulkDelegateCallbackSource
    {
        /// <summary>
        /// Each case returns directly, and kinds not listed here do nothing. The layout of data
        /// depends on the kind: a bool, a List of DataRow, a string plus TEContentType, a text, a
        /// Point, or a row id plus a column index.
        /// </summary>
        public override void Update(string name, WindowInfo info, params object[] data)
        {
            switch (info)
            {
                case WindowInfo.AppSettingsFieldColor:
                    dgv_.Refresh();
                    return;

                case WindowInfo.ProfileEdited:
                case WindowInfo.ProfileDeleted:
                    rebindCompletion();
                    return;

                case WindowInfo.TranslationRowUpdated:
                    rebindCompletion();
                    // data[0] must be a boxed bool or the cast throws. The grid is only
                    // invalidated when that flag is true or AutoInvalidateTermi is set.
                    if (!(bool)data[0] && !UserSet.AutoInvalidateTermi)
                        return;

                    dgv_.Invalidate();
                    return;


                case WindowInfo.UserSettingsChanged:
                    // bool.Parse throws on any text other than true or false, ignoring case.
                    // Completion is bound or released only when the setting differs from
                    // doAutoComplete and a data source is open, but doAutoComplete is always
                    // updated, so a data source opened later follows the new value.
                    var autoCompletionEnabled = bool.Parse(UserSet.AutoCompletionEnabled);
                    if (!autoCompletionEnabled && doAutoComplete && hasDS)
                        releaseCompletion();
                    if (autoCompletionEnabled && !doAutoComplete && hasDS)
                        bindCompletion();
                    doAutoComplete = autoCompletionEnabled;
                    // UserSettingsChanged is indexed by setting name.
                    // ClearUserSettingsChangedStatus at the end resets the flags, so each change
                    // is handled by only one notification.
                    if (UserSettingsChanged[nameof(UserSet.TermMatchOption)])
                    {
                        Session_.CacheTrnTrmMarkAsync.TermCheckMode = (TermCheckMode)System.Convert.ToInt32(UserSet.TermMatchOption);
                    }

                    if (UserSettingsChanged[nameof(UserSet.AutoRowHeight)])
                    {
                        // When automatic row height is switched on, the heights are recomputed at
                        // once, because edits made while it was off did not adjust them.
                        if (!UserSet.AutoRowHeight)
                            dgv_.CellValueChanged -= HandleGridTranslationsCellValueChanged;
                        else
                        {
                            dgv_.CellValueChanged += HandleGridTranslationsCellValueChanged;
                            UpdateRowHeights();
                        }
                    }

                    if (UserSettingsChanged[nameof(UserSet.HighlightColor)])
                    {
                        // The colour goes to the grid state and, if a TETextBoxEditingControl is
                        // showing, to that editor as well.
                        dgvS_.errorColor = UserSet.HighlightColor;
                        if (dgv_.EditingControl is TETextBoxEditingControl)
                            (dgv_.EditingControl as TETextBoxEditingControl).HighlightBackColor = UserSet.HighlightColor;
                        if (HLLength) // technically if highlightcolor has changed, but if highlightlength is false, we'd just be redrawing for nothing
                            dgv_.Invalidate(true);
                    }

                    // The setting only applies when the grid has a column named "compressed".
                    if (UserSettingsChanged[nameof(UserSet.ShowCompressedNumbers)] && dgv_.Columns.Contains("compressed"))
                        dgv_.Columns["compressed"].Visible = UserSet.ShowCompressedNumbers;

                    if (UserSettingsChanged[nameof(UserSet.SpellCheckDictionaryPath)] && hasDS) // the dictionaries of the new folder check the open file
                    {
                        ReloadSpellCheck((TETextBoxColumn)colTgt, TgtCul);
                        dgvS_.RecheckAll();
                    }

                    ClearUserSettingsChangedStatus();
                    return;

                case WindowInfo.OnEndOpeningDataSource:
                case WindowInfo.WindowAdd:

                    // Completion is released first so it never stays bound to the previous data
                    // source. With no data source, the editor cell and internal state are reset
                    // and nothing else is set up.
                    releaseCompletion();

                    if (!hasDS)
                    {
                        cell = null;
                        ResetInternals();
                        return;
                    }

                    FiltersRun = 0;

					var canReadTranslations = Rights.CanReadTranslation;
                    // Without read rights the grid is hidden, but the cache and columns are still
                    // built.
                    dgv_.Visible = canReadTranslations;

                    UpdateMenuStates(new DSSignature(Session_, DS_), this);

                    //suspend layout to avoid pain
                    dgv_.SuspendLayout();

                    // The cache takes every translation (ps: null) keyed by "id". The filter
                    // lambda reads AddAutoFilterNonExt each time it is called, so a later change
                    // to that setting needs no rebuild.
                    Session_.CacheTrn
                            = new DataRowCacheTrn(
                                    table: DS_.GetTranslations(ps: null),
                                    cds: DS_.GetTranslationColumns(),
                                    rowkey: "id",
                                    gDynFilter: () => UserSet.AddAutoFilterNonExt,
                                    showuntranslatable: Ini_.Display.EDITHIDDEN
                            );

                    ChcTrn_.CacheChanged += hTrnCacheChg;

                    CreateTranslationColumns();

                    // The row count comes from the filtered cache after the columns exist.
                    // UpdateTranslationRows and MarksDocAt map grid rows to cache rows through
                    // filtered indices.
                    dgv_.RowCount = ChcTrn_.RowCntFiltered;

                    if (UserSet.AutoRowHeight)
                        UpdateRowHeights();

                    // The handler is removed while the toolstrip is still visible from the
                    // previous source, and added back only if the new source supports WinCC tags.
                    // Example: previous visible, new supported, gives a removal then an addition,
                    // so one subscription remains.
                    if (tsWinCCFlex.Visible)
                        dgv_.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(HandleGridTranslationsEditingControlShowing);

                    tsWinCCFlex.Visible = DS_.SupportsWinCCTags;
                    SetWinCCFlexToolstripButtonsEnabled(false);

                    if (tsWinCCFlex.Visible)
                        dgv_.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(HandleGridTranslationsEditingControlShowing);

                    dgvS_.sessionCompareLines = Ini_.Display.COMPAREBYLINES;
                    dgvS_.RecheckAll();

                    // The database update event is hooked only when the session's data source is a
                    // DSDBIF.
                    if (Session_.DS is DSDBIF)
                        DB_.evDataUpdate += HandleUpdateData;

                    DS_.DataChanged += HandleDataChanged;

                    dgv_.ResumeLayout();

                    // The current cell is set after ResumeLayout, to the first cell on screen.
                    dgv_.CurrentCell = dgv_.FirstDisplayedCell;

                    if (doAutoComplete)
                        bindCompletion();

                    return;

                case WindowInfo.EReloadTranslations: // Project › Properties changed languages, fonts or dictionaries
                case WindowInfo.LanguageSwitched:
                {
                    // A pending edit is discarded before the columns it belongs to are rebuilt.
                    dgv_.CancelEdit();

                    TopLevelControl.Cursor = Cursors.WaitCursor;

                    //suspend layout to avoid pain
                    dgv_.SuspendLayout();

                    ChcTrn_.ShowUntranslatable = Ini_.Display.EDITHIDDEN;

                    // The order matters here: columns, then row heights, then the spell check for
                    // the new target culture, then the editor layout and the current cell, and
                    // finally a recheck of all rows.
                    CreateTranslationColumns();

                    UpdateRowHeights();
    
                    ReloadSpellCheck((TETextBoxColumn)colTgt, TgtCul);

                    cell.CreateFromLayout(expCllLayout); // the editor checks with the spell check just made

                    hTrnCacheChg(); // the current cell set anew goes into the editor, from the target column just laid out

                    dgvS_.sessionCompareLines = Ini_.Display.COMPAREBYLINES;
                    dgvS_.RecheckAll();
                    TopLevelControl.Cursor = Cursors.Default;

                    dgv_.ResumeLayout();
                }

                return;

                case WindowInfo.substitute: // a suggestion taken in the auto-translation window
                case WindowInfo.TargetSuggestion: // a match taken in the TM context window
                case WindowInfo.RevContextSelected: // an old text taken in the revisions window
                case WindowInfo.ALAssertCellSetValue:
                {
                    var value = (string)data[0];
                    var type = (TEContentType)data[1];
                    // A current cell that is not a TETextBoxCell ignores the value. The text
                    // always goes to the target text column (TgtCul.ColNameText) of the current
                    // row, even when the source column is current.
                    if (!(dgv_.CurrentCell is TETextBoxCell curTextCell))
                        return;
                    var tbc = dgv_[TgtCul.ColNameText, curTextCell.RowIndex] as TETextBoxCell;
                    if (!tbc.IsInEditMode)
                    {
                        dgv_.CurrentCell = tbc;
                        // If the grid refuses to enter edit mode, the value is dropped.
                        if (!dgv_.BeginEdit(false))
                            return;
                    }
                    var tb = (TETextBoxEditingControl)dgv_.EditingControl;
                    // When the content types match, the raw value is parsed into a document and
                    // merged at position 0,0 after a full clear. Otherwise its tags are converted
                    // first and it is inserted as text.
                    if (tb.Document.ContentType == type)
                    {
                        var doc = Telvinia.Data.RalroRix.ExTEContentType.GetParser(type).RawToDoc(value);
                        tb.Document.Clear();
                        tb.Document.Merge(doc, DocPosFac.Create(0, 0), true);
                    }
                    else
                    {
                        tb.Document.ClearText();
                        ExDocumentIFTxt.Insert(tb.Document, 0, 0, StringOpsXML.TagNatToTelviniaTT(type, value));
                    }
                    // The handler is called directly so the change is handled like a typed one.
                    HandleGridTranslationsCellValueChanged(this, new DataGridViewCellEventArgs(tbc.ColumnIndex, tbc.RowIndex));
                }
                return;

                case WindowInfo.ALAssertCellInsertText:
                    var itext = data[0].ToString();
                    var none = !dgv_.IsCurrentCellInEditMode;
                    if (!(dgv_.CurrentCell is TETextBoxCell cur))
                        return;
                    if (cur.IsReadOnly)
                        return;
                    if (!cur.IsInEditMode)
                        if (!dgv_.BeginEdit(false))
                            return;
                    var tbx = (TETextBoxEditingControl)dgv_.EditingControl;
                    DocPosAbs cpos;
                    if (none)
                        cpos = DocPosFac.Create(tbx.Document.LineCount - 1, ExDocumentIFLine.GetLineLength(tbx.Document, tbx.Document.LineCount - 1));
                    else
                    {
                        // In an open editor, a selection is replaced starting at its start;
                        // otherwise the text goes in at the caret.
                        if (tbx.Document.HasSelected)
                        {
                            cpos = tbx.Document.SelectionStart;
                            ExDocumentIFTxt.RemoveSelection(tbx.Document);
                        }
                        else
                            cpos = tbx.CaretPosition;
                    }
                    ExDocumentIFTxt.Insert(tbx.Document, cpos, itext);
                    // The inserted text is selected, with its end on the same line as cpos, at
                    // cpos.Column plus the text length.
                    tbx.Select(cpos, DocPosFac.Create(cpos.Line, cpos.Column + itext.Length));
                    HandleGridTranslationsCellValueChanged(this, new DataGridViewCellEventArgs(dgv_.CurrentCell.ColumnIndex, dgv_.CurrentCell.RowIndex));
                    return;

                case WindowInfo.ALAssertCellEndEdit:
                    dgv_.EndEdit();
                    return;

                case WindowInfo.ALAssertDisableGridSelection:
                    dgv_.CancelEdit();
                    // The current cell is remembered so that ALAssertEnableGridSelection can
                    // restore it.
                    curcellpos_ = dgv_.CurrentCell;
                    dgv_.CurrentCell = null;
                    return;

                case WindowInfo.ALAssertEnableGridSelection:
                    // Any exception while restoring, for example because the cell has left the
                    // grid, is swallowed.
                    try { dgv_.CurrentCell = curcellpos_; }
                    catch (Exception) { }
                    return;

                case WindowInfo.ALAssertGotoTranslation:
                    {
                        // A single Point gives column X and row Y, and is ignored when it is out
                        // of range or the cell is hidden.
                        if (data.Length == 1 && data[0].GetType() == typeof(Point))
                        {
                            var p = (Point)data[0];
                            if (p.X < 0 || p.X >= dgv_.ColumnCount || p.Y < 0 || p.Y >= dgv_.RowCount) return;
                            if (!dgv_[p.X, p.Y].Visible)
                                return;
                            dgv_.CurrentCell = dgv_[p.X, p.Y];
                        }
                        else if (data.Length == 2)
                        {
                            var rowid = data[0];
                            var column = (int)data[1];
                            // The scan uses object.Equals, so the id must match in value and boxed
                            // type. The first matching row wins, and if nothing matches the
                            // current cell is unchanged.
                            for (int i = 0; i < dgv_.Rows.Count; i++)
                            {
                                if (Equals(dgv_.Rows.SharedRow(i).Cells["id"].Value, rowid))
                                {
                                    dgv_.CurrentCell = dgv_[column, i];
                                    break;
                                }
                            }
                        }
                        else
                            return; // we don't know what to do
                    }
                    return;

                case WindowInfo.ExpandChanged: // the expanded editor was set up (empty) for the document window activated
                    if (Type.GetType("Mono.Runtime") != null && cell?.Parent != null) // Mono, no focus hook (frmMain sends the activation): it shows this grid's current cell before anything validates it
                        HandleGridTranslationsCurrentCellChanged(null, EventArgs.Empty);
                    return;

                case WindowInfo.WindowsDestroyContent: // the data source closes: the own words are kept
                    SaveSpellCheck();
                    jobListWriteTrn.WaitForAll(); // the pending writes go to the data source still open; then its rows leave the grid
                    // The grid is emptied only after all pending translation writes have finished.
                    dgv_.RowCount = 0;
                    return;

                // The heights, the editor contents, the spell check and the checks all follow the
                // new column set.
                case WindowInfo.ColumnsChanged:
                    UpdateRowHeights();
                    hTrnCacheChg();
                    ReloadSpellCheck((TETextBoxColumn)colTgt, TgtCul);
                    dgvS_.RecheckAll();
                    dgv_.Invalidate();
                    return;

                case WindowInfo.RightsChanged:
                    UpdateMenuStates();
                    return;

                case WindowInfo.RightsReloaded:
                    // data may be null. Visibility is recomputed only when data[0] is this window,
                    // while menu states are always updated.
                    if (data != null && data[0] == this)
                        dgv_.Visible = Rights.CanReadTranslation;
                    UpdateMenuStates();
                    return;

                case WindowInfo.UpdateTranslationRows:
                    // The current cell is kept across the row count change and refresh, and
                    // restored only if its row index is still valid.
                    var current = dgv_.CurrentCell;
                    foreach (var row in data[0] as List<DataRow>)
                        UpdateRowHeight(ChcTrn_.GetRowIndexFlt(row));
                    dgv_.RowCount = ChcTrn_.RowCntFiltered;
                    dgv_.Refresh();
                    if (current != null && current.RowIndex >= 0)
                        dgv_.CurrentCell = current;
                    return;
            }
        }

        /// <summary>look up the marksdoc for column col of visible row rowid at the moment</summary>
        /// <remarks>void | this == null | hasTrm == false | rowid out of range | data(rowid, TableTranslation.Col.MarksPairs) == null</remarks>
        private MarksDoc MarksDocAt(RowCol rc)
        {
            // Without terms there are no marks, so the result is null.
            if (!hasTrm)
                return null;

            // A missing cache or a row outside the filtered range gives null rather than an
            // exception.
            var trn = ChcTrn_?.getRowFilteredSafe(rc.row);
            var marks = trn == null ? null : trn.getMarks();


            // The marks are indexed by grid column.
            return marks == null ? null : marks[rc.col];
        }
    }
}
