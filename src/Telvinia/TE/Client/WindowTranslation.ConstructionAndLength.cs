/*
 * Builds the translation editor window and measures target text against length limits. The
 * constructor starts the write worker and creates a virtual-mode grid whose cells are served from
 * the filtered rows of ChcTrn_. It then wires the grid and dgvS_ delegates and builds the
 * edit-state and custom-flag context menus. The Can* and count properties gate commands on a
 * loaded data source and on the user's rights. CheckLength compares raw target text with the
 * source or with a fixed limit. isLengthExceeded chooses between that check and per-row length
 * information, and updateMaxtoStatusbar fills _editContext with the current count and limit of the
 * current row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Telvinia.TE.DataSource;
using System.Drawing.Imaging;
using System.Data;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using Telvinia.Resources;
using static Telvinia.Resources.LanguageTexts;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using Telvinia.TE.Ops;

namespace Telvinia.TE.Client {
    /// <summary>
    /// TE editor form
    /// </summary>
    public partial class WindowTranslation : WinTrnTMBase, IDocumentCallbacks, IBulkDelegateCallbackSource {

        private readonly List<string> UnlockIdlist = new List<string>();

        /// <summary>
        /// The menu's Name doubles as the localization key: the Opening handler localizes it under
        /// "translationMenu" each time it opens.
        /// </summary>
        readonly LTRContextMenuStrip _contextMenu
            = new LTRContextMenuStrip() { Name = "translationMenu" };

        /// <summary>
        /// Index of the column sorted last, or -1 before any sort. A header click on this same
        /// column steps the sort direction; a click on another column starts again at ascending.
        /// </summary>
        int curSrtColi = -1;
        int prevRowIndex = -1;

        JobListUpdTermMark JobListUpdTermMark { get; }
            = new JobListUpdTermMark();

        readonly Dictionary<string, IBulkDelegate> blockDict = new Dictionary<string, IBulkDelegate>();
        readonly Dictionary<string, IBulkDelegate> filterDict = new Dictionary<string, IBulkDelegate>();

        public WindowTranslation(Form _mainForm, SessionIF session, Func<CacheUpdaterTermMarkBase> cug)
            : base(session, "WindowTranslation") {
            // The term-mark cache is initialised first, then hTermMarkUpdate is attached to its
            // finish event.
            this.cug = cug;

            Session_.CacheTrnTrmMarkAsync.init(Session_);
            Session_.CacheTrnTrmMarkAsync.evClcFin += hTermMarkUpdate;

            // _mainForm must be assigned before startWriteWorker, which hands it to the new
            // JobListWriteTrn. The worker must also exist before the grid asks for values, because
            // the cell-value and end-edit handlers lock on jobListWriteTrn.
            this._mainForm = _mainForm;

            startWriteWorker();

            // Initialize
            this.SuspendLayout();

            FindForm();
            // bool.Parse accepts only "True" or "False", in any letter case; any other stored
            // value throws here and the window is not built.
            doAutoComplete = bool.Parse(Session_.UserSettings.AutoCompletionEnabled);

            this.GotFocus += (o, e) => { onEditContextChanged(); };

            // The delegate reads TermMatchEdit on each call, so a change to that user setting
            // takes effect without rebuilding the grid.
            dgv_ = new SpellCheckDataGridView(MarksDocAt,
            () => { return Session_.UserSettings.TermMatchEdit; });

            // CellBeginEdit and CellEndEdit get a second handler each further down. Multicast
            // events run handlers in subscription order, so these run first.
            dgv_.CellBeginEdit += HandleCellBeginEdit;
            dgv_.CellEndEdit += HandleCellEndEdit;
            dgv_.MouseClick += ShowContextMenuOnHandleMouseClick;
            dgv_.EditingControlShowing += AttachMouseHandlerToEditingControlOnShow;

            // dgvS_ calls back into this window to re-check a row's text area and to ask whether
            // terms are checked while editing.
            dgvS_.updateTerm = reCheckAndUpdateRowTextArea;

            dgvS_.getTermCheckOnEdit = () => { return TermCheckOnEdit; };

            dgv_.RowEnter += updateTermOnRowEnter;
            dgv_.CellEndEdit += updateTermOnEndEdit;

            dgvS_.EditContextChanged += handleDGVEditContextChanged;
            dgvS_.errorColor = UserSet.HighlightColor;
            dgv_.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_.Dock = DockStyle.Fill;
            dgv_.Name = "dgvTranslation";
            dgv_.TabIndex = 0;
            base.Controls.Add(dgv_);

            // In virtual mode the grid stores no cell values. Each value is read through
            // CellValueNeeded and written through CellValuePushed against the filtered rows of
            // ChcTrn_, and row heights come through the RowHeightInfo events.
            dgv_.VirtualMode = true;
            dgv_.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#CBDCE1");
            dgv_.AutoGenerateColumns = false;
            dgv_.AllowUserToAddRows = false;
            dgv_.AllowUserToDeleteRows = false;
            dgv_.AllowDrop = true;
            dgv_.ShowCellToolTips = true;
            dgv_.ShowRowErrors = true;
            dgv_.DataError += Statics.HandleDataError;
            dgv_.CellValueNeeded += HandleGridTranslationsCellValueNeededAsync;
            dgv_.CellValuePushed += HandleGridTranslationsCellValuePushedAsync;
            dgv_.RowHeightInfoNeeded += HandleGridTranslationsRowHeightInfoNeeded;
            dgv_.RowHeightInfoPushed += HandleGridTranslationsRowHeightInfoPushed;
            dgv_.CellToolTipTextNeeded += HandleGridTranslationsCellToolTipTextNeeded;
            dgv_.NewRowNeeded += HandleGridTranslationsNewRowNeeded;
            dgv_.CancelRowEdit += HandleGridTranslationsCancelRowEdit;
            dgv_.RowValidated += HandleGridTranslationsRowValidated;
            dgv_.CellBeginEdit += HandleGridTranslationsCellBeginEdit;
            dgv_.CellEndEdit += HandleGridTranslationsCellEndEdit;
            dgv_.CurrentCellChanged += HandleGridTranslationsCurrentCellChanged;
            dgv_.CellValidating += HandleGridTranslationsCellValidating;
            dgv_.RowValidating += HandleGridTranslationsRowValidating;
            dgv_.ColumnWidthChanged += HandleGridTranslationsColumnWidthChanged;
            dgv_.ColumnHeaderMouseClick += HandleGridTranslationsColumnHeaderMouseClick;
            dgv_.CellClick += HandleGridTranslationsCellContentClick;
            dgv_.DragEnter += HandleGridTranslationDragEnter;
            dgv_.DragDrop += HandleGridTranslationDragDrop;

            // dgvS_ asks this window whether the edited text is too long and when to refresh the
            // limits shown in the status bar.
            dgvS_.isLengthExceeded = isLengthExceeded;

            dgvS_.SessionDocFormats = this;

            dgvS_.updateMaxLen = updateMaxtoStatusbar;

			// Entering any cell refreshes the count and limit for the new current row;
			// updateMaxtoStatusbar parses the target text itself when given no document.
			dgv_.CellEnter += (o, e) => {updateMaxtoStatusbar();
                                         onEditContextChanged();
            };

            CreateTranslationContextMenu();

            // Read once here, so turning AutoRowHeight on or off later does not change this
            // window's behaviour until it is rebuilt.
            if (UserSet.AutoRowHeight)
            {
                dgv_.CellValueChanged += HandleGridTranslationsCellValueChanged;
            }
            dgv_.CellFormatting += HandleGridTranslationsCellFormatting;

			CreateMenu();

            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.TabText = "TranslationWindow";
            this.Text = "TranslationWindow";

            // false ends the suspension without forcing an immediate layout pass.
            this.ResumeLayout(false);
            this.CloseButton = false;

			// Eigene ContextMenu-Strips
			this.mnuContextEditState = new System.Windows.Forms.ContextMenuStrip();
			// One item per EditState name, each with the image resource "EditState_" plus that
			// name. The item Name is the enum name itself, which hcCMEditState turns back into an
			// EditState with Enum.Parse.
			foreach (string s1 in Enum.GetNames(typeof(Telvinia.Data.Base.EditState))) {
				ToolStripMenuItem mnu2 = new System.Windows.Forms.ToolStripMenuItem(null, (Image)Resources.Resources.ResourceManager.GetObject("EditState_" + s1), this.hcCMEditState, s1);
				this.mnuContextEditState.Items.Add(mnu2);
				
			}
			DefaultTexts.LocalizeToolstrip(this.mnuContextEditState, "EditState");

			// Item names matter to hcCMFlags: "FlagImport" maps to bit 0 and "FlagN" to bit N
			// (e.g. "Flag3" gives Substring(4) = "3", so bit 3). The separator has no name and is
			// skipped when the texts are updated.
			this.mnuContextCustomFlag = new System.Windows.Forms.ContextMenuStrip();
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripMenuItem(null, Resources.Resources.CustomFlagIcon_000__full_12x12, this.hcCMFlags, "FlagImport"));
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripSeparator());
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripMenuItem(null, Resources.Resources.CustomFlagIcon_001__full_12x12, this.hcCMFlags, "Flag1"));
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripMenuItem(null, Resources.Resources.CustomFlagIcon_002__full_12x12, this.hcCMFlags, "Flag2"));
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripMenuItem(null, Resources.Resources.CustomFlagIcon_003__full_12x12, this.hcCMFlags, "Flag3"));
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripMenuItem(null, Resources.Resources.CustomFlagIcon_004__full_12x12, this.hcCMFlags, "Flag4"));
			this.mnuContextCustomFlag.Items.Add(new System.Windows.Forms.ToolStripMenuItem(null, Resources.Resources.CustomFlagIcon_005__full_12x12, this.hcCMFlags, "Flag5"));
		}

        #region Properties

        public override bool CanActivate { get { return true; } }

        /// <summary>
        /// int.MaxValue has every bit but the sign bit set, so the window reports all those
        /// context-type bits at once.
        /// </summary>
        public override ContextTypes ContextTypes { get { return (ContextTypes)int.MaxValue; } }
        /// <summary>
        /// Each command needs three things: the base class to allow it, a loaded data source, and
        /// the matching right; replace needs both read and write rights.
        /// </summary>
        public override bool CanCopy { get { return base.CanCopy && hasDS && Rights.CanReadTranslation; } }
        public override bool CanCut { get { return base.CanCut && hasDS && Rights.CanRWTrn; } }
        public override bool CanDelete { get { return base.CanDelete && hasDS && Rights.CanWriteTranslation; } }
        public override bool CanFilter { get { return base.CanFilter && hasDS && Rights.CanReadTranslation; } }
        public override bool CanPaste { get { return base.CanPaste && hasDS && Rights.CanWriteTranslation; } }
        public override bool CanPrint { get { return base.CanPrint && hasDS && Rights.CanReadTranslation; } }
        public override bool CanReplace { get { return base.CanReplace && hasDS && Rights.CanReadTranslation && Rights.CanWriteTranslation; } }
        public override bool CanSearch { get { return base.CanSearch && hasDS && Rights.CanReadTranslation; } }
         
        /// <summary>
        /// Undo and redo need write rights and an existing History; without History both report
        /// false rather than failing.
        /// </summary>
        public override bool CanUndo { get { return Rights.CanWriteTranslation && History != null && History.CanUndo; } }
        public override bool CanRedo { get { return Rights.CanWriteTranslation && History != null && History.CanRedo; } }

        /// <summary>
        /// All three counts are 0 while no data source is loaded, so callers need not test hasDS
        /// first.
        /// </summary>
        public override int RecordCount { get { return !hasDS ? 0 : ChcTrn_.RowCntFiltered; } }

        public override int TotalRecords { get { return !hasDS ? 0 : ChcTrn_.TotalLength; } }

        public override int FilterCount { get { return !hasDS ? 0 : ChcTrn_.FilterCount; } }

        #endregion

        /// <summary>
        /// Spell-check data is saved before the cache and columns are dropped. Clearing the columns
        /// also discards colTgt's place in the grid, so columns must be rebuilt before further use.
        /// </summary>
        void ResetInternals() {
            SaveSpellCheck();
            Session_.CacheTrn = null;
            dgv_.AllowUserToAddRows = false;
            dgv_.Rows.Clear();
            dgv_.Columns.Clear();
            _lastTextSearchColumn = null;
        }

        /// <summary>
        /// Re-applies texts to the toolstrip, menus and grid headers when the UI language changes.
        /// </summary>
        protected override void UpdateLanguage() {
            DefaultTexts.LocalizeToolstrip(tsWinCCFlex, Name);
            DefaultTexts.LocalizeToolstripItem(mnuEditTexts, mnuEditTexts.Name);

            masterMenuPlugin.LocalizeTexts();

            DefaultTexts.LocalizeToolstripItem(mnuFormatContext, "frmMain");

			Telvinia.Resources.LanguageTexts.DefaultTexts.LocalizeToolstrip(this.mnuContextEditState, "EditState");
            ExLngTxts.LocalizeControl(dgv_, "TrnTMGrid");
        }

        /// <summary>
        /// Only a row that the current filter shows is refreshed; a hidden row is left alone and
        /// picked up when the filter changes.
        /// </summary>
        void HandleDataChanged(int headerid, string columnname) {
            int orgColi = dgv_.Columns.IndexOf(dgv_.Columns[columnname]);
            if (ChcTrn_.isShownKey(headerid)) {
                int rowi = ChcTrn_.KeyToIndexShown(headerid);
                dgv_.UpdateCellValue(orgColi, rowi);
            }
        }

        /// <summary>
        /// Sums the source-text lengths of the rows the filter shows. With replaceTexts false, rows
        /// that already have a target text are not counted. Example: source lengths 10, 20 and 5
        /// where only the second row has a target give 15 when false and 35 when true.
        /// </summary>
        public long updateAutoTranslationTotalCharacters(bool replaceTexts) {
            long originaltextsize = 0;
            for (int index = 0; index < ChcTrn_.RowCntFiltered; index++) {
                try {
                    DataRow dataRow = ChcTrn_.getRowFiltered(index);
                    TEContentType eContentType = dataRow.getCT();
                    string strSourceText = dataRow.getTxtFT(SrcCul, eContentType);
                    string strTargetText = dataRow.getTxtTT(TgtCul, eContentType);

                    // A row whose access throws is skipped by the empty catch below and adds
                    // nothing to the total.
                    if (!replaceTexts && !strTargetText.exIsNullOrEmpty()) { continue; }
                    originaltextsize += strSourceText.Length;
                }
                catch (Exception) { }
            }

            return originaltextsize;
        }

        /// <summary>
        /// Confirms first, then shows the font dialog. Cancelling either one, or a target culture
        /// outside the licensed ones, ends without change.
        /// </summary>
        void hcFntSet(object sender, EventArgs e1) {
            if (!(ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("msgBox.Info", "info.AskChangeFileFont"))) return;
            using (FontDialog dlg = new FontDialog()) {
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.Cancel) return;

                if (!Session_.GetLicensedCultures(false).Contains(TgtCul)) return;
                // The font change runs as an AsyncFntChg inside a progress dialog, and this call
                // waits for it to finish.
                var worker = new PGWDialogwKey(new AsyncFntChg(Session_, dlg.Font.toSimple()), "progress.ChangeFonts");
                worker.DoWorkerAndWait(false);
            }
        }

        void hcFntCopy(object o, EventArgs e) {
            // The same licence check as hcFntSet guards copying fonts.
            if (!Session_.GetLicensedCultures(false).Contains(TgtCul)) return;
            PGWDialogwKey pgw = new PGWDialogwKey(new AsyncFntCopy(Session_), "progress.ChangeFonts");
            pgw.DoWorkerAndWait(false);
        }

        /// <summary>
        /// Returns true when the target is too long under HLMode. Row-wise mode checks each
        /// "\r\n"-separated line on its own; otherwise the whole text is measured with line breaks
        /// removed.
        /// </summary>
        bool CheckLength(string target, string source) {
            if (HLRowwise) {
                switch (HLMode) {
                case HighlightMode.Comparative: {
                    // Comparative, row-wise: line i of the target is held against line i of the
                    // source, scaled by HLPerc percent. Example: HLPerc 120 and a 10-character
                    // source line allow 12 characters, so 13 returns true.
                    string[] lines_org = source.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] lines_tgt = target.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (int i = 0; i < lines_tgt.Length; i++) {
                        // A target line with no source counterpart is too long as soon as it holds
                        // any character; an empty extra line passes.
                        if (i > lines_org.Length - 1) {
                            if (lines_tgt[i].Length > 0) {
                                return true;
                            }
                        }
                        else {
                            int orgLength = lines_org[i].Length;
                            if (lines_tgt[i].Length > HLPerc * orgLength / 100) { return true; }
                        }
                    }
                    break;
                }
                case HighlightMode.Absolute: {
                    // Absolute, row-wise: any single line longer than HLAbs fails, whatever the
                    // source holds.
                    string[] lines_tgt = target.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    foreach (string t in lines_tgt) {
                        if (t.Length > HLAbs) { return true; }
                    }
                    break;
                }
                }
            }
            else {
                switch (HLMode) {
                case HighlightMode.Comparative: {
                    // Whole-text comparison: the breaks are stripped so they do not count.
                    // Example: a source of 50 characters with HLPerc 110 allows 55 target
                    // characters.
                    int orgLength = source.Replace("\r\n", "").Length;
                    if (target.Replace("\r\n", "").Length > HLPerc * orgLength / 100) { return true; }
                    break;
                }
                case HighlightMode.Absolute: {
                    if (target.Replace("\r\n", "").Length > HLAbs) { return true; }
                    break;
                }
                }
            }

            return false;
        }

        /// <summary>
        /// Both accessors map a grid index to a filtered row of ChcTrn_. They need a current row or
        /// cell; the first follows CurrentRow and the second CurrentCell.
        /// </summary>
        public DataRow CurrentRowByRow { get { return ChcTrn_.getRowFiltered(dgv_.CurrentRow.Index); } }

        public DataRow CurrentRowByCll { get { return ChcTrn_.getRowFiltered(dgv_.CurrentCell.RowIndex); } }

        /// <summary>
        /// returns the ID of the current table row, or int.MinValue if no current Cell exists.
        /// </summary>
        public int CurrentID { get { return dgv_.CurrentCell != null ? (int)dgv_.CurrentRow.Cells["id"].Value : int.MinValue; } }


        /// <summary>
        /// Grid column indexes address row columns directly, as CellValueNeeded also does, so
        /// colTgt.Index selects the target text of the row.
        /// </summary>
        public string getTxtTgt(int rowi) { return ChcTrn_.getRowFiltered(rowi)[colTgt.Index] as string; }

        public string getTxtID(int rowi) { return ChcTrn_.getRowFiltered(rowi).getTxtID(); }

        /// <summary>
        /// While the target cell is being edited in a TETextBoxEditingControl the count is left
        /// untouched. Otherwise it is the parsed target length, line breaks included, unlike
        /// updateMaxtoStatusbar, which strips them.
        /// </summary>
        void setCharsIfNecessary() {
            if (dgv_.IsCurrentCellInEditMode && dgv_.CurrentCell.OwningColumn == colTgt && dgv_.EditingControl is TETextBoxEditingControl) { return; }

            if (dgv_.CurrentRow.Index > -1) {
                DocumentIF targetDoc = CurrentRowByRow.getCT().GetParser().RawToDoc(dgv_.CurrentRow.Cells[colTgt.Index].Value as string);
                _editContext.CurChars = targetDoc.GetText().Length;
            }
        }

        /// <summary>
        /// Sets the current count and one limit in _editContext for the current row. Both limits
        /// start at -1, and a branch sets at most one of them: MaxCols for a per-line limit,
        /// MaxChars for a whole-text limit. A null target cell parses as an empty text.
        /// </summary>
        void updateMaxtoStatusbar(DocumentIF targetDoc = null) {

            if (targetDoc == null) { targetDoc = CurrentRowByRow.getCT().GetParser().RawToDoc(dgv_.CurrentRow.Cells[colTgt.Index].Value as string ?? ""); }
            _editContext.MaxChars = -1;
            _editContext.MaxCols = -1;
            _editContext.CurChars = targetDoc.GetText().Replace("\r\n", "").Length;

            switch (HLMode) {
                // LengthInfo mode takes MaxChars from the length info of the row's length
                // reference, used as a per-line limit. Without a length-reference column, or
                // without info for that reference, both limits stay -1.
                case HighlightMode.LengthInfo: {
                        LengthInfo linf = null;

                        var row = CurrentRowByRow;
                        if (row.Table.hasLenRef()) { linf = DS_.GetLengthInfo(row.getLenRef() ?? ""); }
                        if (linf != null) {
                            _editContext.MaxCols = linf.MaxChars;
                        }
                        break;
                    }
                case HighlightMode.Absolute: {
                        // sessionCompareLines decides whether HLAbs bounds each line or the whole
                        // text.
                        if (dgvS_.sessionCompareLines)
                        {
                            _editContext.MaxCols = HLAbs;
                        }
                        else
                        {
                            _editContext.MaxChars = HLAbs;
                        }
                        break;
                    }
                case HighlightMode.Comparative: {
                    // The first source column is the one compared against; its raw value is parsed
                    // with the row's content type.
                    DocumentIF sourceDoc = CurrentRowByRow.getCT().CreateDocument(dgv_.CurrentRow.Cells[colSrcs[0].Index].Value as string ?? "");
                    if (dgvS_.sessionCompareLines) {
                        // Per-line comparison applies only while the target is being edited in a
                        // TETextBoxEditingControl, since only then is an edited line known;
                        // otherwise both limits stay -1.
                        if (dgv_.IsCurrentCellInEditMode && dgv_.CurrentCell.OwningColumn == colTgt && dgv_.EditingControl is TETextBoxEditingControl) {
                            int line = ((dgv_.EditingControl as TETextBoxEditingControl)).EditedLine;
                            _editContext.MaxCols = sourceDoc.LineCount > line ? sourceDoc.GetLineLength(line) * HLPerc / 100 : 0;
                            break;
                        }
                    }
                    else {
                        // Whole-text comparison keeps line breaks in the source length here, while
                        // CheckLength strips them.
                        _editContext.MaxChars = sourceDoc.GetText().Length * HLPerc / 100;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Reports whether document d breaks the length rules for the current row. It returns false
        /// when highlighting is off or the current cell is not in the effective target column.
        /// </summary>
        bool isLengthExceeded(DocumentIF d) {
            if (!HLLength) { return false; }

            int currentRowIndex = dgv_.CurrentRow.Index;
            DataRow currentDataRow = ChcTrn_.getRowFiltered(currentRowIndex);
            if (!dgv_.CurrentCell.OwningColumn.Name.Equals(DS_.CulCol.Tgt.GetEffColName())) { return false; }

            if (HLMode == HighlightMode.LengthInfo) {
                LengthInfo linf = DS_.GetLengthInfo(currentDataRow.getLenRef() ?? "");
                if (linf == null) { return false; }
                string text = d.GetText().Replace("\r\n", "");
                // Under LengthInfo, any one of three limits fails the text: the pixel width in the
                // info's font, the character count without breaks, or the number of lines. A limit
                // of 0 or less is ignored.
                if (linf.MaxWidth > 0 && linf.Font != null) {
                    if (linf.Font.CalcSize(text).Width > linf.MaxWidth) {
                        return true;
                    }
                }
                if (linf.MaxChars > 0 && text.Length > linf.MaxChars) {
                    return true;
                }
                if (linf.MaxLines > 0 && d.LineCount > linf.MaxLines) {
                    return true;
                }
            }
            else {
                // The other modes parse the first source column and leave the decision to
                // CheckLength.
                DocumentIF sourceDoc = currentDataRow.getCT().GetParser().RawToDoc(currentDataRow[colSrcs[0].Name].ToString());
                return CheckLength(d.GetText(), sourceDoc.GetText());
            }
            return false;
        }



    }
}
