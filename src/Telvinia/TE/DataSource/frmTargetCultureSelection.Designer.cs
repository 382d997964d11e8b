namespace Telvinia.TE.DataSource
{
	partial class frmTargetCultureSelection
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblTargetLanguage = new System.Windows.Forms.Label();
			this.cbxTargetLanguage = new System.Windows.Forms.ComboBox();
			this.cbxSecondSourceLanguage = new System.Windows.Forms.ComboBox();
			this.cbxFirstSourceLanguage = new System.Windows.Forms.ComboBox();
			this.lblFirstSourceLanguage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chkSecondSource = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblTargetLanguage
			// 
			this.lblTargetLanguage.AutoSize = true;
			this.lblTargetLanguage.Location = new System.Drawing.Point(9, 99);
			this.lblTargetLanguage.Name = "lblTargetLanguage";
			this.lblTargetLanguage.Size = new System.Drawing.Size(92, 13);
			this.lblTargetLanguage.TabIndex = 4;
			this.lblTargetLanguage.Text = "&Target Language:";
			// 
			// cbxTargetLanguage
			// 
			this.cbxTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxTargetLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbxTargetLanguage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbxTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLanguage.FormattingEnabled = true;
			this.cbxTargetLanguage.Location = new System.Drawing.Point(12, 115);
			this.cbxTargetLanguage.Name = "cbxTargetLanguage";
			this.cbxTargetLanguage.Size = new System.Drawing.Size(305, 21);
			this.cbxTargetLanguage.TabIndex = 5;
			// 
			// cbxSecondSourceLanguage
			// 
			this.cbxSecondSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxSecondSourceLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbxSecondSourceLanguage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbxSecondSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSecondSourceLanguage.FormattingEnabled = true;
			this.cbxSecondSourceLanguage.Location = new System.Drawing.Point(12, 70);
			this.cbxSecondSourceLanguage.Name = "cbxSecondSourceLanguage";
			this.cbxSecondSourceLanguage.Size = new System.Drawing.Size(305, 21);
			this.cbxSecondSourceLanguage.TabIndex = 3;
			// 
			// cbxFirstSourceLanguage
			// 
			this.cbxFirstSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbxFirstSourceLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbxFirstSourceLanguage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbxFirstSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFirstSourceLanguage.FormattingEnabled = true;
			this.cbxFirstSourceLanguage.Location = new System.Drawing.Point(12, 25);
			this.cbxFirstSourceLanguage.Name = "cbxFirstSourceLanguage";
			this.cbxFirstSourceLanguage.Size = new System.Drawing.Size(305, 21);
			this.cbxFirstSourceLanguage.TabIndex = 1;
			// 
			// lblFirstSourceLanguage
			// 
			this.lblFirstSourceLanguage.AutoSize = true;
			this.lblFirstSourceLanguage.Location = new System.Drawing.Point(9, 9);
			this.lblFirstSourceLanguage.Name = "lblFirstSourceLanguage";
			this.lblFirstSourceLanguage.Size = new System.Drawing.Size(117, 13);
			this.lblFirstSourceLanguage.TabIndex = 0;
			this.lblFirstSourceLanguage.Text = "&First Source Language:";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(131, 142);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(227, 142);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// chkSecondSource
			// 
			this.chkSecondSource.AutoSize = true;
			this.chkSecondSource.Location = new System.Drawing.Point(12, 53);
			this.chkSecondSource.Name = "chkSecondSource";
			this.chkSecondSource.Size = new System.Drawing.Size(154, 17);
			this.chkSecondSource.TabIndex = 8;
			this.chkSecondSource.Text = "&Second Source Language:";
			this.chkSecondSource.UseVisualStyleBackColor = true;
			this.chkSecondSource.CheckedChanged += new System.EventHandler(this.chkSecondSource_CheckedChanged);
			// 
			// frmTargetCultureSelection
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(329, 177);
			this.Controls.Add(this.chkSecondSource);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cbxFirstSourceLanguage);
			this.Controls.Add(this.lblFirstSourceLanguage);
			this.Controls.Add(this.cbxSecondSourceLanguage);
			this.Controls.Add(this.cbxTargetLanguage);
			this.Controls.Add(this.lblTargetLanguage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTargetCultureSelection";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Language Selection";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblTargetLanguage;
		private System.Windows.Forms.ComboBox cbxTargetLanguage;
		private System.Windows.Forms.ComboBox cbxSecondSourceLanguage;
		private System.Windows.Forms.ComboBox cbxFirstSourceLanguage;
		private System.Windows.Forms.Label lblFirstSourceLanguage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox chkSecondSource;
	}
}
