namespace Telvinia.UIForms.TE
{
    partial class frmCreateTerminology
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
            this.lblTerminology = new System.Windows.Forms.Label();
            this.brabevioTerm = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpPostgres.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPostgres
            // 
            this.grpPostgres.Controls.Add(this.lblTerminology);
            this.grpPostgres.Controls.Add(this.brabevioTerm);
            this.grpPostgres.Location = new System.Drawing.Point(12, 12);
            this.grpPostgres.Name = "grpPostgres";
            this.grpPostgres.Size = new System.Drawing.Size(327, 94);
            this.grpPostgres.TabIndex = 1;
            this.grpPostgres.TabStop = false;
            this.grpPostgres.Text = "Postgres Terminology";
            // 
            // lblTerminology
            // 
            this.lblTerminology.AutoSize = true;
            this.lblTerminology.Location = new System.Drawing.Point(6, 21);
            this.lblTerminology.Name = "lblTerminology";
            this.lblTerminology.Size = new System.Drawing.Size(64, 13);
            this.lblTerminology.TabIndex = 0;
            this.lblTerminology.Text = "Terminology";
            // 
            // brabevioTerm
            // 
            this.brabevioTerm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.brabevioTerm.FormattingEnabled = true;
            this.brabevioTerm.Location = new System.Drawing.Point(9, 37);
            this.brabevioTerm.Name = "brabevioTerm";
            this.brabevioTerm.Size = new System.Drawing.Size(312, 21);
            this.brabevioTerm.TabIndex = 1;
            this.brabevioTerm.DropDown += new System.EventHandler(this.brabevioTerm_DropDown);
            this.brabevioTerm.SelectedIndexChanged += new System.EventHandler(this.brabevioTerm_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(249, 126);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(153, 126);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmCreateTerminology
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(351, 161);
            this.Controls.Add(this.grpPostgres);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateTerminology";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select Terminology";
            this.grpPostgres.ResumeLayout(false);
            this.grpPostgres.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpPostgres;
        private System.Windows.Forms.Label lblTerminology;
        internal System.Windows.Forms.ComboBox brabevioTerm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
