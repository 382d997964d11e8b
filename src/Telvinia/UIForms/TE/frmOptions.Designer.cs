namespace Telvinia.UIForms.TE
{
    partial class frmOptions
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.chkValidLanguages = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.tbpgUI = new System.Windows.Forms.TabPage();
            this.gbxAutoComplete = new System.Windows.Forms.GroupBox();
            this.chkEditAutoFilter = new System.Windows.Forms.CheckBox();
            this.chkAutoCompleteEnable = new System.Windows.Forms.CheckBox();
            this.gbxTerm = new System.Windows.Forms.GroupBox();
            this.chkTrmMarkInvAuto = new System.Windows.Forms.CheckBox();
            this.cbTermMatchEdit = new System.Windows.Forms.CheckBox();
            this.rbTermAll = new System.Windows.Forms.RadioButton();
            this.rbTermSingle = new System.Windows.Forms.RadioButton();
            this.rbTermNone = new System.Windows.Forms.RadioButton();
            this.gbxUpdates = new System.Windows.Forms.GroupBox();
            this.chkCloseOnExitButton = new System.Windows.Forms.CheckBox();
            this.chkUpdates = new System.Windows.Forms.CheckBox();
            this.gbxFilter = new System.Windows.Forms.GroupBox();
            this.chkDynFilter = new System.Windows.Forms.CheckBox();
            this.gbxView = new System.Windows.Forms.GroupBox();
            this.lblHighlightLength = new System.Windows.Forms.Label();
            this.chkEnableRTL = new System.Windows.Forms.CheckBox();
            this.colorHighlightLength = new PJLControls.ColorPicker();
            this.chkCompressedNumber = new System.Windows.Forms.CheckBox();
            this.chkHighlightLength = new System.Windows.Forms.CheckBox();
            this.chkAutoRowHeight = new System.Windows.Forms.CheckBox();
            this.lblLines = new System.Windows.Forms.Label();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cbxMenuLanguage = new System.Windows.Forms.ComboBox();
            this.lblNumRowHeight = new System.Windows.Forms.Label();
            this.numRowHeight = new System.Windows.Forms.NumericUpDown();
            this.tbpgFiles = new System.Windows.Forms.TabPage();
            this.gbxAutosaveBackup = new System.Windows.Forms.GroupBox();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.chkAutosave = new System.Windows.Forms.CheckBox();
            this.brabevioBackupFormat = new System.Windows.Forms.ComboBox();
            this.numAutosaveInterval = new System.Windows.Forms.NumericUpDown();
            this.lblBackupFormat = new System.Windows.Forms.Label();
            this.lblAutosaveInterval = new System.Windows.Forms.Label();
            this.gbxLoadFiles = new System.Windows.Forms.GroupBox();
            this.tbpgDirectories = new System.Windows.Forms.TabPage();
            this.grpExternalPrograms = new System.Windows.Forms.GroupBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.txtPGDump = new System.Windows.Forms.TextBox();
            this.lblPGDump = new System.Windows.Forms.Label();
            this.grpSpellcheck = new System.Windows.Forms.GroupBox();
            this.txtUserDictionaryPath = new System.Windows.Forms.TextBox();
            this.lblUserDictionaryPath = new System.Windows.Forms.Label();
            this.btnUserDictionaryPath = new System.Windows.Forms.Button();
            this.chkActivateSpellCheck = new System.Windows.Forms.CheckBox();
            this.lblDictionaryPath = new System.Windows.Forms.Label();
            this.txtDictionaryPath = new System.Windows.Forms.TextBox();
            this.btnDictionaryPath = new System.Windows.Forms.Button();
            this.tbpgAT = new System.Windows.Forms.TabPage();
            this.grpDeepLTranslate = new System.Windows.Forms.GroupBox();
            this.lblDeepLAPIkey = new System.Windows.Forms.Label();
            this.txtDeeplAPIkey = new System.Windows.Forms.TextBox();
            this.grpGoogleTranslate = new System.Windows.Forms.GroupBox();
            this.lblGoogleAPIkey = new System.Windows.Forms.Label();
            this.txtGoogleAPIkey = new System.Windows.Forms.TextBox();
            this.tbpgServers = new System.Windows.Forms.TabPage();
            this.gbxServerConfig = new System.Windows.Forms.GroupBox();
            this.dgServers = new DGVSimpleServerMaster();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.gbxAutoRevision = new System.Windows.Forms.GroupBox();
            this.rbAutoRevAlways = new System.Windows.Forms.RadioButton();
            this.rbAutoRevDialog = new System.Windows.Forms.RadioButton();
            this.rbAutoRevNever = new System.Windows.Forms.RadioButton();
            this.tbpgThreading = new System.Windows.Forms.TabPage();
            this.gbOptThreadFilter = new System.Windows.Forms.GroupBox();
            this.numThreadFilterChunkCnt = new System.Windows.Forms.NumericUpDown();
            this.lblThreadFilterChunkCnt = new System.Windows.Forms.Label();
            this.cbThreadFilterEnable = new System.Windows.Forms.CheckBox();
            this.numThreadFilterThreadCnt = new System.Windows.Forms.NumericUpDown();
            this.lblThreadFilterThreadCnt = new System.Windows.Forms.Label();
            this.tabOptions.SuspendLayout();
            this.tbpgUI.SuspendLayout();
            this.gbxAutoComplete.SuspendLayout();
            this.gbxTerm.SuspendLayout();
            this.gbxUpdates.SuspendLayout();
            this.gbxFilter.SuspendLayout();
            this.gbxView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowHeight)).BeginInit();
            this.tbpgFiles.SuspendLayout();
            this.gbxAutosaveBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAutosaveInterval)).BeginInit();
            this.gbxLoadFiles.SuspendLayout();
            this.tbpgDirectories.SuspendLayout();
            this.grpExternalPrograms.SuspendLayout();
            this.grpSpellcheck.SuspendLayout();
            this.tbpgAT.SuspendLayout();
            this.grpDeepLTranslate.SuspendLayout();
            this.grpGoogleTranslate.SuspendLayout();
            this.tbpgServers.SuspendLayout();
            this.gbxServerConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgServers)).BeginInit();
            this.gbxAutoRevision.SuspendLayout();
            this.tbpgThreading.SuspendLayout();
            this.gbOptThreadFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreadFilterChunkCnt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThreadFilterThreadCnt)).BeginInit();
            this.SuspendLayout();
            // 
            // chkValidLanguages
            // 
            this.chkValidLanguages.AutoSize = true;
            this.chkValidLanguages.Location = new System.Drawing.Point(6, 19);
            this.chkValidLanguages.Name = "chkValidLanguages";
            this.chkValidLanguages.Size = new System.Drawing.Size(188, 17);
            this.chkValidLanguages.TabIndex = 0;
            this.chkValidLanguages.Text = "&Validate language settings on load";
            this.chkValidLanguages.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(381, 591);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(285, 591);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // tabOptions
            // 
            this.tabOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabOptions.Controls.Add(this.tbpgUI);
            this.tabOptions.Controls.Add(this.tbpgFiles);
            this.tabOptions.Controls.Add(this.tbpgDirectories);
            this.tabOptions.Controls.Add(this.tbpgAT);
            this.tabOptions.Controls.Add(this.tbpgServers);
            this.tabOptions.Controls.Add(this.tbpgThreading);
            this.tabOptions.Location = new System.Drawing.Point(12, 12);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            this.tabOptions.Size = new System.Drawing.Size(459, 573);
            this.tabOptions.TabIndex = 0;
            // 
            // tbpgUI
            // 
            this.tbpgUI.Controls.Add(this.gbxAutoComplete);
            this.tbpgUI.Controls.Add(this.gbxTerm);
            this.tbpgUI.Controls.Add(this.gbxUpdates);
            this.tbpgUI.Controls.Add(this.gbxFilter);
            this.tbpgUI.Controls.Add(this.gbxView);
            this.tbpgUI.Location = new System.Drawing.Point(4, 22);
            this.tbpgUI.Name = "tbpgUI";
            this.tbpgUI.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgUI.Size = new System.Drawing.Size(451, 547);
            this.tbpgUI.TabIndex = 0;
            this.tbpgUI.Text = "User Interface";
            this.tbpgUI.UseVisualStyleBackColor = true;
            // 
            // gbxAutoComplete
            // 
            this.gbxAutoComplete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxAutoComplete.Controls.Add(this.chkEditAutoFilter);
            this.gbxAutoComplete.Controls.Add(this.chkAutoCompleteEnable);
            this.gbxAutoComplete.Location = new System.Drawing.Point(7, 351);
            this.gbxAutoComplete.Name = "gbxAutoComplete";
            this.gbxAutoComplete.Size = new System.Drawing.Size(438, 45);
            this.gbxAutoComplete.TabIndex = 4;
            this.gbxAutoComplete.TabStop = false;
            this.gbxAutoComplete.Text = "Autocomplete";
            // 
            // chkEditAutoFilter
            // 
            this.chkEditAutoFilter.AutoSize = true;
            this.chkEditAutoFilter.Location = new System.Drawing.Point(161, 19);
            this.chkEditAutoFilter.Name = "chkEditAutoFilter";
            this.chkEditAutoFilter.Size = new System.Drawing.Size(106, 17);
            this.chkEditAutoFilter.TabIndex = 1;
            this.chkEditAutoFilter.Text = "chkEditAutoFilter";
            this.chkEditAutoFilter.UseVisualStyleBackColor = true;
            // 
            // chkAutoCompleteEnable
            // 
            this.chkAutoCompleteEnable.AutoSize = true;
            this.chkAutoCompleteEnable.Location = new System.Drawing.Point(6, 19);
            this.chkAutoCompleteEnable.Name = "chkAutoCompleteEnable";
            this.chkAutoCompleteEnable.Size = new System.Drawing.Size(65, 17);
            this.chkAutoCompleteEnable.TabIndex = 0;
            this.chkAutoCompleteEnable.Text = "Enabled";
            this.chkAutoCompleteEnable.UseVisualStyleBackColor = true;
            this.chkAutoCompleteEnable.CheckedChanged += new System.EventHandler(this.chkboxAutoCompletion_CheckChanged);
            // 
            // gbxTerm
            // 
            this.gbxTerm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxTerm.Controls.Add(this.chkTrmMarkInvAuto);
            this.gbxTerm.Controls.Add(this.cbTermMatchEdit);
            this.gbxTerm.Controls.Add(this.rbTermAll);
            this.gbxTerm.Controls.Add(this.rbTermSingle);
            this.gbxTerm.Controls.Add(this.rbTermNone);
            this.gbxTerm.Location = new System.Drawing.Point(6, 405);
            this.gbxTerm.Name = "gbxTerm";
            this.gbxTerm.Size = new System.Drawing.Size(438, 136);
            this.gbxTerm.TabIndex = 3;
            this.gbxTerm.TabStop = false;
            this.gbxTerm.Text = "Terminology";
            // 
            // chkTrmMarkInvAuto
            // 
            this.chkTrmMarkInvAuto.AutoSize = true;
            this.chkTrmMarkInvAuto.Location = new System.Drawing.Point(7, 111);
            this.chkTrmMarkInvAuto.Name = "chkTrmMarkInvAuto";
            this.chkTrmMarkInvAuto.Size = new System.Drawing.Size(130, 17);
            this.chkTrmMarkInvAuto.TabIndex = 12;
            this.chkTrmMarkInvAuto.Text = "Term auto invalidation";
            this.chkTrmMarkInvAuto.UseVisualStyleBackColor = true;
            // 
            // cbTermMatchEdit
            // 
            this.cbTermMatchEdit.AutoSize = true;
            this.cbTermMatchEdit.Location = new System.Drawing.Point(8, 88);
            this.cbTermMatchEdit.Name = "cbTermMatchEdit";
            this.cbTermMatchEdit.Size = new System.Drawing.Size(98, 17);
            this.cbTermMatchEdit.TabIndex = 3;
            this.cbTermMatchEdit.Text = "Whenst Editing";
            this.cbTermMatchEdit.UseVisualStyleBackColor = true;
            this.cbTermMatchEdit.CheckedChanged += new System.EventHandler(this.cbTermmatchEditChg);
            // 
            // rbTermAll
            // 
            this.rbTermAll.AutoSize = true;
            this.rbTermAll.Location = new System.Drawing.Point(8, 65);
            this.rbTermAll.Name = "rbTermAll";
            this.rbTermAll.Size = new System.Drawing.Size(57, 17);
            this.rbTermAll.TabIndex = 2;
            this.rbTermAll.TabStop = true;
            this.rbTermAll.Text = "always";
            this.rbTermAll.UseVisualStyleBackColor = true;
            this.rbTermAll.CheckedChanged += new System.EventHandler(this.terminologyMarkModeButtongroup_CheckedChanged);
            // 
            // rbTermSingle
            // 
            this.rbTermSingle.AutoSize = true;
            this.rbTermSingle.Location = new System.Drawing.Point(8, 42);
            this.rbTermSingle.Name = "rbTermSingle";
            this.rbTermSingle.Size = new System.Drawing.Size(78, 17);
            this.rbTermSingle.TabIndex = 1;
            this.rbTermSingle.TabStop = true;
            this.rbTermSingle.Text = "current row";
            this.rbTermSingle.UseVisualStyleBackColor = true;
            this.rbTermSingle.CheckedChanged += new System.EventHandler(this.terminologyMarkModeButtongroup_CheckedChanged);
            // 
            // rbTermNone
            // 
            this.rbTermNone.AutoSize = true;
            this.rbTermNone.Location = new System.Drawing.Point(8, 19);
            this.rbTermNone.Name = "rbTermNone";
            this.rbTermNone.Size = new System.Drawing.Size(52, 17);
            this.rbTermNone.TabIndex = 0;
            this.rbTermNone.TabStop = true;
            this.rbTermNone.Text = "never";
            this.rbTermNone.UseVisualStyleBackColor = true;
            this.rbTermNone.CheckedChanged += new System.EventHandler(this.terminologyMarkModeButtongroup_CheckedChanged);
            // 
            // gbxUpdates
            // 
            this.gbxUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxUpdates.Controls.Add(this.chkCloseOnExitButton);
            this.gbxUpdates.Controls.Add(this.chkUpdates);
            this.gbxUpdates.Location = new System.Drawing.Point(6, 270);
            this.gbxUpdates.Name = "gbxUpdates";
            this.gbxUpdates.Size = new System.Drawing.Size(438, 75);
            this.gbxUpdates.TabIndex = 2;
            this.gbxUpdates.TabStop = false;
            this.gbxUpdates.Text = "General";
            // 
            // chkCloseOnExitButton
            // 
            this.chkCloseOnExitButton.AutoSize = true;
            this.chkCloseOnExitButton.Location = new System.Drawing.Point(9, 45);
            this.chkCloseOnExitButton.Name = "chkCloseOnExitButton";
            this.chkCloseOnExitButton.Size = new System.Drawing.Size(249, 17);
            this.chkCloseOnExitButton.TabIndex = 1;
            this.chkCloseOnExitButton.Text = "Close application when pressing the Exit Button";
            this.chkCloseOnExitButton.UseVisualStyleBackColor = true;
            // 
            // chkUpdates
            // 
            this.chkUpdates.AutoSize = true;
            this.chkUpdates.Location = new System.Drawing.Point(9, 22);
            this.chkUpdates.Name = "chkUpdates";
            this.chkUpdates.Size = new System.Drawing.Size(191, 17);
            this.chkUpdates.TabIndex = 0;
            this.chkUpdates.Text = "Check for &Updates at program start";
            this.chkUpdates.UseVisualStyleBackColor = true;
            // 
            // gbxFilter
            // 
            this.gbxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxFilter.Controls.Add(this.chkDynFilter);
            this.gbxFilter.Location = new System.Drawing.Point(6, 213);
            this.gbxFilter.Name = "gbxFilter";
            this.gbxFilter.Size = new System.Drawing.Size(438, 51);
            this.gbxFilter.TabIndex = 1;
            this.gbxFilter.TabStop = false;
            this.gbxFilter.Text = "Filter";
            // 
            // chkDynFilter
            // 
            this.chkDynFilter.AutoSize = true;
            this.chkDynFilter.Location = new System.Drawing.Point(9, 22);
            this.chkDynFilter.Name = "chkDynFilter";
            this.chkDynFilter.Size = new System.Drawing.Size(141, 17);
            this.chkDynFilter.TabIndex = 0;
            this.chkDynFilter.Text = "Dynamisch Aktualisieren";
            this.chkDynFilter.UseVisualStyleBackColor = true;
            // 
            // gbxView
            // 
            this.gbxView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxView.Controls.Add(this.lblHighlightLength);
            this.gbxView.Controls.Add(this.chkEnableRTL);
            this.gbxView.Controls.Add(this.colorHighlightLength);
            this.gbxView.Controls.Add(this.chkCompressedNumber);
            this.gbxView.Controls.Add(this.chkHighlightLength);
            this.gbxView.Controls.Add(this.chkAutoRowHeight);
            this.gbxView.Controls.Add(this.lblLines);
            this.gbxView.Controls.Add(this.lblLanguage);
            this.gbxView.Controls.Add(this.cbxMenuLanguage);
            this.gbxView.Controls.Add(this.lblNumRowHeight);
            this.gbxView.Controls.Add(this.numRowHeight);
            this.gbxView.Location = new System.Drawing.Point(6, 6);
            this.gbxView.Name = "gbxView";
            this.gbxView.Size = new System.Drawing.Size(438, 201);
            this.gbxView.TabIndex = 0;
            this.gbxView.TabStop = false;
            this.gbxView.Text = "View";
            // 
            // lblHighlightLength
            // 
            this.lblHighlightLength.AutoSize = true;
            this.lblHighlightLength.Location = new System.Drawing.Point(24, 133);
            this.lblHighlightLength.Name = "lblHighlightLength";
            this.lblHighlightLength.Size = new System.Drawing.Size(80, 13);
            this.lblHighlightLength.TabIndex = 7;
            this.lblHighlightLength.Text = "Hi&ghtlight color:";
            // 
            // chkEnableRTL
            // 
            this.chkEnableRTL.AutoSize = true;
            this.chkEnableRTL.Location = new System.Drawing.Point(9, 178);
            this.chkEnableRTL.Name = "chkEnableRTL";
            this.chkEnableRTL.Size = new System.Drawing.Size(118, 17);
            this.chkEnableRTL.TabIndex = 10;
            this.chkEnableRTL.Text = "Righ&t-to-left support";
            this.chkEnableRTL.UseVisualStyleBackColor = true;
            // 
            // colorHighlightLength
            // 
            this.colorHighlightLength.Color = System.Drawing.Color.White;
            this.colorHighlightLength.Columns = 10;
            this.colorHighlightLength.Location = new System.Drawing.Point(134, 130);
            this.colorHighlightLength.Name = "colorHighlightLength";
            this.colorHighlightLength.Size = new System.Drawing.Size(61, 19);
            this.colorHighlightLength.TabIndex = 8;
            // 
            // chkCompressedNumber
            // 
            this.chkCompressedNumber.AutoSize = true;
            this.chkCompressedNumber.Location = new System.Drawing.Point(9, 155);
            this.chkCompressedNumber.Name = "chkCompressedNumber";
            this.chkCompressedNumber.Size = new System.Drawing.Size(262, 17);
            this.chkCompressedNumber.TabIndex = 9;
            this.chkCompressedNumber.Text = "Display c&ompressed number of texts for databases";
            this.chkCompressedNumber.UseVisualStyleBackColor = true;
            // 
            // chkHighlightLength
            // 
            this.chkHighlightLength.AutoSize = true;
            this.chkHighlightLength.Location = new System.Drawing.Point(9, 107);
            this.chkHighlightLength.Name = "chkHighlightLength";
            this.chkHighlightLength.Size = new System.Drawing.Size(259, 17);
            this.chkHighlightLength.TabIndex = 6;
            this.chkHighlightLength.Text = "Acti&vate highlighting of long texts for new projects";
            this.chkHighlightLength.UseVisualStyleBackColor = true;
            // 
            // chkAutoRowHeight
            // 
            this.chkAutoRowHeight.AutoSize = true;
            this.chkAutoRowHeight.Location = new System.Drawing.Point(9, 58);
            this.chkAutoRowHeight.Name = "chkAutoRowHeight";
            this.chkAutoRowHeight.Size = new System.Drawing.Size(130, 17);
            this.chkAutoRowHeight.TabIndex = 2;
            this.chkAutoRowHeight.Text = "Automatic &row heights";
            this.chkAutoRowHeight.UseVisualStyleBackColor = true;
            this.chkAutoRowHeight.CheckedChanged += new System.EventHandler(this.chkAutoRowHeight_CheckedChanged);
            // 
            // lblLines
            // 
            this.lblLines.AutoSize = true;
            this.lblLines.Location = new System.Drawing.Point(201, 83);
            this.lblLines.Name = "lblLines";
            this.lblLines.Size = new System.Drawing.Size(28, 13);
            this.lblLines.TabIndex = 5;
            this.lblLines.Text = "lines";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(6, 15);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(58, 13);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "&Language:";
            // 
            // cbxMenuLanguage
            // 
            this.cbxMenuLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMenuLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxMenuLanguage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxMenuLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMenuLanguage.FormattingEnabled = true;
            this.cbxMenuLanguage.Location = new System.Drawing.Point(9, 31);
            this.cbxMenuLanguage.Name = "cbxMenuLanguage";
            this.cbxMenuLanguage.Size = new System.Drawing.Size(423, 21);
            this.cbxMenuLanguage.TabIndex = 1;
            // 
            // lblNumRowHeight
            // 
            this.lblNumRowHeight.AutoSize = true;
            this.lblNumRowHeight.Location = new System.Drawing.Point(24, 83);
            this.lblNumRowHeight.Name = "lblNumRowHeight";
            this.lblNumRowHeight.Size = new System.Drawing.Size(106, 13);
            this.lblNumRowHeight.TabIndex = 3;
            this.lblNumRowHeight.Text = "Maximum row &height:";
            // 
            // numRowHeight
            // 
            this.numRowHeight.Location = new System.Drawing.Point(134, 81);
            this.numRowHeight.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.numRowHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRowHeight.Name = "numRowHeight";
            this.numRowHeight.Size = new System.Drawing.Size(61, 20);
            this.numRowHeight.TabIndex = 4;
            this.numRowHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // tbpgFiles
            // 
            this.tbpgFiles.Controls.Add(this.gbxAutosaveBackup);
            this.tbpgFiles.Controls.Add(this.gbxLoadFiles);
            this.tbpgFiles.Location = new System.Drawing.Point(4, 22);
            this.tbpgFiles.Name = "tbpgFiles";
            this.tbpgFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgFiles.Size = new System.Drawing.Size(451, 547);
            this.tbpgFiles.TabIndex = 2;
            this.tbpgFiles.Text = "Files";
            this.tbpgFiles.UseVisualStyleBackColor = true;
            // 
            // gbxAutosaveBackup
            // 
            this.gbxAutosaveBackup.Controls.Add(this.chkBackup);
            this.gbxAutosaveBackup.Controls.Add(this.chkAutosave);
            this.gbxAutosaveBackup.Controls.Add(this.brabevioBackupFormat);
            this.gbxAutosaveBackup.Controls.Add(this.numAutosaveInterval);
            this.gbxAutosaveBackup.Controls.Add(this.lblBackupFormat);
            this.gbxAutosaveBackup.Controls.Add(this.lblAutosaveInterval);
            this.gbxAutosaveBackup.Location = new System.Drawing.Point(6, 64);
            this.gbxAutosaveBackup.Name = "gbxAutosaveBackup";
            this.gbxAutosaveBackup.Size = new System.Drawing.Size(438, 126);
            this.gbxAutosaveBackup.TabIndex = 8;
            this.gbxAutosaveBackup.TabStop = false;
            this.gbxAutosaveBackup.Text = "Autosave";
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Location = new System.Drawing.Point(6, 72);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(238, 17);
            this.chkBackup.TabIndex = 4;
            this.chkBackup.Text = "Create backup when saving or exporting files";
            this.chkBackup.UseVisualStyleBackColor = true;
            this.chkBackup.CheckedChanged += new System.EventHandler(this.chkBackup_CheckedChanged);
            // 
            // chkAutosave
            // 
            this.chkAutosave.AutoSize = true;
            this.chkAutosave.Location = new System.Drawing.Point(6, 22);
            this.chkAutosave.Name = "chkAutosave";
            this.chkAutosave.Size = new System.Drawing.Size(92, 17);
            this.chkAutosave.TabIndex = 1;
            this.chkAutosave.Text = "&Autosave files";
            this.chkAutosave.UseVisualStyleBackColor = true;
            this.chkAutosave.CheckedChanged += new System.EventHandler(this.chkAutosave_CheckedChanged);
            // 
            // brabevioBackupFormat
            // 
            this.brabevioBackupFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.brabevioBackupFormat.FormattingEnabled = true;
            this.brabevioBackupFormat.Items.AddRange(new object[] {
            ".000.bak.<ext>",
            ".<ext>.000.bak"});
            this.brabevioBackupFormat.Location = new System.Drawing.Point(299, 93);
            this.brabevioBackupFormat.Name = "brabevioBackupFormat";
            this.brabevioBackupFormat.Size = new System.Drawing.Size(121, 21);
            this.brabevioBackupFormat.TabIndex = 6;
            // 
            // numAutosaveInterval
            // 
            this.numAutosaveInterval.Location = new System.Drawing.Point(299, 45);
            this.numAutosaveInterval.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numAutosaveInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAutosaveInterval.Name = "numAutosaveInterval";
            this.numAutosaveInterval.Size = new System.Drawing.Size(46, 20);
            this.numAutosaveInterval.TabIndex = 2;
            this.numAutosaveInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblBackupFormat
            // 
            this.lblBackupFormat.AutoSize = true;
            this.lblBackupFormat.Location = new System.Drawing.Point(26, 96);
            this.lblBackupFormat.Name = "lblBackupFormat";
            this.lblBackupFormat.Size = new System.Drawing.Size(124, 13);
            this.lblBackupFormat.TabIndex = 5;
            this.lblBackupFormat.Text = "Backup file name format:";
            // 
            // lblAutosaveInterval
            // 
            this.lblAutosaveInterval.AutoSize = true;
            this.lblAutosaveInterval.Location = new System.Drawing.Point(23, 47);
            this.lblAutosaveInterval.Name = "lblAutosaveInterval";
            this.lblAutosaveInterval.Size = new System.Drawing.Size(142, 13);
            this.lblAutosaveInterval.TabIndex = 3;
            this.lblAutosaveInterval.Text = "Autosave &interval in minutes:";
            // 
            // gbxLoadFiles
            // 
            this.gbxLoadFiles.Controls.Add(this.chkValidLanguages);
            this.gbxLoadFiles.Location = new System.Drawing.Point(6, 6);
            this.gbxLoadFiles.Name = "gbxLoadFiles";
            this.gbxLoadFiles.Size = new System.Drawing.Size(438, 52);
            this.gbxLoadFiles.TabIndex = 7;
            this.gbxLoadFiles.TabStop = false;
            this.gbxLoadFiles.Text = "Load file";
            // 
            // tbpgDirectories
            // 
            this.tbpgDirectories.Controls.Add(this.grpExternalPrograms);
            this.tbpgDirectories.Controls.Add(this.grpSpellcheck);
            this.tbpgDirectories.Location = new System.Drawing.Point(4, 22);
            this.tbpgDirectories.Name = "tbpgDirectories";
            this.tbpgDirectories.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgDirectories.Size = new System.Drawing.Size(451, 547);
            this.tbpgDirectories.TabIndex = 3;
            this.tbpgDirectories.Text = "Directories";
            this.tbpgDirectories.UseVisualStyleBackColor = true;
            // 
            // grpExternalPrograms
            // 
            this.grpExternalPrograms.Controls.Add(this.btnSelectPath);
            this.grpExternalPrograms.Controls.Add(this.txtPGDump);
            this.grpExternalPrograms.Controls.Add(this.lblPGDump);
            this.grpExternalPrograms.Location = new System.Drawing.Point(6, 149);
            this.grpExternalPrograms.Name = "grpExternalPrograms";
            this.grpExternalPrograms.Size = new System.Drawing.Size(439, 68);
            this.grpExternalPrograms.TabIndex = 8;
            this.grpExternalPrograms.TabStop = false;
            this.grpExternalPrograms.Text = "External programs";
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Location = new System.Drawing.Point(408, 38);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(25, 23);
            this.btnSelectPath.TabIndex = 12;
            this.btnSelectPath.Text = "...";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // txtPGDump
            // 
            this.txtPGDump.Location = new System.Drawing.Point(6, 38);
            this.txtPGDump.Name = "txtPGDump";
            this.txtPGDump.Size = new System.Drawing.Size(396, 20);
            this.txtPGDump.TabIndex = 11;
            // 
            // lblPGDump
            // 
            this.lblPGDump.AutoSize = true;
            this.lblPGDump.Location = new System.Drawing.Point(3, 22);
            this.lblPGDump.Name = "lblPGDump";
            this.lblPGDump.Size = new System.Drawing.Size(111, 13);
            this.lblPGDump.TabIndex = 10;
            this.lblPGDump.Text = "Path to pg_dump.exe:";
            // 
            // grpSpellcheck
            // 
            this.grpSpellcheck.Controls.Add(this.txtUserDictionaryPath);
            this.grpSpellcheck.Controls.Add(this.lblUserDictionaryPath);
            this.grpSpellcheck.Controls.Add(this.btnUserDictionaryPath);
            this.grpSpellcheck.Controls.Add(this.chkActivateSpellCheck);
            this.grpSpellcheck.Controls.Add(this.lblDictionaryPath);
            this.grpSpellcheck.Controls.Add(this.txtDictionaryPath);
            this.grpSpellcheck.Controls.Add(this.btnDictionaryPath);
            this.grpSpellcheck.Location = new System.Drawing.Point(6, 6);
            this.grpSpellcheck.Name = "grpSpellcheck";
            this.grpSpellcheck.Size = new System.Drawing.Size(439, 131);
            this.grpSpellcheck.TabIndex = 7;
            this.grpSpellcheck.TabStop = false;
            this.grpSpellcheck.Text = "Spell check";
            // 
            // txtUserDictionaryPath
            // 
            this.txtUserDictionaryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserDictionaryPath.Location = new System.Drawing.Point(6, 101);
            this.txtUserDictionaryPath.Name = "txtUserDictionaryPath";
            this.txtUserDictionaryPath.Size = new System.Drawing.Size(396, 20);
            this.txtUserDictionaryPath.TabIndex = 5;
            // 
            // lblUserDictionaryPath
            // 
            this.lblUserDictionaryPath.AutoSize = true;
            this.lblUserDictionaryPath.Location = new System.Drawing.Point(3, 85);
            this.lblUserDictionaryPath.Name = "lblUserDictionaryPath";
            this.lblUserDictionaryPath.Size = new System.Drawing.Size(107, 13);
            this.lblUserDictionaryPath.TabIndex = 4;
            this.lblUserDictionaryPath.Text = "&User Dictionary Path:";
            // 
            // btnUserDictionaryPath
            // 
            this.btnUserDictionaryPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUserDictionaryPath.Location = new System.Drawing.Point(408, 98);
            this.btnUserDictionaryPath.Name = "btnUserDictionaryPath";
            this.btnUserDictionaryPath.Size = new System.Drawing.Size(25, 23);
            this.btnUserDictionaryPath.TabIndex = 6;
            this.btnUserDictionaryPath.Text = "...";
            this.btnUserDictionaryPath.UseVisualStyleBackColor = true;
            this.btnUserDictionaryPath.Click += new System.EventHandler(this.btnUserDictionaryPath_Click);
            // 
            // chkActivateSpellCheck
            // 
            this.chkActivateSpellCheck.AutoSize = true;
            this.chkActivateSpellCheck.Location = new System.Drawing.Point(6, 25);
            this.chkActivateSpellCheck.Name = "chkActivateSpellCheck";
            this.chkActivateSpellCheck.Size = new System.Drawing.Size(200, 17);
            this.chkActivateSpellCheck.TabIndex = 0;
            this.chkActivateSpellCheck.Text = "&Activate spell check for new projects";
            this.chkActivateSpellCheck.UseVisualStyleBackColor = true;
            // 
            // lblDictionaryPath
            // 
            this.lblDictionaryPath.AutoSize = true;
            this.lblDictionaryPath.Location = new System.Drawing.Point(3, 45);
            this.lblDictionaryPath.Name = "lblDictionaryPath";
            this.lblDictionaryPath.Size = new System.Drawing.Size(115, 13);
            this.lblDictionaryPath.TabIndex = 1;
            this.lblDictionaryPath.Text = "&Global Dictionary Path:";
            // 
            // txtDictionaryPath
            // 
            this.txtDictionaryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDictionaryPath.Location = new System.Drawing.Point(6, 61);
            this.txtDictionaryPath.Name = "txtDictionaryPath";
            this.txtDictionaryPath.Size = new System.Drawing.Size(396, 20);
            this.txtDictionaryPath.TabIndex = 2;
            // 
            // btnDictionaryPath
            // 
            this.btnDictionaryPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDictionaryPath.Location = new System.Drawing.Point(408, 59);
            this.btnDictionaryPath.Name = "btnDictionaryPath";
            this.btnDictionaryPath.Size = new System.Drawing.Size(25, 23);
            this.btnDictionaryPath.TabIndex = 3;
            this.btnDictionaryPath.Text = "...";
            this.btnDictionaryPath.UseVisualStyleBackColor = true;
            this.btnDictionaryPath.Click += new System.EventHandler(this.btnDictionaryPath_Click);
            // 
            // tbpgAT
            // 
            this.tbpgAT.Controls.Add(this.grpDeepLTranslate);
            this.tbpgAT.Controls.Add(this.grpGoogleTranslate);
            this.tbpgAT.Location = new System.Drawing.Point(4, 22);
            this.tbpgAT.Name = "tbpgAT";
            this.tbpgAT.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgAT.Size = new System.Drawing.Size(451, 547);
            this.tbpgAT.TabIndex = 4;
            this.tbpgAT.Text = "AutoTranslation";
            this.tbpgAT.UseVisualStyleBackColor = true;
            // 
            // grpDeepLTranslate
            // 
            this.grpDeepLTranslate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDeepLTranslate.Controls.Add(this.lblDeepLAPIkey);
            this.grpDeepLTranslate.Controls.Add(this.txtDeeplAPIkey);
            this.grpDeepLTranslate.Location = new System.Drawing.Point(7, 93);
            this.grpDeepLTranslate.Name = "grpDeepLTranslate";
            this.grpDeepLTranslate.Size = new System.Drawing.Size(438, 81);
            this.grpDeepLTranslate.TabIndex = 3;
            this.grpDeepLTranslate.TabStop = false;
            this.grpDeepLTranslate.Text = "DeepL Translator";
            // 
            // lblDeepLAPIkey
            // 
            this.lblDeepLAPIkey.AutoSize = true;
            this.lblDeepLAPIkey.Location = new System.Drawing.Point(3, 22);
            this.lblDeepLAPIkey.Name = "lblDeepLAPIkey";
            this.lblDeepLAPIkey.Size = new System.Drawing.Size(47, 13);
            this.lblDeepLAPIkey.TabIndex = 1;
            this.lblDeepLAPIkey.Text = "API key:";
            // 
            // txtDeeplAPIkey
            // 
            this.txtDeeplAPIkey.Location = new System.Drawing.Point(6, 38);
            this.txtDeeplAPIkey.Name = "txtDeeplAPIkey";
            this.txtDeeplAPIkey.Size = new System.Drawing.Size(406, 20);
            this.txtDeeplAPIkey.TabIndex = 0;
            // 
            // grpGoogleTranslate
            // 
            this.grpGoogleTranslate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpGoogleTranslate.Controls.Add(this.lblGoogleAPIkey);
            this.grpGoogleTranslate.Controls.Add(this.txtGoogleAPIkey);
            this.grpGoogleTranslate.Location = new System.Drawing.Point(6, 6);
            this.grpGoogleTranslate.Name = "grpGoogleTranslate";
            this.grpGoogleTranslate.Size = new System.Drawing.Size(438, 81);
            this.grpGoogleTranslate.TabIndex = 2;
            this.grpGoogleTranslate.TabStop = false;
            this.grpGoogleTranslate.Text = "Google Translate";
            // 
            // lblGoogleAPIkey
            // 
            this.lblGoogleAPIkey.AutoSize = true;
            this.lblGoogleAPIkey.Location = new System.Drawing.Point(3, 22);
            this.lblGoogleAPIkey.Name = "lblGoogleAPIkey";
            this.lblGoogleAPIkey.Size = new System.Drawing.Size(47, 13);
            this.lblGoogleAPIkey.TabIndex = 1;
            this.lblGoogleAPIkey.Text = "API key:";
            // 
            // txtGoogleAPIkey
            // 
            this.txtGoogleAPIkey.Location = new System.Drawing.Point(6, 38);
            this.txtGoogleAPIkey.Name = "txtGoogleAPIkey";
            this.txtGoogleAPIkey.Size = new System.Drawing.Size(406, 20);
            this.txtGoogleAPIkey.TabIndex = 0;
            // 
            // tbpgServers
            // 
            this.tbpgServers.Controls.Add(this.gbxServerConfig);
            this.tbpgServers.Controls.Add(this.gbxAutoRevision);
            this.tbpgServers.Location = new System.Drawing.Point(4, 22);
            this.tbpgServers.Name = "tbpgServers";
            this.tbpgServers.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgServers.Size = new System.Drawing.Size(451, 547);
            this.tbpgServers.TabIndex = 1;
            this.tbpgServers.Text = "Servers";
            this.tbpgServers.UseVisualStyleBackColor = true;
            // 
            // gbxServerConfig
            // 
            this.gbxServerConfig.Controls.Add(this.dgServers);
            this.gbxServerConfig.Controls.Add(this.btnAdd);
            this.gbxServerConfig.Controls.Add(this.btnDown);
            this.gbxServerConfig.Controls.Add(this.btnRemove);
            this.gbxServerConfig.Controls.Add(this.btnUp);
            this.gbxServerConfig.Controls.Add(this.btnTest);
            this.gbxServerConfig.Location = new System.Drawing.Point(6, 6);
            this.gbxServerConfig.Name = "gbxServerConfig";
            this.gbxServerConfig.Size = new System.Drawing.Size(439, 252);
            this.gbxServerConfig.TabIndex = 8;
            this.gbxServerConfig.TabStop = false;
            this.gbxServerConfig.Text = "Server configuation";
            // 
            // dgServers
            // 
            this.dgServers.AllowUserToAddRows = false;
            this.dgServers.AllowUserToDeleteRows = false;
            this.dgServers.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(220)))), ((int)(((byte)(225)))));
            this.dgServers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgServers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgServers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgServers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgServers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dgServers.Location = new System.Drawing.Point(6, 19);
            this.dgServers.MultiSelect = false;
            this.dgServers.Name = "dgServers";
            this.dgServers.RowHeadersVisible = false;
            this.dgServers.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgServers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgServers.SelRowIndex = int.MinValue;
            this.dgServers.Size = new System.Drawing.Size(331, 227);
            this.dgServers.TabIndex = 0;
            this.dgServers.VirtualMode = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(343, 19);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Location = new System.Drawing.Point(343, 106);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(90, 23);
            this.btnDown.TabIndex = 4;
            this.btnDown.Text = "&Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(343, 48);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(90, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.Location = new System.Drawing.Point(343, 77);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(90, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "&Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Location = new System.Drawing.Point(343, 223);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(90, 23);
            this.btnTest.TabIndex = 6;
            this.btnTest.Text = "&Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // gbxAutoRevision
            // 
            this.gbxAutoRevision.Controls.Add(this.rbAutoRevAlways);
            this.gbxAutoRevision.Controls.Add(this.rbAutoRevDialog);
            this.gbxAutoRevision.Controls.Add(this.rbAutoRevNever);
            this.gbxAutoRevision.Location = new System.Drawing.Point(6, 264);
            this.gbxAutoRevision.Name = "gbxAutoRevision";
            this.gbxAutoRevision.Size = new System.Drawing.Size(439, 89);
            this.gbxAutoRevision.TabIndex = 7;
            this.gbxAutoRevision.TabStop = false;
            this.gbxAutoRevision.Text = "Automatic revisions";
            // 
            // rbAutoRevAlways
            // 
            this.rbAutoRevAlways.AutoSize = true;
            this.rbAutoRevAlways.Location = new System.Drawing.Point(6, 65);
            this.rbAutoRevAlways.Name = "rbAutoRevAlways";
            this.rbAutoRevAlways.Size = new System.Drawing.Size(120, 17);
            this.rbAutoRevAlways.TabIndex = 2;
            this.rbAutoRevAlways.TabStop = true;
            this.rbAutoRevAlways.Text = "automatic Revisions";
            this.rbAutoRevAlways.UseVisualStyleBackColor = true;
            this.rbAutoRevAlways.CheckedChanged += new System.EventHandler(this.RBtnAutoRevGrp_CheckedChanged);
            // 
            // rbAutoRevDialog
            // 
            this.rbAutoRevDialog.AutoSize = true;
            this.rbAutoRevDialog.Location = new System.Drawing.Point(6, 42);
            this.rbAutoRevDialog.Name = "rbAutoRevDialog";
            this.rbAutoRevDialog.Size = new System.Drawing.Size(85, 17);
            this.rbAutoRevDialog.TabIndex = 1;
            this.rbAutoRevDialog.TabStop = true;
            this.rbAutoRevDialog.Text = "Show Dialog";
            this.rbAutoRevDialog.UseVisualStyleBackColor = true;
            this.rbAutoRevDialog.CheckedChanged += new System.EventHandler(this.RBtnAutoRevGrp_CheckedChanged);
            // 
            // rbAutoRevNever
            // 
            this.rbAutoRevNever.AutoSize = true;
            this.rbAutoRevNever.Location = new System.Drawing.Point(6, 19);
            this.rbAutoRevNever.Name = "rbAutoRevNever";
            this.rbAutoRevNever.Size = new System.Drawing.Size(88, 17);
            this.rbAutoRevNever.TabIndex = 0;
            this.rbAutoRevNever.Text = "No Revisions";
            this.rbAutoRevNever.UseVisualStyleBackColor = true;
            this.rbAutoRevNever.CheckedChanged += new System.EventHandler(this.RBtnAutoRevGrp_CheckedChanged);
            // 
            // tbpgThreading
            // 
            this.tbpgThreading.Controls.Add(this.gbOptThreadFilter);
            this.tbpgThreading.Location = new System.Drawing.Point(4, 22);
            this.tbpgThreading.Name = "tbpgThreading";
            this.tbpgThreading.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgThreading.Size = new System.Drawing.Size(451, 547);
            this.tbpgThreading.TabIndex = 5;
            this.tbpgThreading.Text = "Multithreading";
            this.tbpgThreading.UseVisualStyleBackColor = true;
            // 
            // gbOptThreadFilter
            // 
            this.gbOptThreadFilter.Controls.Add(this.numThreadFilterChunkCnt);
            this.gbOptThreadFilter.Controls.Add(this.lblThreadFilterChunkCnt);
            this.gbOptThreadFilter.Controls.Add(this.cbThreadFilterEnable);
            this.gbOptThreadFilter.Controls.Add(this.numThreadFilterThreadCnt);
            this.gbOptThreadFilter.Controls.Add(this.lblThreadFilterThreadCnt);
            this.gbOptThreadFilter.Location = new System.Drawing.Point(6, 6);
            this.gbOptThreadFilter.Name = "gbOptThreadFilter";
            this.gbOptThreadFilter.Size = new System.Drawing.Size(438, 127);
            this.gbOptThreadFilter.TabIndex = 9;
            this.gbOptThreadFilter.TabStop = false;
            this.gbOptThreadFilter.Text = "Filter";
            // 
            // numThreadFilterChunkCnt
            // 
            this.numThreadFilterChunkCnt.Location = new System.Drawing.Point(299, 73);
            this.numThreadFilterChunkCnt.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numThreadFilterChunkCnt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThreadFilterChunkCnt.Name = "numThreadFilterChunkCnt";
            this.numThreadFilterChunkCnt.Size = new System.Drawing.Size(46, 20);
            this.numThreadFilterChunkCnt.TabIndex = 4;
            this.numThreadFilterChunkCnt.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThreadFilterChunkCnt.ValueChanged += new System.EventHandler(this.hChunkCountChanged);
            // 
            // lblThreadFilterChunkCnt
            // 
            this.lblThreadFilterChunkCnt.AutoSize = true;
            this.lblThreadFilterChunkCnt.Location = new System.Drawing.Point(23, 75);
            this.lblThreadFilterChunkCnt.Name = "lblThreadFilterChunkCnt";
            this.lblThreadFilterChunkCnt.Size = new System.Drawing.Size(95, 13);
            this.lblThreadFilterChunkCnt.TabIndex = 5;
            this.lblThreadFilterChunkCnt.Text = "Number of Chunks";
            // 
            // cbThreadFilterEnable
            // 
            this.cbThreadFilterEnable.AutoSize = true;
            this.cbThreadFilterEnable.Location = new System.Drawing.Point(6, 22);
            this.cbThreadFilterEnable.Name = "cbThreadFilterEnable";
            this.cbThreadFilterEnable.Size = new System.Drawing.Size(118, 17);
            this.cbThreadFilterEnable.TabIndex = 1;
            this.cbThreadFilterEnable.Text = "Use MultiThreading";
            this.cbThreadFilterEnable.UseVisualStyleBackColor = true;
            this.cbThreadFilterEnable.CheckedChanged += new System.EventHandler(this.hThreadEnableChg);
            // 
            // numThreadFilterThreadCnt
            // 
            this.numThreadFilterThreadCnt.Location = new System.Drawing.Point(299, 45);
            this.numThreadFilterThreadCnt.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numThreadFilterThreadCnt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThreadFilterThreadCnt.Name = "numThreadFilterThreadCnt";
            this.numThreadFilterThreadCnt.Size = new System.Drawing.Size(46, 20);
            this.numThreadFilterThreadCnt.TabIndex = 2;
            this.numThreadFilterThreadCnt.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThreadFilterThreadCnt.ValueChanged += new System.EventHandler(this.hTrhreadCountChanged);
            // 
            // lblThreadFilterThreadCnt
            // 
            this.lblThreadFilterThreadCnt.AutoSize = true;
            this.lblThreadFilterThreadCnt.Location = new System.Drawing.Point(23, 47);
            this.lblThreadFilterThreadCnt.Name = "lblThreadFilterThreadCnt";
            this.lblThreadFilterThreadCnt.Size = new System.Drawing.Size(98, 13);
            this.lblThreadFilterThreadCnt.TabIndex = 3;
            this.lblThreadFilterThreadCnt.Text = "Number of Threads";
            // 
            // frmOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(483, 626);
            this.Controls.Add(this.tabOptions);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tabOptions.ResumeLayout(false);
            this.tbpgUI.ResumeLayout(false);
            this.gbxAutoComplete.ResumeLayout(false);
            this.gbxAutoComplete.PerformLayout();
            this.gbxTerm.ResumeLayout(false);
            this.gbxTerm.PerformLayout();
            this.gbxUpdates.ResumeLayout(false);
            this.gbxUpdates.PerformLayout();
            this.gbxFilter.ResumeLayout(false);
            this.gbxFilter.PerformLayout();
            this.gbxView.ResumeLayout(false);
            this.gbxView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRowHeight)).EndInit();
            this.tbpgFiles.ResumeLayout(false);
            this.gbxAutosaveBackup.ResumeLayout(false);
            this.gbxAutosaveBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAutosaveInterval)).EndInit();
            this.gbxLoadFiles.ResumeLayout(false);
            this.gbxLoadFiles.PerformLayout();
            this.tbpgDirectories.ResumeLayout(false);
            this.grpExternalPrograms.ResumeLayout(false);
            this.grpExternalPrograms.PerformLayout();
            this.grpSpellcheck.ResumeLayout(false);
            this.grpSpellcheck.PerformLayout();
            this.tbpgAT.ResumeLayout(false);
            this.grpDeepLTranslate.ResumeLayout(false);
            this.grpDeepLTranslate.PerformLayout();
            this.grpGoogleTranslate.ResumeLayout(false);
            this.grpGoogleTranslate.PerformLayout();
            this.tbpgServers.ResumeLayout(false);
            this.gbxServerConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgServers)).EndInit();
            this.gbxAutoRevision.ResumeLayout(false);
            this.gbxAutoRevision.PerformLayout();
            this.tbpgThreading.ResumeLayout(false);
            this.gbOptThreadFilter.ResumeLayout(false);
            this.gbOptThreadFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreadFilterChunkCnt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThreadFilterThreadCnt)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tbpgUI;
        private System.Windows.Forms.CheckBox chkDynFilter;
        private System.Windows.Forms.CheckBox chkEnableRTL;
        private System.Windows.Forms.ComboBox cbxMenuLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.TabPage tbpgServers;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnRemove;
        private DGVSimpleServerMaster dgServers;
        private System.Windows.Forms.TabPage tbpgFiles;
        private System.Windows.Forms.CheckBox chkValidLanguages;
        private System.Windows.Forms.Label lblNumRowHeight;
        private System.Windows.Forms.NumericUpDown numRowHeight;
        private System.Windows.Forms.CheckBox chkAutoRowHeight;
        private System.Windows.Forms.Label lblLines;
        private System.Windows.Forms.GroupBox gbxView;
        private System.Windows.Forms.GroupBox gbxFilter;
        private System.Windows.Forms.CheckBox chkCompressedNumber;
        private System.Windows.Forms.Label lblHighlightLength;
        private PJLControls.ColorPicker colorHighlightLength;
        private System.Windows.Forms.CheckBox chkHighlightLength;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.TextBox txtDictionaryPath;
        private System.Windows.Forms.Label lblDictionaryPath;
        private System.Windows.Forms.Button btnDictionaryPath;
        private System.Windows.Forms.CheckBox chkActivateSpellCheck;
        private System.Windows.Forms.TabPage tbpgDirectories;
        private System.Windows.Forms.Button btnUserDictionaryPath;
        private System.Windows.Forms.TextBox txtUserDictionaryPath;
        private System.Windows.Forms.Label lblUserDictionaryPath;
        private System.Windows.Forms.Label lblAutosaveInterval;
        private System.Windows.Forms.NumericUpDown numAutosaveInterval;
        private System.Windows.Forms.CheckBox chkAutosave;
        private System.Windows.Forms.GroupBox gbxUpdates;
        private System.Windows.Forms.CheckBox chkUpdates;
        private System.Windows.Forms.GroupBox grpExternalPrograms;
        private System.Windows.Forms.GroupBox grpSpellcheck;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.TextBox txtPGDump;
        private System.Windows.Forms.Label lblPGDump;
        private System.Windows.Forms.CheckBox chkBackup;
        private System.Windows.Forms.ComboBox brabevioBackupFormat;
        private System.Windows.Forms.Label lblBackupFormat;
        private System.Windows.Forms.CheckBox chkCloseOnExitButton;
        private System.Windows.Forms.TabPage tbpgAT;
        private System.Windows.Forms.GroupBox grpGoogleTranslate;
        private System.Windows.Forms.Label lblGoogleAPIkey;
        private System.Windows.Forms.TextBox txtGoogleAPIkey;
        private System.Windows.Forms.GroupBox gbxTerm;
        private System.Windows.Forms.RadioButton rbTermAll;
        private System.Windows.Forms.RadioButton rbTermSingle;
        private System.Windows.Forms.RadioButton rbTermNone;
        private System.Windows.Forms.GroupBox gbxAutoRevision;
        private System.Windows.Forms.RadioButton rbAutoRevAlways;
        private System.Windows.Forms.RadioButton rbAutoRevDialog;
        private System.Windows.Forms.RadioButton rbAutoRevNever;
        private System.Windows.Forms.GroupBox gbxServerConfig;
        private System.Windows.Forms.GroupBox gbxAutoComplete;
        private System.Windows.Forms.CheckBox chkAutoCompleteEnable;
        private System.Windows.Forms.GroupBox gbxAutosaveBackup;
        private System.Windows.Forms.GroupBox gbxLoadFiles;
        private System.Windows.Forms.GroupBox grpDeepLTranslate;
        private System.Windows.Forms.Label lblDeepLAPIkey;
        private System.Windows.Forms.TextBox txtDeeplAPIkey;
        private System.Windows.Forms.CheckBox cbTermMatchEdit;
        private System.Windows.Forms.TabPage tbpgThreading;
        private System.Windows.Forms.GroupBox gbOptThreadFilter;
        private System.Windows.Forms.NumericUpDown numThreadFilterChunkCnt;
        private System.Windows.Forms.Label lblThreadFilterChunkCnt;
        private System.Windows.Forms.CheckBox cbThreadFilterEnable;
        private System.Windows.Forms.NumericUpDown numThreadFilterThreadCnt;
        private System.Windows.Forms.Label lblThreadFilterThreadCnt;
        private System.Windows.Forms.CheckBox chkTrmMarkInvAuto;
        private System.Windows.Forms.CheckBox chkEditAutoFilter;
    }
}
