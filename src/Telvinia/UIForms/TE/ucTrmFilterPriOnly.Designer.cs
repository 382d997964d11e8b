namespace Telvinia.UIForms.TE {
	partial class ucTrmFilterPriOnly {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblmin = new System.Windows.Forms.Label();
			this.numMinPri = new System.Windows.Forms.NumericUpDown();
			this.gbxPri = new System.Windows.Forms.GroupBox();
			this.chkMin = new System.Windows.Forms.CheckBox();
			this.chkMax = new System.Windows.Forms.CheckBox();
			this.lblmax = new System.Windows.Forms.Label();
			this.numMaxPri = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numMinPri)).BeginInit();
			this.gbxPri.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxPri)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(204, 111);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 50;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(300, 111);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnCancel.Size = new System.Drawing.Size(90, 23);
			this.btnCancel.TabIndex = 60;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// lblmin
			// 
			this.lblmin.AutoSize = true;
			this.lblmin.Location = new System.Drawing.Point(152, 26);
			this.lblmin.Name = "lblmin";
			this.lblmin.Size = new System.Drawing.Size(86, 13);
			this.lblmin.TabIndex = 0;
			this.lblmin.Text = "Minimale Priorität";
			// 
			// numMinPri
			// 
			this.numMinPri.Location = new System.Drawing.Point(96, 24);
			this.numMinPri.Name = "numMinPri";
			this.numMinPri.Size = new System.Drawing.Size(50, 20);
			this.numMinPri.TabIndex = 20;
			this.numMinPri.Value = new decimal(new int[] { 50, 0, 0, 0 });
			this.numMinPri.ValueChanged += new System.EventHandler(this.hcNumChg);
			// 
			// gbxPri
			// 
			this.gbxPri.Controls.Add(this.chkMin);
			this.gbxPri.Controls.Add(this.chkMax);
			this.gbxPri.Controls.Add(this.lblmax);
			this.gbxPri.Controls.Add(this.numMaxPri);
			this.gbxPri.Controls.Add(this.lblmin);
			this.gbxPri.Controls.Add(this.numMinPri);
			this.gbxPri.Location = new System.Drawing.Point(10, 10);
			this.gbxPri.Margin = new System.Windows.Forms.Padding(10);
			this.gbxPri.Name = "gbxPri";
			this.gbxPri.Padding = new System.Windows.Forms.Padding(8);
			this.gbxPri.Size = new System.Drawing.Size(380, 88);
			this.gbxPri.TabIndex = 7;
			this.gbxPri.TabStop = false;
			this.gbxPri.Text = "Priorität";
			// 
			// chkMin
			// 
			this.chkMin.AutoSize = true;
			this.chkMin.Location = new System.Drawing.Point(13, 25);
			this.chkMin.Name = "chkMin";
			this.chkMin.Size = new System.Drawing.Size(76, 17);
			this.chkMin.TabIndex = 10;
			this.chkMin.Text = "verwendet";
			this.chkMin.UseVisualStyleBackColor = true;
			this.chkMin.CheckedChanged += new System.EventHandler(this.hcChkChg);
			// 
			// chkMax
			// 
			this.chkMax.AutoSize = true;
			this.chkMax.Location = new System.Drawing.Point(13, 52);
			this.chkMax.Name = "chkMax";
			this.chkMax.Size = new System.Drawing.Size(76, 17);
			this.chkMax.TabIndex = 30;
			this.chkMax.Text = "verwendet";
			this.chkMax.UseVisualStyleBackColor = true;
			this.chkMax.CheckedChanged += new System.EventHandler(this.hcChkChg);
			// 
			// lblmax
			// 
			this.lblmax.AutoSize = true;
			this.lblmax.Location = new System.Drawing.Point(152, 53);
			this.lblmax.Name = "lblmax";
			this.lblmax.Size = new System.Drawing.Size(89, 13);
			this.lblmax.TabIndex = 0;
			this.lblmax.Text = "Maximale Priorität";
			// 
			// numMaxPri
			// 
			this.numMaxPri.Location = new System.Drawing.Point(96, 51);
			this.numMaxPri.Name = "numMaxPri";
			this.numMaxPri.Size = new System.Drawing.Size(50, 20);
			this.numMaxPri.TabIndex = 40;
			this.numMaxPri.ValueChanged += new System.EventHandler(this.hcNumChg);
			// 
			// ucTrmFilterPriOnly
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbxPri);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "ucTrmFilterPriOnly";
			this.Size = new System.Drawing.Size(400, 137);
			((System.ComponentModel.ISupportInitialize)(this.numMinPri)).EndInit();
			this.gbxPri.ResumeLayout(false);
			this.gbxPri.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxPri)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblmin;
		private System.Windows.Forms.NumericUpDown numMinPri;
		private System.Windows.Forms.GroupBox gbxPri;
		private System.Windows.Forms.Label lblmax;
		private System.Windows.Forms.NumericUpDown numMaxPri;
		private System.Windows.Forms.CheckBox chkMin;
		private System.Windows.Forms.CheckBox chkMax;
	}
}
