namespace Telvinia.TE.Client
{
	partial class frmMain
	{
        private void InitializeComponent() {
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tsFileEdit = new System.Windows.Forms.ToolStrip();
            this.tsbtnOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOpenDB = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsSepCopyPaste = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnCut = new System.Windows.Forms.ToolStripButton();
            this.tsbtnCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbtnPaste = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsSepDeleteUndo = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRedo = new System.Windows.Forms.ToolStripButton();
            this.tsSepFilter = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSearchReplace = new System.Windows.Forms.ToolStripButton();
            this.tsbtnApplyFilter = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRemoveFilter = new System.Windows.Forms.ToolStripButton();
            this.tsbFilterSep = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMainMenu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFileCloseSave = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileTask = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileTask.Visible = false;
            this.tsSepFileSaveAsCreateDB = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileImportExportFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFileExportDBExportTrans = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExportXLS = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportXLS = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportDS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFileImportPrint = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFilePrintStatistics = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFilePropRecent = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFileRecentExit = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepFileRecentEnd = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDatabaseLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDatabaseLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDatabaseCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDatabaseOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDatabaseDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDatabaseRevisions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDatabaseBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDatabaseRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDatabaseAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepEditRedoCut = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepEditPasteSearch = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditSearchReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTextFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewApplyTextFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewRemoveFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepViewFilterExpand = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewExpandCell = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTerminologyContextWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTranslationMemoryContext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewAutoTranslation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewContextLinks = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewContextContent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewCompressionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewRevisionContext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepToolsOption = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsUserAdministration = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepHelpContentsDict = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpDictInstall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSepHelpDictCheck = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpUpdateCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.stripStatus = new System.Windows.Forms.StatusStrip();
            this.tssLabelFilter = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelRecords = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tssLabelDBType = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelTask = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelCursor = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelMaxLen = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelCurLen = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabelSelLen = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolstripMain = new System.Windows.Forms.ToolStripContainer();
            this.dockPanelMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.tsLayout = new System.Windows.Forms.ToolStrip();
            this.tsbtnLayoutTransTermTM = new System.Windows.Forms.ToolStripButton();
            this.tsbtnLayoutTransDetailTermTM = new System.Windows.Forms.ToolStripButton();
            this.tsbtnLayoutTransTM = new System.Windows.Forms.ToolStripButton();
            this.tsbtnLayoutTransTerm = new System.Windows.Forms.ToolStripButton();
            this.tsQSFilter = new System.Windows.Forms.ToolStrip();
            this.tsbQSDigits = new System.Windows.Forms.ToolStripButton();
            this.tsbQSSign = new System.Windows.Forms.ToolStripButton();
            this.tsbQSSSimilar = new System.Windows.Forms.ToolStripButton();
            this.tsbQSIdentity = new System.Windows.Forms.ToolStripButton();
            this.tsbQSLength = new System.Windows.Forms.ToolStripButton();
            this.tsbQSFormats = new System.Windows.Forms.ToolStripButton();
            this.tsbQSLineCount = new System.Windows.Forms.ToolStripButton();
            this.tsbQSTermSep = new System.Windows.Forms.ToolStripSeparator();
            this.tsbQSTermNotUsed = new System.Windows.Forms.ToolStripButton();
            this.tsbQSTermUsed = new System.Windows.Forms.ToolStripButton();
            this.tsbQSTermWithout = new System.Windows.Forms.ToolStripButton();
            this.tsbQSTMSep = new System.Windows.Forms.ToolStripSeparator();
            this.tsbQSTMNotUsed = new System.Windows.Forms.ToolStripButton();
            this.tsbQSTMUsed = new System.Windows.Forms.ToolStripButton();
            this.tsFileEdit.SuspendLayout();
            this.mnuMainMenu.SuspendLayout();
            this.stripStatus.SuspendLayout();
            this.toolstripMain.BottomToolStripPanel.SuspendLayout();
            this.toolstripMain.ContentPanel.SuspendLayout();
            this.toolstripMain.SuspendLayout();
            this.tsLayout.SuspendLayout();
            this.tsQSFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsFileEdit
            // 
            this.tsFileEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tsFileEdit.Dock = System.Windows.Forms.DockStyle.None;
            this.tsFileEdit.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tsFileEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnOpen,
            this.tsbtnOpenDB,
            this.tsbtnSave,
            this.tsSepCopyPaste,
            this.tsbtnCut,
            this.tsbtnCopy,
            this.tsbtnPaste,
            this.tsbtnDelete,
            this.tsSepDeleteUndo,
            this.tsbtnUndo,
            this.tsbtnRedo,
            this.tsSepFilter,
            this.tsbtnSearchReplace});
            this.tsFileEdit.Location = new System.Drawing.Point(3, 0);
            this.tsFileEdit.Name = "tsFileEdit";
            this.tsFileEdit.Size = new System.Drawing.Size(400, 31);
            this.tsFileEdit.TabIndex = 1;
            // 
            // tsbtnOpen
            // 
            this.tsbtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnOpen.Image = global::Telvinia.Resources.Resources.ImageDocOpen24x24;
            this.tsbtnOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOpen.Name = "tsbtnOpen";
            this.tsbtnOpen.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnOpen.Text = "&Open";
            // 
            // tsbtnOpenDB
            // 
            this.tsbtnOpenDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnOpenDB.Image = global::Telvinia.Resources.Resources.ImageDBOpen24x24;
            this.tsbtnOpenDB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnOpenDB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOpenDB.Name = "tsbtnOpenDB";
            this.tsbtnOpenDB.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnOpenDB.Text = "&Open";
            // 
            // tsbtnSave
            // 
            this.tsbtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSave.Image = global::Telvinia.Resources.Resources.ImageSave24x24;
            this.tsbtnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSave.Name = "tsbtnSave";
            this.tsbtnSave.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnSave.Text = "&Save";
            // 
            // tsSepCopyPaste
            // 
            this.tsSepCopyPaste.Name = "tsSepCopyPaste";
            this.tsSepCopyPaste.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbtnCut
            // 
            this.tsbtnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnCut.Image = global::Telvinia.Resources.Resources.ImageCut24x24;
            this.tsbtnCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCut.Name = "tsbtnCut";
            this.tsbtnCut.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnCut.Text = "C&ut";
            // 
            // tsbtnCopy
            // 
            this.tsbtnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnCopy.Image = global::Telvinia.Resources.Resources.ImageCopy24x24;
            this.tsbtnCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCopy.Name = "tsbtnCopy";
            this.tsbtnCopy.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnCopy.Text = "&Copy";
            // 
            // tsbtnPaste
            // 
            this.tsbtnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnPaste.Image = global::Telvinia.Resources.Resources.ImagePaste24x24;
            this.tsbtnPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPaste.Name = "tsbtnPaste";
            this.tsbtnPaste.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnPaste.Text = "&Paste";
            // 
            // tsbtnDelete
            // 
            this.tsbtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnDelete.Image = global::Telvinia.Resources.Resources.ImageDelete24x24;
            this.tsbtnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDelete.Name = "tsbtnDelete";
            this.tsbtnDelete.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnDelete.Text = "&Delete";
            // 
            // tsSepDeleteUndo
            // 
            this.tsSepDeleteUndo.Name = "tsSepDeleteUndo";
            this.tsSepDeleteUndo.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbtnUndo
            // 
            this.tsbtnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnUndo.Image = global::Telvinia.Resources.Resources.ImageUndo24x24;
            this.tsbtnUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnUndo.Name = "tsbtnUndo";
            this.tsbtnUndo.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnUndo.Text = "Undo";
            // 
            // tsbtnRedo
            // 
            this.tsbtnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRedo.Image = global::Telvinia.Resources.Resources.ImageRedo24x24;
            this.tsbtnRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRedo.Name = "tsbtnRedo";
            this.tsbtnRedo.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnRedo.Text = "Redo";
            // 
            // tsSepFilter
            // 
            this.tsSepFilter.Name = "tsSepFilter";
            this.tsSepFilter.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbtnSearchReplace
            // 
            this.tsbtnSearchReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSearchReplace.Image = global::Telvinia.Resources.Resources.ImageSearch24x24;
            this.tsbtnSearchReplace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnSearchReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSearchReplace.Name = "tsbtnSearchReplace";
            this.tsbtnSearchReplace.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnSearchReplace.Text = "&Search/Replace";
            // 
            // tsbtnApplyFilter
            // 
            this.tsbtnApplyFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnApplyFilter.Image = Telvinia.Resources.Resources.filter_text_24;
            this.tsbtnApplyFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnApplyFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnApplyFilter.Name = "tsbtnApplyFilter";
            this.tsbtnApplyFilter.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnApplyFilter.Text = "&Apply Filter";
            // 
            // tsbtnRemoveFilter
            // 
            this.tsbtnRemoveFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRemoveFilter.Image = global::Telvinia.Resources.Resources.ImageDeleteFilter24x24;
            this.tsbtnRemoveFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnRemoveFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRemoveFilter.Name = "tsbtnRemoveFilter";
            this.tsbtnRemoveFilter.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnRemoveFilter.Text = "&Remove All Filters";
            // 
            // tsbFilterSep
            // 
            this.tsbFilterSep.Name = "tsbFilterSep";
            this.tsbFilterSep.Size = new System.Drawing.Size(6, 31);
            // 
            // mnuMainMenu
            // 
            this.mnuMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuDatabase,
            this.mnuEdit,
            this.mnuView,
            this.mnuFormat,
            this.mnuTools,
            this.mnuHelp});
            this.mnuMainMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMainMenu.Name = "mnuMainMenu";
            this.mnuMainMenu.Size = new System.Drawing.Size(912, 24);
            this.mnuMainMenu.TabIndex = 0;
            this.mnuMainMenu.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileOpen,
            this.mnuFileClose,
            this.tsSepFileCloseSave,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileTask,
            this.tsSepFileSaveAsCreateDB,
            this.mnuFileImportExportFiles,
            this.tsSepFileExportDBExportTrans,
            this.mnuFileExportXLS,
            this.mnuFileImportXLS,
            this.mnuFileImportDS,
            this.tsSepFileImportPrint,
            this.mnuFilePrintPreview,
            this.mnuFilePrint,
            this.tsSepFilePrintStatistics,
            this.mnuFileStatistics,
            this.mnuFileProperties,
            this.tsSepFilePropRecent,
            this.mnuFileRecent,
            this.tsSepFileRecentExit,
            this.mnuFileExit,
            this.tsSepFileRecentEnd});
            this.tsSepFileRecentEnd.Visible = true;
            this.mnuFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Image = global::Telvinia.Resources.Resources.ImageDocOpen24x24;
            this.mnuFileOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuFileOpen.Size = new System.Drawing.Size(239, 30);
            this.mnuFileOpen.Text = "&Open";
            // 
            // mnuFileClose
            // 
            this.mnuFileClose.Name = "mnuFileClose";
            this.mnuFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.mnuFileClose.Size = new System.Drawing.Size(239, 30);
            this.mnuFileClose.Text = "&Close";
            // 
            // tsSepFileCloseSave
            // 
            this.tsSepFileCloseSave.Name = "tsSepFileCloseSave";
            this.tsSepFileCloseSave.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Image = global::Telvinia.Resources.Resources.ImageSave24x24;
            this.mnuFileSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuFileSave.Size = new System.Drawing.Size(239, 30);
            this.mnuFileSave.Text = "&Save";
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.Size = new System.Drawing.Size(239, 30);
            this.mnuFileSaveAs.Text = "Save &As";
            // 
            // mnuFileTask
            // 
            this.mnuFileTask.Name = "mnuFileTask";
            this.mnuFileTask.Size = new System.Drawing.Size(239, 30);
            this.mnuFileTask.Text = "&Task";
            // 
            // tsSepFileSaveAsCreateDB
            // 
            this.tsSepFileSaveAsCreateDB.Name = "tsSepFileSaveAsCreateDB";
            this.tsSepFileSaveAsCreateDB.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFileImportExportFiles
            // 
            this.mnuFileImportExportFiles.Name = "mnuFileImportExportFiles";
            this.mnuFileImportExportFiles.Size = new System.Drawing.Size(239, 30);
            this.mnuFileImportExportFiles.Text = "Import/Export Files...";
            // 
            // tsSepFileExportDBExportTrans
            // 
            this.tsSepFileExportDBExportTrans.Name = "tsSepFileExportDBExportTrans";
            this.tsSepFileExportDBExportTrans.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFileExportXLS
            // 
            this.mnuFileExportXLS.Name = "mnuFileExportXLS";
            this.mnuFileExportXLS.Size = new System.Drawing.Size(239, 30);
            this.mnuFileExportXLS.Text = "Export as XLS File...";
            // 
            // mnuFileImportXLS
            // 
            this.mnuFileImportXLS.Name = "mnuFileImportXLS";
            this.mnuFileImportXLS.Size = new System.Drawing.Size(239, 30);
            this.mnuFileImportXLS.Text = "Import from XLS...";
            // 
            // mnuFileImportDS
            // 
            this.mnuFileImportDS.Name = "mnuFileImportDS";
            this.mnuFileImportDS.Size = new System.Drawing.Size(239, 30);
            this.mnuFileImportDS.Text = "Import from Datasource...";
            // 
            // tsSepFileImportPrint
            // 
            this.tsSepFileImportPrint.Name = "tsSepFileImportPrint";
            this.tsSepFileImportPrint.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFilePrintPreview
            // 
            this.mnuFilePrintPreview.Image = global::Telvinia.Resources.Resources.ImagePreview24x24;
            this.mnuFilePrintPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.Size = new System.Drawing.Size(239, 30);
            this.mnuFilePrintPreview.Text = "Print Pre&view";
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Image = global::Telvinia.Resources.Resources.ImagePrint24x24;
            this.mnuFilePrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mnuFilePrint.Size = new System.Drawing.Size(239, 30);
            this.mnuFilePrint.Text = "&Print";
            // 
            // tsSepFilePrintStatistics
            // 
            this.tsSepFilePrintStatistics.Name = "tsSepFilePrintStatistics";
            this.tsSepFilePrintStatistics.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFileStatistics
            // 
            this.mnuFileStatistics.Name = "mnuFileStatistics";
            this.mnuFileStatistics.Size = new System.Drawing.Size(239, 30);
            this.mnuFileStatistics.Text = "Statistics...";
            // 
            // mnuFileProperties
            // 
            this.mnuFileProperties.Name = "mnuFileProperties";
            this.mnuFileProperties.Size = new System.Drawing.Size(239, 30);
            this.mnuFileProperties.Text = "Properti&es";
            // 
            // tsSepFilePropRecent
            // 
            this.tsSepFilePropRecent.Name = "tsSepFilePropRecent";
            this.tsSepFilePropRecent.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFileRecent
            // 
            this.mnuFileRecent.Name = "mnuFileRecent";
            this.mnuFileRecent.Size = new System.Drawing.Size(239, 30);
            this.mnuFileRecent.Text = "&Recent Files";
            // 
            // tsSepFileRecentExit
            // 
            this.tsSepFileRecentExit.Name = "tsSepFileRecentExit";
            this.tsSepFileRecentExit.Size = new System.Drawing.Size(236, 6);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(239, 30);
            this.mnuFileExit.Text = "E&xit";
            // 
            // mnuDatabase
            // 
            this.mnuDatabase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDatabaseLogin,
            this.mnuDatabaseLogout,
            this.toolStripSeparator4,
            this.mnuDatabaseCreate,
            this.mnuDatabaseOpen,
            this.mnuDatabaseDelete,
            this.toolStripSeparator1,
            this.mnuDatabaseRevisions,
            this.toolStripSeparator2,
            this.mnuDatabaseBackup,
            this.mnuDatabaseRestore,
            this.toolStripSeparator3,
            this.mnuDatabaseAdmin});
            this.mnuDatabase.Name = "mnuDatabase";
            this.mnuDatabase.Size = new System.Drawing.Size(67, 20);
            this.mnuDatabase.Text = "&Database";
            // 
            // mnuDatabaseLogin
            // 
            this.mnuDatabaseLogin.Name = "mnuDatabaseLogin";
            this.mnuDatabaseLogin.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseLogin.Text = "Login";
            // 
            // mnuDatabaseLogout
            // 
            this.mnuDatabaseLogout.Name = "mnuDatabaseLogout";
            this.mnuDatabaseLogout.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseLogout.Text = "Logout";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuDatabaseCreate
            // 
            this.mnuDatabaseCreate.Image = global::Telvinia.Resources.Resources.ImageDBNew24x24;
            this.mnuDatabaseCreate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDatabaseCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuDatabaseCreate.Name = "mnuDatabaseCreate";
            this.mnuDatabaseCreate.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseCreate.Text = "Crea&te...";
            // 
            // mnuDatabaseOpen
            // 
            this.mnuDatabaseOpen.Image = global::Telvinia.Resources.Resources.ImageDBOpen24x24;
            this.mnuDatabaseOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDatabaseOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuDatabaseOpen.Name = "mnuDatabaseOpen";
            this.mnuDatabaseOpen.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseOpen.Text = "&Open...";
            // 
            // mnuDatabaseDelete
            // 
            this.mnuDatabaseDelete.Name = "mnuDatabaseDelete";
            this.mnuDatabaseDelete.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseDelete.Text = "Delete";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuDatabaseRevisions
            // 
            this.mnuDatabaseRevisions.Name = "mnuDatabaseRevisions";
            this.mnuDatabaseRevisions.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseRevisions.Text = "Revisions...";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuDatabaseBackup
            // 
            this.mnuDatabaseBackup.Name = "mnuDatabaseBackup";
            this.mnuDatabaseBackup.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseBackup.Text = "Backup...";
            // 
            // mnuDatabaseRestore
            // 
            this.mnuDatabaseRestore.Name = "mnuDatabaseRestore";
            this.mnuDatabaseRestore.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseRestore.Text = "Restore...";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuDatabaseAdmin
            // 
            this.mnuDatabaseAdmin.Name = "mnuDatabaseAdmin";
            this.mnuDatabaseAdmin.Size = new System.Drawing.Size(170, 30);
            this.mnuDatabaseAdmin.Text = "Administration...";
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.tsSepEditRedoCut,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEditDelete,
            this.tsSepEditPasteSearch,
            this.mnuEditSearchReplace,
            this.mnuEditReplace});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.Image = global::Telvinia.Resources.Resources.ImageUndo24x24;
            this.mnuEditUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnuEditUndo.Size = new System.Drawing.Size(203, 30);
            this.mnuEditUndo.Text = "&Undo";
            // 
            // mnuEditRedo
            // 
            this.mnuEditRedo.Image = global::Telvinia.Resources.Resources.ImageRedo24x24;
            this.mnuEditRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.mnuEditRedo.Size = new System.Drawing.Size(203, 30);
            this.mnuEditRedo.Text = "&Redo";
            // 
            // tsSepEditRedoCut
            // 
            this.tsSepEditRedoCut.Name = "tsSepEditRedoCut";
            this.tsSepEditRedoCut.Size = new System.Drawing.Size(200, 6);
            // 
            // mnuEditCut
            // 
            this.mnuEditCut.Image = global::Telvinia.Resources.Resources.ImageCut24x24;
            this.mnuEditCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.mnuEditCut.Size = new System.Drawing.Size(203, 30);
            this.mnuEditCut.Text = "Cu&t";
            // 
            // mnuEditCopy
            // 
            this.mnuEditCopy.Image = global::Telvinia.Resources.Resources.ImageCopy24x24;
            this.mnuEditCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnuEditCopy.Size = new System.Drawing.Size(203, 30);
            this.mnuEditCopy.Text = "&Copy";
            // 
            // mnuEditPaste
            // 
            this.mnuEditPaste.Image = global::Telvinia.Resources.Resources.ImagePaste24x24;
            this.mnuEditPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.mnuEditPaste.Size = new System.Drawing.Size(203, 30);
            this.mnuEditPaste.Text = "&Paste";
            // 
            // mnuEditDelete
            // 
            this.mnuEditDelete.Image = global::Telvinia.Resources.Resources.ImageDelete24x24;
            this.mnuEditDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditDelete.Name = "mnuEditDelete";
            this.mnuEditDelete.Size = new System.Drawing.Size(203, 30);
            this.mnuEditDelete.Text = "&Delete";
            // 
            // tsSepEditPasteSearch
            // 
            this.tsSepEditPasteSearch.Name = "tsSepEditPasteSearch";
            this.tsSepEditPasteSearch.Size = new System.Drawing.Size(200, 6);
            // 
            // mnuEditSearchReplace
            // 
            this.mnuEditSearchReplace.Image = global::Telvinia.Resources.Resources.ImageSearch24x24;
            this.mnuEditSearchReplace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditSearchReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditSearchReplace.Name = "mnuEditSearchReplace";
            this.mnuEditSearchReplace.ShortcutKeyDisplayString = "";
            this.mnuEditSearchReplace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuEditSearchReplace.Size = new System.Drawing.Size(203, 30);
            this.mnuEditSearchReplace.Text = "&Search/Replace";
            // 
            // mnuEditReplace
            // 
            this.mnuEditReplace.Image = global::Telvinia.Resources.Resources.ImageSearch24x24;
            this.mnuEditReplace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuEditReplace.Name = "mnuEditReplace";
            this.mnuEditReplace.ShortcutKeyDisplayString = "";
            this.mnuEditReplace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.mnuEditReplace.Size = new System.Drawing.Size(203, 30);
            this.mnuEditReplace.Text = "&Replace";
            // 
            // mnuView
            // 
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewTextFilter,
            this.mnuViewRemoveFilter,
            this.tsSepViewFilterExpand,
            this.mnuViewExpandCell,
            this.mnuViewTerminologyContextWindow,
            this.mnuViewTranslationMemoryContext,
            this.mnuViewAutoTranslation,
            this.mnuViewContextLinks,
            this.mnuViewContextContent,
            this.mnuViewCompressionInfo,
            this.mnuViewRevisionContext,
            this.mnuViewMessages});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(44, 20);
            this.mnuView.Text = "&View";
            // 
            // mnuViewTextFilter
            // 
            this.mnuViewTextFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewApplyTextFilter});
            this.mnuViewTextFilter.Name = "mnuViewTextFilter";
            this.mnuViewTextFilter.Size = new System.Drawing.Size(241, 30);
            this.mnuViewTextFilter.Text = "Text filter";
            // 
            // mnuViewApplyTextFilter
            // 
            this.mnuViewApplyTextFilter.Image = global::Telvinia.Resources.Resources.filter_text_24;
            this.mnuViewApplyTextFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewApplyTextFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuViewApplyTextFilter.Name = "mnuViewApplyTextFilter";
            this.mnuViewApplyTextFilter.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.mnuViewApplyTextFilter.Size = new System.Drawing.Size(146, 30);
            this.mnuViewApplyTextFilter.Text = "Text";
            // 
            // mnuViewRemoveFilter
            // 
            this.mnuViewRemoveFilter.Image = global::Telvinia.Resources.Resources.ImageDeleteFilter24x24;
            this.mnuViewRemoveFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewRemoveFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuViewRemoveFilter.Name = "mnuViewRemoveFilter";
            this.mnuViewRemoveFilter.Size = new System.Drawing.Size(241, 30);
            this.mnuViewRemoveFilter.Text = "&Remove All Filters";
            // 
            // tsSepViewFilterExpand
            // 
            this.tsSepViewFilterExpand.Name = "tsSepViewFilterExpand";
            this.tsSepViewFilterExpand.Size = new System.Drawing.Size(238, 6);
            // 
            // mnuViewExpandCell
            // 
            this.mnuViewExpandCell.Image = global::Telvinia.Resources.Resources.ImageWindowExpand24x24;
            this.mnuViewExpandCell.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewExpandCell.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuViewExpandCell.Name = "mnuViewExpandCell";
            this.mnuViewExpandCell.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.mnuViewExpandCell.Size = new System.Drawing.Size(241, 30);
            this.mnuViewExpandCell.Text = "&Expand Cell";
            // 
            // mnuViewTerminologyContextWindow
            // 
            this.mnuViewTerminologyContextWindow.Image = global::Telvinia.Resources.Resources.window_term_24;
            this.mnuViewTerminologyContextWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewTerminologyContextWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuViewTerminologyContextWindow.Name = "mnuViewTerminologyContextWindow";
            this.mnuViewTerminologyContextWindow.Size = new System.Drawing.Size(241, 30);
            this.mnuViewTerminologyContextWindow.Text = "Terminology Context Window";
            // 
            // mnuViewTranslationMemoryContext
            // 
            this.mnuViewTranslationMemoryContext.Image = global::Telvinia.Resources.Resources.window_tm_24;
            this.mnuViewTranslationMemoryContext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewTranslationMemoryContext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuViewTranslationMemoryContext.Name = "mnuViewTranslationMemoryContext";
            this.mnuViewTranslationMemoryContext.Size = new System.Drawing.Size(241, 30);
            this.mnuViewTranslationMemoryContext.Text = "Translation Memory";
            // 
            // mnuViewAutoTranslation
            // 
            this.mnuViewAutoTranslation.Image = global::Telvinia.Resources.Resources.window_auto_translation_24;
            this.mnuViewAutoTranslation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewAutoTranslation.Name = "mnuViewAutoTranslation";
            this.mnuViewAutoTranslation.Size = new System.Drawing.Size(241, 30);
            this.mnuViewAutoTranslation.Text = "Auto Translation";
            // 
            // mnuViewContextLinks
            // 
            this.mnuViewContextLinks.Image = global::Telvinia.Resources.Resources.window_contextlinks_24;
            this.mnuViewContextLinks.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewContextLinks.Name = "mnuViewContextLinks";
            this.mnuViewContextLinks.Size = new System.Drawing.Size(241, 30);
            this.mnuViewContextLinks.Text = "Context links";
            // 
            // mnuViewContextContent
            // 
            this.mnuViewContextContent.Image = global::Telvinia.Resources.Resources.window_contextinformation_24;
            this.mnuViewContextContent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewContextContent.Name = "mnuViewContextContent";
            this.mnuViewContextContent.Size = new System.Drawing.Size(241, 30);
            this.mnuViewContextContent.Text = "Context Content";
            // 
            // mnuViewCompressionInfo
            // 
            this.mnuViewCompressionInfo.Image = global::Telvinia.Resources.Resources.window_compressioninfo_24;
            this.mnuViewCompressionInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewCompressionInfo.Name = "mnuViewCompressionInfo";
            this.mnuViewCompressionInfo.Size = new System.Drawing.Size(241, 30);
            this.mnuViewCompressionInfo.Text = "Compression Info";
            // 
            // mnuViewRevisionContext
            // 
            this.mnuViewRevisionContext.Image = global::Telvinia.Resources.Resources.window_versionhistory_24;
            this.mnuViewRevisionContext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewRevisionContext.Name = "mnuViewRevisionContext";
            this.mnuViewRevisionContext.Size = new System.Drawing.Size(241, 30);
            this.mnuViewRevisionContext.Text = "Revisions";
            // 
            // mnuViewMessages
            // 
            this.mnuViewMessages.Image = global::Telvinia.Resources.Resources.window_messages_24;
            this.mnuViewMessages.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuViewMessages.Name = "mnuViewMessages";
            this.mnuViewMessages.Size = new System.Drawing.Size(241, 30);
            this.mnuViewMessages.Text = "Messages";
            // 
            // mnuFormat
            // 
            this.mnuFormat.Name = "mnuFormat";
            this.mnuFormat.Size = new System.Drawing.Size(57, 20);
            this.mnuFormat.Text = "F&ormat";
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSepToolsOption,
            this.mnuToolsOptions,
            this.mnuToolsUserAdministration});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(48, 20);
            this.mnuTools.Text = "&Tools";
            // 
            // tsSepToolsOption
            // 
            this.tsSepToolsOption.Name = "tsSepToolsOption";
            this.tsSepToolsOption.Size = new System.Drawing.Size(184, 6);
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.Image = global::Telvinia.Resources.Resources.menu_only_space;
            this.mnuToolsOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsOptions.Name = "mnuToolsOptions";
            this.mnuToolsOptions.Size = new System.Drawing.Size(187, 30);
            this.mnuToolsOptions.Text = "&Options";
            // 
            // mnuToolsUserAdministration
            // 
            this.mnuToolsUserAdministration.Name = "mnuToolsUserAdministration";
            this.mnuToolsUserAdministration.Size = new System.Drawing.Size(187, 30);
            this.mnuToolsUserAdministration.Text = "User Administration";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpContents,
            this.tsSepHelpContentsDict,
            this.mnuHelpDictInstall,
            this.tsSepHelpDictCheck,
            this.mnuHelpUpdateCheck,
            this.mnuHelpAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuHelpContents
            // 
            this.mnuHelpContents.Image = global::Telvinia.Resources.Resources.ImageHelp24x24;
            this.mnuHelpContents.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpContents.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuHelpContents.Name = "mnuHelpContents";
            this.mnuHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuHelpContents.Size = new System.Drawing.Size(179, 30);
            this.mnuHelpContents.Text = "&Contents";
            // 
            // tsSepHelpContentsDict
            // 
            this.tsSepHelpContentsDict.Name = "tsSepHelpContentsDict";
            this.tsSepHelpContentsDict.Size = new System.Drawing.Size(176, 6);
            // 
            // mnuHelpDictInstall
            // 
            this.mnuHelpDictInstall.Name = "mnuHelpDictInstall";
            this.mnuHelpDictInstall.Size = new System.Drawing.Size(179, 30);
            this.mnuHelpDictInstall.Text = "Install &Dictionaries";
            // 
            // tsSepHelpDictCheck
            // 
            this.tsSepHelpDictCheck.Name = "tsSepHelpDictCheck";
            this.tsSepHelpDictCheck.Size = new System.Drawing.Size(176, 6);
            // 
            // mnuHelpUpdateCheck
            // 
            this.mnuHelpUpdateCheck.Name = "mnuHelpUpdateCheck";
            this.mnuHelpUpdateCheck.Size = new System.Drawing.Size(179, 30);
            this.mnuHelpUpdateCheck.Text = "Check for &Updates";
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(179, 30);
            this.mnuHelpAbout.Text = "&About...";
            // 
            // stripStatus
            // 
            this.stripStatus.Dock = System.Windows.Forms.DockStyle.None;
            this.stripStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssLabelFilter,
            this.tssLabelRecords,
            this.tssLabelMaxLen,
            this.tssLabelCurLen,
            this.tssLabelCursor,
            this.tssLabelSelLen,
            this.tssLabelInfo,
            this.tssProgress,
            this.tssLabelDBType,
            this.tssLabelUser,
            this.tssLabelTask});
            this.stripStatus.Location = new System.Drawing.Point(0, 0);
            this.stripStatus.Name = "stripStatus";
            this.stripStatus.Size = new System.Drawing.Size(912, 22);
            this.stripStatus.TabIndex = 0;
            this.stripStatus.Text = "statusStrip1";
            // 
            // tssLabelFilter
            // 
            this.tssLabelFilter.Margin = new System.Windows.Forms.Padding(0, 3, 10, 2);
            this.tssLabelFilter.Name = "tssLabelFilter";
            this.tssLabelFilter.Size = new System.Drawing.Size(31, 17);
            this.tssLabelFilter.Text = "filter";
            this.tssLabelFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssLabelRecords
            // 
            this.tssLabelRecords.Margin = new System.Windows.Forms.Padding(0, 3, 10, 2);
            this.tssLabelRecords.Name = "tssLabelRecords";
            this.tssLabelRecords.Size = new System.Drawing.Size(46, 17);
            this.tssLabelRecords.Text = "records";
            this.tssLabelRecords.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssLabelInfo
            // 
            this.tssLabelInfo.Margin = new System.Windows.Forms.Padding(0, 3, 10, 2);
            this.tssLabelInfo.Name = "tssLabelInfo";
            this.tssLabelInfo.Size = new System.Drawing.Size(494, 17);
            this.tssLabelInfo.Spring = true;
            this.tssLabelInfo.Text = "info";
            this.tssLabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tssProgress
            // 
            this.tssProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tssProgress.Margin = new System.Windows.Forms.Padding(1, 3, 10, 3);
            this.tssProgress.Name = "tssProgress";
            this.tssProgress.Size = new System.Drawing.Size(150, 16);
            // 
            // tssLabelDBType
            // 
            this.tssLabelDBType.Margin = new System.Windows.Forms.Padding(0, 3, 10, 2);
            this.tssLabelDBType.Name = "tssLabelDBType";
            this.tssLabelDBType.Size = new System.Drawing.Size(44, 17);
            this.tssLabelDBType.Text = "dbtype";
            this.tssLabelDBType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssLabelUser
            // 
            this.tssLabelUser.Margin = new System.Windows.Forms.Padding(5, 3, 2, 2);
            this.tssLabelUser.Name = "tssLabelUser";
            this.tssLabelUser.Size = new System.Drawing.Size(29, 17);
            this.tssLabelUser.Text = "user";
            this.tssLabelUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tssLabelTask
            // 
            this.tssLabelTask.Margin = new System.Windows.Forms.Padding(0, 3, 2, 2);
            this.tssLabelTask.Name = "tssLabelTask";
            this.tssLabelTask.Size = new System.Drawing.Size(43, 17);
            this.tssLabelTask.Text = "_taskid";
            this.tssLabelTask.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tssLabelMaxLen
            // 
            this.tssLabelMaxLen.Margin = new System.Windows.Forms.Padding(0, 3, 2, 2);
            this.tssLabelMaxLen.Name = "tssLabelMaxLen";
            this.tssLabelMaxLen.Size = new System.Drawing.Size(130, 17);
            this.tssLabelMaxLen.AutoSize = false;
            this.tssLabelMaxLen.Text = "";
            this.tssLabelMaxLen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssLabelSelLen
            // 
            this.tssLabelSelLen.Margin = new System.Windows.Forms.Padding(0, 3, 2, 2);
            this.tssLabelSelLen.Name = "tssLabelSelLen";
            this.tssLabelSelLen.AutoSize = false;
            this.tssLabelSelLen.Size = new System.Drawing.Size(EditContextLabelWidth, 17);
            this.tssLabelSelLen.Text = "";
            this.tssLabelSelLen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssLabelCurLen
            // 
            this.tssLabelCurLen.Margin = new System.Windows.Forms.Padding(0, 3, 2, 2);
            this.tssLabelCurLen.Name = "tssLabelCurLen";
            this.tssLabelCurLen.AutoSize = false;
            this.tssLabelCurLen.Size = new System.Drawing.Size(EditContextLabelWidth, 17);
            this.tssLabelCurLen.Text = "";
            this.tssLabelCurLen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssLabelCursor
            // 
            this.tssLabelCursor.Margin = new System.Windows.Forms.Padding(0, 3, 2, 2);
            this.tssLabelCursor.Name = "tssLabelCursor";
            this.tssLabelCursor.AutoSize = false;
            this.tssLabelCursor.Size = new System.Drawing.Size(145, 17);
            this.tssLabelCursor.Text = "";
            this.tssLabelCursor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolstripMain
            // 
            // 
            // toolstripMain.BottomToolStripPanel
            // 
            this.toolstripMain.BottomToolStripPanel.Controls.Add(this.stripStatus);
            // 
            // toolstripMain.ContentPanel
            // 
            this.toolstripMain.ContentPanel.Controls.Add(this.dockPanelMain);
            this.toolstripMain.ContentPanel.Size = new System.Drawing.Size(912, 513);
            this.toolstripMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolstripMain.Location = new System.Drawing.Point(0, 24);
            this.toolstripMain.Name = "m_toolstripMain";
            this.toolstripMain.Size = new System.Drawing.Size(912, 560);
            this.toolstripMain.TabIndex = 1;
            this.toolstripMain.Text = "toolStripContainer1";
            // 
            // dockPanelMain
            // 
            this.dockPanelMain.ActiveAutoHideContent = null;
            this.dockPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanelMain.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanelMain.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanelMain.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockPanelMain.Location = new System.Drawing.Point(0, 0);
            this.dockPanelMain.Name = "m_dockPanelMain";
            this.dockPanelMain.Size = new System.Drawing.Size(912, 513);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanelMain.Theme = new WeifenLuo.WinFormsUI.Docking.PlainTheme(dockPanelSkin1);
            this.dockPanelMain.TabIndex = 0;
            // 
            // tsLayout
            // 
            this.tsLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tsLayout.Dock = System.Windows.Forms.DockStyle.None;
            this.tsLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnLayoutTransTermTM,
            this.tsbtnLayoutTransDetailTermTM,
            this.tsbtnLayoutTransTM,
            this.tsbtnLayoutTransTerm});
            this.tsLayout.Location = new System.Drawing.Point(709, 0);
            this.tsLayout.Name = "tsLayout";
            this.tsLayout.Size = new System.Drawing.Size(124, 31);
            this.tsLayout.TabIndex = 2;
            // 
            // tsbtnLayoutTransTermTM
            // 
            this.tsbtnLayoutTransTermTM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnLayoutTransTermTM.Image = global::Telvinia.Resources.Resources.win_translation_context_tm;
            this.tsbtnLayoutTransTermTM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnLayoutTransTermTM.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnLayoutTransTermTM.Name = "tsbtnLayoutTransTermTM";
            this.tsbtnLayoutTransTermTM.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnLayoutTransTermTM.Text = "toolStripButton3";
            // 
            // tsbtnLayoutTransDetailTermTM
            // 
            this.tsbtnLayoutTransDetailTermTM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnLayoutTransDetailTermTM.Image = global::Telvinia.Resources.Resources.win_detail_translation_context_tm;
            this.tsbtnLayoutTransDetailTermTM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnLayoutTransDetailTermTM.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnLayoutTransDetailTermTM.Name = "tsbtnLayoutTransDetailTermTM";
            this.tsbtnLayoutTransDetailTermTM.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnLayoutTransDetailTermTM.Text = "toolStripButton1";
            // 
            // tsbtnLayoutTransTM
            // 
            this.tsbtnLayoutTransTM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnLayoutTransTM.Image = global::Telvinia.Resources.Resources.win_translation_tm;
            this.tsbtnLayoutTransTM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnLayoutTransTM.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnLayoutTransTM.Name = "tsbtnLayoutTransTM";
            this.tsbtnLayoutTransTM.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnLayoutTransTM.Text = "toolStripButton5";
            // 
            // tsbtnLayoutTransTerm
            // 
            this.tsbtnLayoutTransTerm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnLayoutTransTerm.Image = global::Telvinia.Resources.Resources.win_translation_context;
            this.tsbtnLayoutTransTerm.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnLayoutTransTerm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnLayoutTransTerm.Name = "tsbtnLayoutTransTerm";
            this.tsbtnLayoutTransTerm.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbtnLayoutTransTerm.Text = "toolStripButton2";
            // 
            // tsQSFilter
            // 
            this.tsQSFilter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tsQSFilter.Dock = System.Windows.Forms.DockStyle.None;
            this.tsQSFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnRemoveFilter,
            this.tsbtnApplyFilter,
            this.tsbFilterSep});
            this.tsQSFilter.Location = new System.Drawing.Point(403, 0);
            this.tsQSFilter.Name = "tsQSFilter";
            this.tsQSFilter.Size = new System.Drawing.Size(304, 31);
            this.tsQSFilter.TabIndex = 3;
            // 
            // tsbQSDigits
            // 
            this.tsbQSDigits.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSDigits.Image = global::Telvinia.Resources.Resources.qs_filter_digit;
            this.tsbQSDigits.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSDigits.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSDigits.Name = "tsbQSDigits";
            this.tsbQSDigits.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSDigits.Text = "toolStripButton1";
            // 
            // tsbQSSign
            // 
            this.tsbQSSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSSign.Image = global::Telvinia.Resources.Resources.qs_filter_sign;
            this.tsbQSSign.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSSign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSSign.Name = "tsbQSSign";
            this.tsbQSSign.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSSign.Text = "toolStripButton2";
            // 
            // tsbQSSSimilar
            // 
            this.tsbQSSSimilar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSSSimilar.Image = global::Telvinia.Resources.Resources.qs_filter_similarity;
            this.tsbQSSSimilar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSSSimilar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSSSimilar.Name = "tsbQSSSimilar";
            this.tsbQSSSimilar.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSSSimilar.Text = "toolStripButton4";
            // 
            // tsbQSIdentity
            // 
            this.tsbQSIdentity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSIdentity.Image = global::Telvinia.Resources.Resources.qs_filter_identität;
            this.tsbQSIdentity.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSIdentity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSIdentity.Name = "tsbQSIdentity";
            this.tsbQSIdentity.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSIdentity.Text = "toolStripButton3";
            // 
            // tsbQSLength
            // 
            this.tsbQSLength.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSLength.Image = global::Telvinia.Resources.Resources.qs_filter_textlänge;
            this.tsbQSLength.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSLength.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSLength.Name = "tsbQSLength";
            this.tsbQSLength.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSLength.Text = "toolStripButton5";
            // 
            // tsbQSFormats
            // 
            this.tsbQSFormats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSFormats.Image = global::Telvinia.Resources.Resources.qs_filter_xml_format;
            this.tsbQSFormats.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSFormats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSFormats.Name = "tsbQSFormats";
            this.tsbQSFormats.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSFormats.Text = "tsbQSFormats";
            // 
            // tsbQSLineCount
            // 
            this.tsbQSLineCount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSLineCount.Image = global::Telvinia.Resources.Resources.qs_filter_different_line_number;
            this.tsbQSLineCount.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSLineCount.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSLineCount.Name = "tsbQSLineCount";
            this.tsbQSLineCount.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSLineCount.Text = "tsbQSLineCount";
            // 
            // tsbQSTermSep
            // 
            this.tsbQSTermSep.Name = "tsbQSTermSep";
            this.tsbQSTermSep.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbQSTermNotUsed
            // 
            this.tsbQSTermNotUsed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSTermNotUsed.Image = global::Telvinia.Resources.Resources.qs_filter_term_nicht_benutzt;
            this.tsbQSTermNotUsed.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSTermNotUsed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSTermNotUsed.Name = "tsbQSTermNotUsed";
            this.tsbQSTermNotUsed.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSTermNotUsed.Text = "toolStripButton6";
            // 
            // tsbQSTermUsed
            // 
            this.tsbQSTermUsed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSTermUsed.Image = global::Telvinia.Resources.Resources.qs_filter_term_benutzt;
            this.tsbQSTermUsed.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSTermUsed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSTermUsed.Name = "tsbQSTermUsed";
            this.tsbQSTermUsed.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSTermUsed.Text = "toolStripButton7";
            // 
            // tsbQSTermWithout
            // 
            this.tsbQSTermWithout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSTermWithout.Image = global::Telvinia.Resources.Resources.qs_filter_term_ohne;
            this.tsbQSTermWithout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSTermWithout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSTermWithout.Name = "tsbQSTermWithout";
            this.tsbQSTermWithout.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSTermWithout.Text = "toolStripButton8";
            // 
            // tsbQSTMSep
            // 
            this.tsbQSTMSep.Name = "tsbQSTMSep";
            this.tsbQSTMSep.Size = new System.Drawing.Size(6, 31);
            // 
            // tsbQSTMNotUsed
            // 
            this.tsbQSTMNotUsed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSTMNotUsed.Image = global::Telvinia.Resources.Resources.qs_filter_tm_nicht_benutzt;
            this.tsbQSTMNotUsed.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSTMNotUsed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSTMNotUsed.Name = "tsbQSTMNotUsed";
            this.tsbQSTMNotUsed.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSTMNotUsed.Text = "toolStripButton10";
            // 
            // tsbQSTMUsed
            // 
            this.tsbQSTMUsed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbQSTMUsed.Image = global::Telvinia.Resources.Resources.qs_filter_tm_benutzt;
            this.tsbQSTMUsed.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbQSTMUsed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQSTMUsed.Name = "tsbQSTMUsed";
            this.tsbQSTMUsed.Size = new System.Drawing.Size(LabelWidth4Digits, LabelWidth4Digits);
            this.tsbQSTMUsed.Text = "toolStripButton9";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(912, 584);
            this.Controls.Add(this.toolstripMain);
            this.Controls.Add(this.mnuMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuMainMenu;
            this.MinimumSize = new System.Drawing.Size(500, 450);
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.tsFileEdit.ResumeLayout(false);
            this.tsFileEdit.PerformLayout();
            this.mnuMainMenu.ResumeLayout(false);
            this.mnuMainMenu.PerformLayout();
            this.stripStatus.ResumeLayout(false);
            this.stripStatus.PerformLayout();
            this.toolstripMain.BottomToolStripPanel.ResumeLayout(false);
            this.toolstripMain.BottomToolStripPanel.PerformLayout();
            this.toolstripMain.ContentPanel.ResumeLayout(false);
            this.toolstripMain.ResumeLayout(false);
            this.toolstripMain.PerformLayout();
            this.tsLayout.ResumeLayout(false);
            this.tsLayout.PerformLayout();
            this.tsQSFilter.ResumeLayout(false);
            this.tsQSFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
