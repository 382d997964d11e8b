namespace Telvinia.UIForms.TE {
	partial class frmImportFile {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cbxSourceLanguage = new System.Windows.Forms.ComboBox();
			this.chkKeepNumbers = new System.Windows.Forms.CheckBox();
			this.btnRemFileSel = new System.Windows.Forms.Button();
			this.btnAddFile = new System.Windows.Forms.Button();
			this.chkCompression = new System.Windows.Forms.CheckBox();
			this.grpFiles = new System.Windows.Forms.GroupBox();
			this.btnRemFileAll = new System.Windows.Forms.Button();
			this.btnRestoreSel = new System.Windows.Forms.Button();
			this.btnRestoreExportSel = new System.Windows.Forms.Button();
			this.btnAddDir = new System.Windows.Forms.Button();
			this.chkExpAllCuls = new System.Windows.Forms.CheckBox();
			this.btnRestoreExportAll = new System.Windows.Forms.Button();
			this.btnRestoreAll = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.chkCompressAmbiguous = new System.Windows.Forms.CheckBox();
			this.cbxTargetLanguage = new System.Windows.Forms.ComboBox();
			this.lblTargetLanguage = new System.Windows.Forms.Label();
			this.lblSourceLanguage = new System.Windows.Forms.Label();
			this.chkCaseSensitive = new System.Windows.Forms.CheckBox();
			this.grpCultures = new System.Windows.Forms.GroupBox();
			this.gbImport = new System.Windows.Forms.GroupBox();
			this.gbExport = new System.Windows.Forms.GroupBox();
			this.dgvDSCuls = new Telvinia.TE.DataSource.dgvImportCultures();
			this.LVDS = new Telvinia.UIForms.LVDatasources();
			this.ucImprotFileLegend1 = new Telvinia.TE.DataSource.ucImportFileLegend();
			this.grpFiles.SuspendLayout();
			this.grpCultures.SuspendLayout();
			this.gbImport.SuspendLayout();
			this.gbExport.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(1111, 753);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Import";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.hcOK);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(1207, 753);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// cbxSourceLanguage
			// 
			this.cbxSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceLanguage.FormattingEnabled = true;
			this.cbxSourceLanguage.Location = new System.Drawing.Point(9, 32);
			this.cbxSourceLanguage.Name = "cbxSourceLanguage";
			this.cbxSourceLanguage.Size = new System.Drawing.Size(363, 21);
			this.cbxSourceLanguage.TabIndex = 1;
			// 
			// chkKeepNumbers
			// 
			this.chkKeepNumbers.AutoSize = true;
			this.chkKeepNumbers.Checked = true;
			this.chkKeepNumbers.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkKeepNumbers.Location = new System.Drawing.Point(378, 88);
			this.chkKeepNumbers.Name = "chkKeepNumbers";
			this.chkKeepNumbers.Size = new System.Drawing.Size(166, 17);
			this.chkKeepNumbers.TabIndex = 3;
			this.chkKeepNumbers.Text = "&Keep Numbers for Translation";
			this.chkKeepNumbers.UseVisualStyleBackColor = true;
			// 
			// btnRemFileSel
			// 
			this.btnRemFileSel.Location = new System.Drawing.Point(192, 19);
			this.btnRemFileSel.Name = "btnRemFileSel";
			this.btnRemFileSel.Size = new System.Drawing.Size(180, 38);
			this.btnRemFileSel.TabIndex = 2;
			this.btnRemFileSel.Text = "Remove selected files";
			this.btnRemFileSel.UseVisualStyleBackColor = true;
			this.btnRemFileSel.Click += new System.EventHandler(this.hcRemFileSel);
			// 
			// btnAddFile
			// 
			this.btnAddFile.Location = new System.Drawing.Point(6, 19);
			this.btnAddFile.Name = "btnAddFile";
			this.btnAddFile.Size = new System.Drawing.Size(180, 38);
			this.btnAddFile.TabIndex = 1;
			this.btnAddFile.Text = "Import files...";
			this.btnAddFile.UseVisualStyleBackColor = true;
			this.btnAddFile.Click += new System.EventHandler(this.hcAddFile);
			// 
			// chkCompression
			// 
			this.chkCompression.AutoSize = true;
			this.chkCompression.Location = new System.Drawing.Point(378, 19);
			this.chkCompression.Name = "chkCompression";
			this.chkCompression.Size = new System.Drawing.Size(152, 17);
			this.chkCompression.TabIndex = 0;
			this.chkCompression.Text = "&Use compression algorithm";
			this.chkCompression.UseVisualStyleBackColor = true;
			this.chkCompression.CheckedChanged += new System.EventHandler(this.hChkCompr);
			// 
			// grpFiles
			// 
			this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grpFiles.Controls.Add(this.ucImprotFileLegend1);
			this.grpFiles.Controls.Add(this.LVDS);
			this.grpFiles.Location = new System.Drawing.Point(12, 128);
			this.grpFiles.Name = "grpFiles";
			this.grpFiles.Size = new System.Drawing.Size(899, 648);
			this.grpFiles.TabIndex = 0;
			this.grpFiles.TabStop = false;
			this.grpFiles.Text = "Files";
			// 
			// btnRemFileAll
			// 
			this.btnRemFileAll.Location = new System.Drawing.Point(192, 63);
			this.btnRemFileAll.Name = "btnRemFileAll";
			this.btnRemFileAll.Size = new System.Drawing.Size(180, 38);
			this.btnRemFileAll.TabIndex = 17;
			this.btnRemFileAll.Text = "Remove all files";
			this.btnRemFileAll.UseVisualStyleBackColor = true;
			this.btnRemFileAll.Click += new System.EventHandler(this.hcRemFileAll);
			// 
			// btnRestoreSel
			// 
			this.btnRestoreSel.Location = new System.Drawing.Point(7, 60);
			this.btnRestoreSel.Name = "btnRestoreSel";
			this.btnRestoreSel.Size = new System.Drawing.Size(180, 38);
			this.btnRestoreSel.TabIndex = 16;
			this.btnRestoreSel.Text = "Restore all files...";
			this.btnRestoreSel.UseVisualStyleBackColor = true;
			this.btnRestoreSel.Click += new System.EventHandler(this.hcResSel);
			// 
			// btnRestoreExportSel
			// 
			this.btnRestoreExportSel.Location = new System.Drawing.Point(191, 60);
			this.btnRestoreExportSel.Name = "btnRestoreExportSel";
			this.btnRestoreExportSel.Size = new System.Drawing.Size(180, 38);
			this.btnRestoreExportSel.TabIndex = 15;
			this.btnRestoreExportSel.Text = "Restore and export Selection...\r\n testline2";
			this.btnRestoreExportSel.UseVisualStyleBackColor = true;
			this.btnRestoreExportSel.Click += new System.EventHandler(this.hcResExpSel);
			// 
			// btnAddDir
			// 
			this.btnAddDir.Location = new System.Drawing.Point(6, 63);
			this.btnAddDir.Name = "btnAddDir";
			this.btnAddDir.Size = new System.Drawing.Size(180, 38);
			this.btnAddDir.TabIndex = 14;
			this.btnAddDir.Text = "Import directory...";
			this.btnAddDir.UseVisualStyleBackColor = true;
			this.btnAddDir.Click += new System.EventHandler(this.hcAddDir);
			// 
			// chkExpAllCuls
			// 
			this.chkExpAllCuls.Location = new System.Drawing.Point(379, 60);
			this.chkExpAllCuls.Name = "chkExpAllCuls";
			this.chkExpAllCuls.Size = new System.Drawing.Size(180, 38);
			this.chkExpAllCuls.TabIndex = 13;
			this.chkExpAllCuls.Text = "Expand all languages\r\n testline2";
			this.chkExpAllCuls.UseVisualStyleBackColor = true;
			// 
			// btnRestoreExportAll
			// 
			this.btnRestoreExportAll.Location = new System.Drawing.Point(191, 16);
			this.btnRestoreExportAll.Name = "btnRestoreExportAll";
			this.btnRestoreExportAll.Size = new System.Drawing.Size(180, 38);
			this.btnRestoreExportAll.TabIndex = 12;
			this.btnRestoreExportAll.Text = "Restore and export all files...";
			this.btnRestoreExportAll.UseVisualStyleBackColor = true;
			this.btnRestoreExportAll.Click += new System.EventHandler(this.hcResExpAll);
			// 
			// btnRestoreAll
			// 
			this.btnRestoreAll.Location = new System.Drawing.Point(7, 16);
			this.btnRestoreAll.Name = "btnRestoreAll";
			this.btnRestoreAll.Size = new System.Drawing.Size(180, 38);
			this.btnRestoreAll.TabIndex = 10;
			this.btnRestoreAll.Text = "Restore selected files...";
			this.btnRestoreAll.UseVisualStyleBackColor = true;
			this.btnRestoreAll.Click += new System.EventHandler(this.hcResAll);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(377, 16);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(180, 38);
			this.btnExport.TabIndex = 8;
			this.btnExport.Text = "Export Selections...";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.hcExport);
			// 
			// chkCompressAmbiguous
			// 
			this.chkCompressAmbiguous.AutoSize = true;
			this.chkCompressAmbiguous.Location = new System.Drawing.Point(398, 42);
			this.chkCompressAmbiguous.Name = "chkCompressAmbiguous";
			this.chkCompressAmbiguous.Size = new System.Drawing.Size(216, 17);
			this.chkCompressAmbiguous.TabIndex = 11;
			this.chkCompressAmbiguous.Text = "Compress texts with ambiguous numbers";
			this.chkCompressAmbiguous.UseVisualStyleBackColor = true;
			// 
			// cbxTargetLanguage
			// 
			this.cbxTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLanguage.FormattingEnabled = true;
			this.cbxTargetLanguage.Location = new System.Drawing.Point(9, 72);
			this.cbxTargetLanguage.Name = "cbxTargetLanguage";
			this.cbxTargetLanguage.Size = new System.Drawing.Size(363, 21);
			this.cbxTargetLanguage.TabIndex = 10;
			// 
			// lblTargetLanguage
			// 
			this.lblTargetLanguage.AutoSize = true;
			this.lblTargetLanguage.Location = new System.Drawing.Point(6, 56);
			this.lblTargetLanguage.Name = "lblTargetLanguage";
			this.lblTargetLanguage.Size = new System.Drawing.Size(88, 13);
			this.lblTargetLanguage.TabIndex = 9;
			this.lblTargetLanguage.Text = "Target language:";
			// 
			// lblSourceLanguage
			// 
			this.lblSourceLanguage.AutoSize = true;
			this.lblSourceLanguage.Location = new System.Drawing.Point(6, 16);
			this.lblSourceLanguage.Name = "lblSourceLanguage";
			this.lblSourceLanguage.Size = new System.Drawing.Size(91, 13);
			this.lblSourceLanguage.TabIndex = 8;
			this.lblSourceLanguage.Text = "Source language:";
			// 
			// chkCaseSensitive
			// 
			this.chkCaseSensitive.AutoSize = true;
			this.chkCaseSensitive.Checked = true;
			this.chkCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCaseSensitive.Location = new System.Drawing.Point(398, 65);
			this.chkCaseSensitive.Name = "chkCaseSensitive";
			this.chkCaseSensitive.Size = new System.Drawing.Size(177, 17);
			this.chkCaseSensitive.TabIndex = 2;
			this.chkCaseSensitive.Text = "Use &case sensitive compression";
			this.chkCaseSensitive.UseVisualStyleBackColor = true;
			// 
			// grpCultures
			// 
			this.grpCultures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCultures.Controls.Add(this.dgvDSCuls);
			this.grpCultures.Controls.Add(this.cbxTargetLanguage);
			this.grpCultures.Controls.Add(this.lblSourceLanguage);
			this.grpCultures.Controls.Add(this.lblTargetLanguage);
			this.grpCultures.Controls.Add(this.cbxSourceLanguage);
			this.grpCultures.Location = new System.Drawing.Point(917, 128);
			this.grpCultures.Name = "grpCultures";
			this.grpCultures.Size = new System.Drawing.Size(378, 619);
			this.grpCultures.TabIndex = 4;
			this.grpCultures.TabStop = false;
			this.grpCultures.Text = "Cultures";
			// 
			// gbImport
			// 
			this.gbImport.Controls.Add(this.chkCompressAmbiguous);
			this.gbImport.Controls.Add(this.btnRemFileAll);
			this.gbImport.Controls.Add(this.chkCaseSensitive);
			this.gbImport.Controls.Add(this.btnAddFile);
			this.gbImport.Controls.Add(this.chkKeepNumbers);
			this.gbImport.Controls.Add(this.btnRemFileSel);
			this.gbImport.Controls.Add(this.chkCompression);
			this.gbImport.Controls.Add(this.btnAddDir);
			this.gbImport.Location = new System.Drawing.Point(12, 12);
			this.gbImport.Name = "gbImport";
			this.gbImport.Size = new System.Drawing.Size(714, 110);
			this.gbImport.TabIndex = 5;
			this.gbImport.TabStop = false;
			this.gbImport.Text = "Import";
			// 
			// gbExport
			// 
			this.gbExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbExport.Controls.Add(this.btnRestoreSel);
			this.gbExport.Controls.Add(this.btnRestoreAll);
			this.gbExport.Controls.Add(this.btnRestoreExportSel);
			this.gbExport.Controls.Add(this.btnExport);
			this.gbExport.Controls.Add(this.chkExpAllCuls);
			this.gbExport.Controls.Add(this.btnRestoreExportAll);
			this.gbExport.Location = new System.Drawing.Point(732, 12);
			this.gbExport.Name = "gbExport";
			this.gbExport.Size = new System.Drawing.Size(565, 110);
			this.gbExport.TabIndex = 6;
			this.gbExport.TabStop = false;
			this.gbExport.Text = "Export";
			// 
			// dgvDSCuls
			// 
			this.dgvDSCuls.CulCnt = 0;
			this.dgvDSCuls.CulRO = false;
			this.dgvDSCuls.Location = new System.Drawing.Point(6, 99);
			this.dgvDSCuls.Name = "dgvDSCuls";
			this.dgvDSCuls.Size = new System.Drawing.Size(366, 514);
			this.dgvDSCuls.TabIndex = 11;
			// 
			// LVDS
			// 
			this.LVDS.Location = new System.Drawing.Point(6, 19);
			this.LVDS.Name = "LVDS";
			this.LVDS.Size = new System.Drawing.Size(887, 568);
			this.LVDS.TabIndex = 8;
			// 
			// ucImprotFileLegend1
			// 
			this.ucImprotFileLegend1.AutoSize = true;
			this.ucImprotFileLegend1.Location = new System.Drawing.Point(6, 593);
			this.ucImprotFileLegend1.Name = "ucImprotFileLegend1";
			this.ucImprotFileLegend1.Size = new System.Drawing.Size(475, 49);
			this.ucImprotFileLegend1.TabIndex = 9;
			// 
			// frmImportFile
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(1309, 788);
			this.Controls.Add(this.gbExport);
			this.Controls.Add(this.gbImport);
			this.Controls.Add(this.grpCultures);
			this.Controls.Add(this.grpFiles);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImportFile";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import files";
			this.grpFiles.ResumeLayout(false);
			this.grpFiles.PerformLayout();
			this.grpCultures.ResumeLayout(false);
			this.grpCultures.PerformLayout();
			this.gbImport.ResumeLayout(false);
			this.gbImport.PerformLayout();
			this.gbExport.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ComboBox cbxSourceLanguage;
		private System.Windows.Forms.ComboBox cbxTargetLanguage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnRemFileSel;
		private System.Windows.Forms.Button btnAddFile;
		private System.Windows.Forms.Button btnAddDir;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnRestoreSel;
		private System.Windows.Forms.Button btnRestoreAll;
		private System.Windows.Forms.Button btnRestoreExportSel;
		private System.Windows.Forms.Button btnRestoreExportAll;
		private System.Windows.Forms.GroupBox grpFiles;
		private System.Windows.Forms.GroupBox grpCultures;
		private System.Windows.Forms.CheckBox chkKeepNumbers;
		private System.Windows.Forms.CheckBox chkCompression;
		private System.Windows.Forms.CheckBox chkCaseSensitive;
		private System.Windows.Forms.CheckBox chkExpAllCuls;
		private System.Windows.Forms.CheckBox chkCompressAmbiguous;
		private System.Windows.Forms.Label lblSourceLanguage;
		private System.Windows.Forms.Label lblTargetLanguage;
		private System.Windows.Forms.Button btnRemFileAll;
		private System.Windows.Forms.GroupBox gbImport;
		private System.Windows.Forms.GroupBox gbExport;
		private Telvinia.TE.DataSource.dgvImportCultures dgvDSCuls;
		private Telvinia.UIForms.LVDatasources LVDS;
		private Telvinia.TE.DataSource.ucImportFileLegend ucImprotFileLegend1;
	}
}
