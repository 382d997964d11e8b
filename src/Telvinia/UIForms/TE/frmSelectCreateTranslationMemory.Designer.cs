namespace Telvinia.UIForms.TE
{
    partial class frmSelectCreateTranslationMemory
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpPostgres = new System.Windows.Forms.GroupBox();
            this.lblTranslationMemory = new System.Windows.Forms.Label();
            this.brabevioTM = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpPostgres.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPostgres
            // 
            this.grpPostgres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPostgres.Controls.Add(this.lblTranslationMemory);
            this.grpPostgres.Controls.Add(this.brabevioTM);
            this.grpPostgres.Location = new System.Drawing.Point(12, 12);
            this.grpPostgres.Name = "grpPostgres";
            this.grpPostgres.Size = new System.Drawing.Size(321, 99);
            this.grpPostgres.TabIndex = 0;
            this.grpPostgres.TabStop = false;
            this.grpPostgres.Text = "Postgres Translation Memory";
            // 
            // lblTranslationMemory
            // 
            this.lblTranslationMemory.AutoSize = true;
            this.lblTranslationMemory.Location = new System.Drawing.Point(6, 22);
            this.lblTranslationMemory.Name = "lblTranslationMemory";
            this.lblTranslationMemory.Size = new System.Drawing.Size(99, 13);
            this.lblTranslationMemory.TabIndex = 2;
            this.lblTranslationMemory.Text = "Translation Memory";
            // 
            // brabevioTM
            // 
            this.brabevioTM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.brabevioTM.FormattingEnabled = true;
            this.brabevioTM.Location = new System.Drawing.Point(9, 38);
            this.brabevioTM.Name = "brabevioTM";
            this.brabevioTM.Size = new System.Drawing.Size(306, 21);
            this.brabevioTM.TabIndex = 3;
            this.brabevioTM.DropDown += new System.EventHandler(this.brabevioTranslationMemory_DropDown);
            this.brabevioTM.SelectedIndexChanged += new System.EventHandler(this.brabevioTranslationMemory_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(243, 119);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(147, 119);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmSelectCreateTranslationMemory
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(345, 154);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpPostgres);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectCreateTranslationMemory";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select Dictionary";
            this.grpPostgres.ResumeLayout(false);
            this.grpPostgres.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpPostgres;
        private System.Windows.Forms.Label lblTranslationMemory;
        internal System.Windows.Forms.ComboBox brabevioTM;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
