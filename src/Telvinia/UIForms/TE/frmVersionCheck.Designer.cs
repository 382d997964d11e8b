namespace Telvinia.UIForms.TE
{
    partial class frmVersionCheck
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVersionCheck));
            this.btnClose = new System.Windows.Forms.Button();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.tblVersions = new System.Windows.Forms.TableLayoutPanel();
            this.lblInstalled = new System.Windows.Forms.Label();
            this.lblReleasedVersion = new System.Windows.Forms.Label();
            this.lblInstalledVersion = new System.Windows.Forms.Label();
            this.lblReleased = new System.Windows.Forms.Label();
            this.lblLinkLatest = new System.Windows.Forms.LinkLabel();
            this.btnUpdateVersion = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.tblVersions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(12, 362);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // picLogo
            // 
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(384, 64);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 1;
            this.picLogo.TabStop = false;
            // 
            // tblVersions
            // 
            this.tblVersions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblVersions.ColumnCount = 2;
            this.tblVersions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.18705F));
            this.tblVersions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.81295F));
            this.tblVersions.Controls.Add(this.lblInstalled, 0, 0);
            this.tblVersions.Controls.Add(this.lblReleasedVersion, 1, 1);
            this.tblVersions.Controls.Add(this.lblInstalledVersion, 1, 0);
            this.tblVersions.Controls.Add(this.lblReleased, 0, 1);
            this.tblVersions.Location = new System.Drawing.Point(12, 70);
            this.tblVersions.Name = "tblVersions";
            this.tblVersions.RowCount = 2;
            this.tblVersions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.68212F));
            this.tblVersions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.31788F));
            this.tblVersions.Size = new System.Drawing.Size(360, 34);
            this.tblVersions.TabIndex = 0;
            // 
            // lblInstalled
            // 
            this.lblInstalled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInstalled.AutoSize = true;
            this.lblInstalled.Location = new System.Drawing.Point(3, 1);
            this.lblInstalled.Name = "lblInstalled";
            this.lblInstalled.Size = new System.Drawing.Size(87, 13);
            this.lblInstalled.TabIndex = 0;
            this.lblInstalled.Text = "Installed Version:";
            // 
            // lblReleasedVersion
            // 
            this.lblReleasedVersion.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblReleasedVersion.AutoSize = true;
            this.lblReleasedVersion.Location = new System.Drawing.Point(341, 18);
            this.lblReleasedVersion.Name = "lblReleasedVersion";
            this.lblReleasedVersion.Size = new System.Drawing.Size(16, 13);
            this.lblReleasedVersion.TabIndex = 3;
            this.lblReleasedVersion.Text = "...";
            // 
            // lblInstalledVersion
            // 
            this.lblInstalledVersion.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInstalledVersion.AutoSize = true;
            this.lblInstalledVersion.Location = new System.Drawing.Point(341, 1);
            this.lblInstalledVersion.Name = "lblInstalledVersion";
            this.lblInstalledVersion.Size = new System.Drawing.Size(16, 13);
            this.lblInstalledVersion.TabIndex = 2;
            this.lblInstalledVersion.Text = "...";
            // 
            // lblReleased
            // 
            this.lblReleased.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblReleased.AutoSize = true;
            this.lblReleased.Location = new System.Drawing.Point(3, 18);
            this.lblReleased.Name = "lblReleased";
            this.lblReleased.Size = new System.Drawing.Size(87, 13);
            this.lblReleased.TabIndex = 1;
            this.lblReleased.Text = "Release Version:";
            // 
            // lblLinkLatest
            // 
            this.lblLinkLatest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLinkLatest.AutoEllipsis = true;
            this.lblLinkLatest.Location = new System.Drawing.Point(12, 342);
            this.lblLinkLatest.Name = "lblLinkLatest";
            this.lblLinkLatest.Size = new System.Drawing.Size(360, 13);
            this.lblLinkLatest.TabIndex = 2;
            this.lblLinkLatest.TabStop = true;
            this.lblLinkLatest.Text = "<link mit Update>";
            this.lblLinkLatest.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // btnUpdateVersion
            // 
            this.btnUpdateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateVersion.Location = new System.Drawing.Point(264, 362);
            this.btnUpdateVersion.Name = "btnUpdateVersion";
            this.btnUpdateVersion.Size = new System.Drawing.Size(108, 23);
            this.btnUpdateVersion.TabIndex = 4;
            this.btnUpdateVersion.Text = "Version updaten";
            this.btnUpdateVersion.UseVisualStyleBackColor = true;
            this.btnUpdateVersion.Click += new System.EventHandler(this.hcBtnUpdateVersion);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(12, 110);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(360, 229);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            // 
            // frmVersionCheck
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 397);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.btnUpdateVersion);
            this.Controls.Add(this.lblLinkLatest);
            this.Controls.Add(this.tblVersions);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVersionCheck";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Version Check";
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.tblVersions.ResumeLayout(false);
            this.tblVersions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.TableLayoutPanel tblVersions;
        private System.Windows.Forms.Label lblInstalled;
        private System.Windows.Forms.Label lblInstalledVersion;
        private System.Windows.Forms.Label lblReleased;
        private System.Windows.Forms.Label lblReleasedVersion;
        private System.Windows.Forms.LinkLabel lblLinkLatest;
        private System.Windows.Forms.Button btnUpdateVersion;
        private System.Windows.Forms.RichTextBox richTextBox1;
    }
}
