/*
 * Holds the translation window's fields and the runtime wiring of the grid dgv_: keyboard
 * shortcuts for edit state and flags, bulk-translation callbacks, context-menu placement,
 * autocompletion, and term-mark updates. Autocompletion has an order to it. bindCompletion builds
 * a provider and wrapper and subscribes to EditingControlShowing, and the first rich editor shown
 * attaches the wrapper and unsubscribes. releaseCompletion undoes all of it. Term marks are
 * refreshed per row on row enter or end of edit through a job queue, and results come back in
 * hTermMarkUpdate, which maps the row ID to its filtered index before repainting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.AutoCompletion;
using Telvinia.AutoCompletionImp;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.UIForms;
using static Telvinia.Component.ExTEMessageBoxIF;

namespace Telvinia.TE.Client
{
    public partial class WindowTranslation : WinTrnTMBase, IDocumentCallbacks, IBulkDelegateCallbackSource
    {
        #region Properties

        protected TranslationWindowCompletionProvider _complProvider;
        private IControlWrapper _complWrapper;
        private readonly Form _mainForm;
        private FilterBits FiltersRun;
        private SortOrderEnum curSrtDir;
        private DataGridViewColumn[] colSrcs;

        private DataGridViewColumn colTgt;
        private DataGridViewCell curcellpos_ = null;

        private bool lockcolumnwidthsave;

        #region Plugin

        private TranslationWindowBulkDelegateGroup masterMenuPlugin;
        #endregion

        #region Uitlities

        private ToolStripMenuItem mnuEditChangeFonts;
        private ToolStripMenuItem mnuEditFontsCopy;
        private ToolStripMenuItem mnuFormatContext;
        private ToolStripMenuItem mnuEditTexts;
        private WinCCFlexToolbar tsWinCCFlex;
        private readonly ContextMenuStrip mnuContextEditState, mnuContextCustomFlag;

        #endregion

        private JobListWriteTrn jobListWriteTrn;
        private EditContext _editContext;
        protected DataGridViewColumn _lastTextSearchColumn;
        private ExpandedCell cell;

        #endregion
        protected override void Dispose(bool disposing)
        {
            // Both job lists are waited on before base disposal, whether or not disposing is true.
            jobListWriteTrn.waitForClose();
            JobListUpdTermMark.waitForClose();
            base.Dispose(disposing);
        }

        #region called Eventhandlers
        #endregion

        protected DataGridView.HitTestInfo contextmenuHitTestInfo = null;
        protected Point contextmenuHitTestCoordinates;


        private bool HandleKeyCmdPressed(Keys k)
        {
            if (dgv_ != null && dgv_.CurrentCell != null)
            {
                // The numeric key code is used for the digit check below. Modifier keys are high
                // bits in Keys, so Shift+1 is far above 53 and does not count as a digit.
                int kActual = (int)k;

                // F12 deletes the current row's bare-copy source, then rechecks and repaints the
                // row. It does not return true, so the key continues to the checks below and to
                // the base handler.
                if (k == Keys.F12)
                {
                    var dgvRow = dgv_.Rows[dgv_.CurrentCell.RowIndex];
                    var sourceRow = ChcTrn_.getRowFiltered(dgvRow.Index);
                    new BareCopySource().rowDel(sourceRow, this);
                    dgvS_.RecheckRow(dgvRow);
                    dgv_.InvalidateRow(dgvRow.Index);
                }
                if (dgv_.CurrentCell.OwningColumn.Name.ToLower().StartsWith("editstate|"))
                {
                    // In an edit-state column, a key that maps to an edit state sets that state
                    // for the row and is consumed.
                    var (test, newstate) = k.KeyToEditState();
                    if (test)
                    {
                        SetEditState(newstate);
                        dgv_.InvalidateCell(dgv_.CurrentCell);
                        return true;
                    }
                }

                // Digit keys 0 to 5 (codes 48 to 53) in a custom-flags column toggle flag index
                // kActual - 48. For example, key 3 (code 51) toggles flag 3.
                if (dgv_.CurrentCell.OwningColumn.Name.ToLower().StartsWith("customflags|") && kActual > 47 && kActual < 54)
                {
                    ToggleFlag(kActual - 48);
                    dgv_.InvalidateCell(dgv_.CurrentCell);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The window's own shortcuts are tried first, and a handled key never reaches the base
        /// command processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) { return HandleKeyCmdPressed(keyData) || base.ProcessCmdKey(ref msg, keyData); }

        #region Creation of Event Handlers

        #endregion

        #region BulkTranslation and Sources

        /// <summary>
        /// Each read builds a new callback object that is wired to this window's cursor,
        /// cache-change suspension, notifications, cache, grid and spell check.
        /// </summary>
        public BulkDelegateCallBacksBase Callback => createBlockParams();
        private BulkDelegateCallBacksBase createBlockParams()
        {
            (DataGridViewColumn colSrc, DataGridViewColumn colBla) = (colSrcs[0], null);
            if (colSrcs.Length > 1)
            {
                var swap = DS_.CulCol.SecondSourceCulture.ColNameText.Equals(colSrcs[0].Name);
                colBla = colSrcs[swap ? 1 : 0];
                colSrc = colSrcs[swap ? 0 : 1];
            }
            var blockpara = new BulkDelegateCallBacksUI(Session_, TM)
            {
                hSetCursor = c => { Cursor = c; },
                hSuspChg = (b) => { SuspendCacheChanged = b; },
                hNotify = (WindowInfo n, object[] os) => { Notify(n, os); },
                updateAutoTranslationTotalCharacters = updateAutoTranslationTotalCharacters,
                Cache = ChcTrn_,
                dgv = dgvS_,
                Spellcheck = SpellCheck,
            };
            return blockpara;
        }
        #endregion
        #region highlight blanks

        /// <summary>
        /// All five display checks follow the single showBlanks setting.
        /// </summary>
        public bool maskBlanks() { return Ini_.Display.showBlanks; }
        public bool maskLineFeeds() { return Ini_.Display.showBlanks; }
        public bool maskTabs() { return Ini_.Display.showBlanks; }
        public bool maskDirectional() { return Ini_.Display.showBlanks; }
        public bool showLineExceeded() { return Ini_.Display.showBlanks; }
        #endregion

        #region context-menu mouse events

        // setup mouse event handlers for cell
        private void ShowContextMenuOnHandleMouseClick(object o, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            // The hit test is refreshed from the click position, and only a click on a cell that
            // is not being edited opens the grid's context menu. Editors get their own handler.
            updateHittest();
            if (contextmenuHitTestInfo.Type != DataGridViewHitTestType.Cell) return;
            var hitDVG = dgv_.Rows[contextmenuHitTestInfo.RowIndex].Cells[contextmenuHitTestInfo.ColumnIndex];
            if (!hitDVG.IsInEditMode)
            {
                var p = getContextMenuLocation(PointToScreen(contextmenuHitTestCoordinates), hitDVG);
                _contextMenu.Show(dgv_, (o as Control).PointToClient(p));
            }
        }

        /// <summary>
        /// Moves the menu to just below the text line that was clicked. Example: with a font height
        /// of 13, the line height is 15. With scrollDelta 0 and a click 20 pixels below the cell
        /// top, (20 / 15 + 1) * 15 gives 30, so y is the cell top plus 30, and the menu opens at X
        /// + 20, y + 8. If the column has no default font, the point is returned unchanged.
        /// </summary>
        private Point getContextMenuLocation(Point p, DataGridViewCell cell, int scrollDelta = 0)
        {
            var rect = (dgv_ as Control).RectangleToScreen(dgv_.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, true));
            var font = dgv_.Columns[cell.ColumnIndex].DefaultCellStyle.Font;
            if (font == null) return p;
            var lineHeight = font.Height + 2;
            var cellMargin = scrollDelta % lineHeight;
            var y = rect.Top + (((p.Y - rect.Top + cellMargin) / lineHeight + 1) * lineHeight) - cellMargin;
            return new System.Drawing.Point(p.X + 20, y + 8);
        }

        private void AttachMouseHandlerToEditingControlOnShow(object sender, DataGridViewEditingControlShowingEventArgs csea)
        {
            var c = csea.Control;
            if (c is TETextBoxEditingControl test)
            {
                // Only the Leave subscription is inside the lambda. The click handler is attached
                // each time a rich editor is shown and detached when the editor loses focus.
                test.Leave += (o, e) => test.TextArea.MouseClick -= this.HandleEditingControlMouseEvent; test.TextArea.MouseClick += this.HandleEditingControlMouseEvent;
            }
        }

        private void HandleEditingControlMouseEvent(object o, MouseEventArgs e)
        {
            // Right clicks in the editor's text area open the same context menu at a position that
            // the text area works out.
            if (e.Button != MouseButtons.Right) return;
            var te = o as TextArea;
            var p = te.PointToScreen(e.Location);
            var ptC = te.getDesiredContextMenuLocation(p, Size.Empty);
            _contextMenu.Show(ptC.X, ptC.Y);
        }

        #endregion

        #region context-menu setup and additional functionas

        public bool doAutoComplete { get; protected set; }
        private void CompletionErrorHandler(object sender, CompletionErrorEventArgs args)
        {
            // Completion is released first. If the user answers yes, the auto-completion setting
            // is written as the string "True". On no, completion is bound again when
            // doAutoComplete is set. The error is logged in both cases.
            releaseCompletion();
            if (ActiveUIFB.ShowYesNo("errorAutoCompletion.generic.title", "errorAutoCompletion.generic.text"))
            {
                UserSet.AutoCompletionEnabled = bool.TrueString;
            }
            else
            {
                if (doAutoComplete)
                {
                    bindCompletion();
                }
            }
            ErrorManager.Write("unknonw Error in AutoCompletion", ErrorType.ERROR_WARNING);
        }

        private void ImplementCompletionOnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The wrapper is attached only once, to the first rich editor shown while it has no
            // control. The handler then unsubscribes itself.
            if (e.Control is TETextBoxEditingControl && _complWrapper != null && _complWrapper.Control == null)
            {
                _complWrapper.Control = (dgv_.EditingControl as TETextBoxEditingControl).TextArea as TextArea;
                dgv_.EditingControlShowing -= ImplementCompletionOnEditingControlShowing;
            }
        }

        private void HandleCellBeginEdit(object o, EventArgs e) { dgv_.ShowCellToolTips = false; }
        private void HandleCellEndEdit(object o, EventArgs e) { dgv_.ShowCellToolTips = true; }

        /// <summary>
        /// Releasing before binding makes sure no earlier provider, wrapper or subscription is left
        /// behind.
        /// </summary>
        private void rebindCompletion()
        {
            releaseCompletion();
            if (doAutoComplete)
            {
                bindCompletion();
            }
        }

        private void bindCompletion()
        {
            // Binding needs the target column and a first source column. The target column is cast
            // to TETextBoxColumn without a check. When its template cell is read-only, the wrapper
            // gets no columns to complete in.
            if (colTgt != null && colSrcs != null && colSrcs[0] != null)
            {
                var isReadOnly = ((colTgt as TETextBoxColumn).CellTemplate as TETextBoxCell).IsReadOnly;
                var cultTrg = TEHelpers.GetCultureFromTranslationColumn(colTgt);
                var cultSrc = TEHelpers.GetCultureFromTranslationColumn(colSrcs[0]);
                _complProvider = new TranslationWindowCompletionProvider(() => Ini_.useChkCul, this, TC, ChcTrn_, cultTrg, cultSrc);
                _complWrapper = new TextAreaCompletionWrapper(_mainForm, _complProvider, _complProvider, isReadOnly ? new DataGridViewColumn[] { } : new DataGridViewColumn[] { colTgt });
                _complWrapper.Error += CompletionErrorHandler;
                dgv_.EditingControlShowing += ImplementCompletionOnEditingControlShowing;
                _complProvider.setTextSource(TC, TM, DS_.Filename);
            }
        }

        private void releaseCompletion()
        {
            // The subscription is dropped first so that no editor can attach the wrapper while it
            // is being torn down. The provider's text source is then cleared and the wrapper
            // detached from its control and error event.
            dgv_.EditingControlShowing -= ImplementCompletionOnEditingControlShowing;
            if (_complProvider != null) _complProvider.setTextSource(null, null, null);
            _complProvider = null;
            if (_complWrapper != null)
            {
                _complWrapper.Control = null;
                _complWrapper.Error -= CompletionErrorHandler;
            }
            _complWrapper = null;
        }

        #endregion

        #region helpers

        private DataGridViewColumn colSrc0 { get { return colSrcs[0]; } }
        private IntPair ColSrcTgtInd { get { return new IntPair(colSrcs[0].Index, colTgt.Index); } }

        public int colIndTgt { get { return colTgt.Index; } }
        public List<int> colIndSrcs { get { return colSrcs.Select(p => p.Index).ToList(); } }

        private bool HLLength { get { return Ini_ != null ? Ini_.Display.HIGHLIGHT : false; } }
        private int HLPerc { get { return Ini_.Display.HIGHLIGHTPERCENT; } }
        private int HLAbs { get { return Ini_.Display.HIGHLIGHTABSOLUTE; } }
        private bool HLRowwise { get { return Ini_.Display.COMPAREBYLINES; } }
        private HighlightMode HLMode { get { return Ini_.Display.HIGHLIGHTMODE; } }

        #endregion


        public bool SuspendCacheChanged { get; internal set; }
        public bool TermCheckOnEdit { get { return UserSet.TermMatchEdit; } }

        #region Term Mark

        private void updateTermOnRowEnter(object o, DataGridViewCellEventArgs e)
        {
            // In ROW mode, pending term checks are dropped and the entered row is queued with
            // priority. The previous row is repainted to remove its highlight, but only if its
            // index is still within the grid.
            if (hasSelTC && Session_.CacheTrnTrmMarkAsync.TermCheckMode == TermCheckMode.ROW)
            {
                Session_.CacheTrnTrmMarkAsync.ClearQ();
                Session_.CacheTrnTrmMarkAsync.QRowPri(e.RowIndex);
                if (prevRowIndex >= 0 && prevRowIndex < dgv_.RowCount) dgv_.InvalidateRow(prevRowIndex); //undo the highlight of the previous validation
            }
            // prevRowIndex is updated in every mode, so it always holds the last entered row.
            prevRowIndex = e.RowIndex;
        }

        private void updateTermOnEndEdit(object o, DataGridViewCellEventArgs e)
        {
            // When an edit ends, the edit context returns to its defaults and the status bar
            // maximum is cleared.
            if (_editContext != null)
            {
                _editContext.setDefaults();
                updateMaxtoStatusbar(null);
                onEditContextChanged();
            }
            // In ALL mode, or with no selected text collection, marks are not refreshed per edit.
            // Otherwise the row's marks are cleared and a refresh job is queued without blocking.
            if (Session_.CacheTrnTrmMarkAsync.TermCheckMode == TermCheckMode.ALL || !hasSelTC) return;
            dgv_.Rows[e.RowIndex].Cells["marks"].Value = null;
            JobListUpdTermMark.SyncedEnqueueNoBlock(createJobUpdTrmMrk(e.RowIndex));
        }

        private void hTermMarkUpdate(int rowID, MarksDocPairWithInds result)
        {
            // Results arrive from the job queue, and the lock serialises them. The marks are
            // stored on the data row found by ID. A repaint happens only if the row has a valid
            // index in the filtered grid, since -1 means it is filtered out.
            lock (this)
            {
                if (ChcTrn_ == null) return; //if cache has been deleted midway, exit here
                var indChache = ChcTrn_.GetRowIndexFlt(rowID);
                ExDataRow.setMarks(ChcTrn_.IDToRow(rowID), result);
                if (dgv_ != null && indChache >= 0 && indChache < dgv_.RowCount) dgv_.InvalidateRow(indChache);
            }
        }

        /// <summary>
        /// This overload runs only when term checking on edit is switched on, and it always passes
        /// isParsed as true.
        /// </summary>
        private void reCheckAndUpdateRowTextArea(int dgvrow, string translationText) { if (TermCheckOnEdit) reCheckAndUpdateRowTextArea(dgvrow, translationText, true); }
        private void reCheckAndUpdateRowTextArea(int rowi, string translationText, bool isParsed) //updates only the current row
        {
            if (Session_.CacheTrnTrmMarkAsync.TermCheckMode == TermCheckMode.ALL) return;
            // The text falls back to the stored target text and then to an empty string.
            var translationText_ = translationText ?? getTxtTgt(rowi) ?? "";
            // The synchronous recheck runs only when the current cell is in the target column and
            // the updater function returns an updater. The row is repainted either way.
            if (dgv_.CurrentCell.OwningColumn == colTgt)
            {
                var dataRow = ChcTrn_.getRowFiltered(rowi);
                var updater = cug();
                if(updater != null) ExDataRow.setMarks(dataRow, updater.RecheckRow(dataRow, translationText_, isParsed));
                dgv_.InvalidateRow(rowi);
            }
            dgv_.InvalidateRow(rowi);
        }

        /// <summary>
        /// cacheUpdaterTermMarkFunction
        /// </summary>
        private Func<CacheUpdaterTermMarkBase> cug { get; }

        #endregion
    }
}
