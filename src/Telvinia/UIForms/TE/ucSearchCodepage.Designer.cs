namespace Telvinia.UIForms.TE {
  partial class ucSearchCodepage {
    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnFind;
    private ucCodePage ucCodePage;
    private System.Windows.Forms.CheckBox cbInvert;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TableLayoutPanel tblBtns;
    private System.Windows.Forms.Button btnOptsMore;
    private System.Windows.Forms.TableLayoutPanel tblMain;
    private System.Windows.Forms.CheckBox cbBackward;
    private System.Windows.Forms.ComboBox cbCulCol;
    private System.Windows.Forms.Button btnOptsLess;
    private System.Windows.Forms.Label lblColumn;
    
    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose (bool disposing) {
      if (disposing && components != null) {
        components.Dispose ();
      }

      base.Dispose (disposing);
    }

    /// <summary>Required method for Designer support - do not modify
    /// the contents of this method with the code editor.</summary>
    private void InitializeComponent () {
      this.btnClose = new System.Windows.Forms.Button();
      this.btnFind = new System.Windows.Forms.Button();
      this.cbInvert = new System.Windows.Forms.CheckBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnOptsMore = new System.Windows.Forms.Button();
      this.tblBtns = new System.Windows.Forms.TableLayoutPanel();
      this.cbCulCol = new System.Windows.Forms.ComboBox();
      this.btnOptsLess = new System.Windows.Forms.Button();
      this.cbBackward = new System.Windows.Forms.CheckBox();
      this.tblMain = new System.Windows.Forms.TableLayoutPanel();
      this.lblColumn = new System.Windows.Forms.Label();
      this.ucCodePage = new Telvinia.UIForms.TE.ucCodePage();
      this.tblBtns.SuspendLayout();
      this.tblMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnClose
      // 
      this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(468, 88);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(89, 23);
      this.btnClose.TabIndex = 92;
      this.btnClose.Text = "&Close";
      this.btnClose.UseVisualStyleBackColor = true;
      // 
      // btnFind
      // 
      this.btnFind.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnFind.Location = new System.Drawing.Point(372, 88);
      this.btnFind.Name = "btnFind";
      this.btnFind.Size = new System.Drawing.Size(90, 23);
      this.btnFind.TabIndex = 91;
      this.btnFind.Text = "&Find Next";
      this.btnFind.UseVisualStyleBackColor = true;
      // 
      // cbInvert
      // 
      this.cbInvert.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.cbInvert.Location = new System.Drawing.Point(3, 30);
      this.cbInvert.Name = "cbInvert";
      this.cbInvert.Size = new System.Drawing.Size(132, 17);
      this.cbInvert.TabIndex = 93;
      this.cbInvert.Text = "Invert";
      this.cbInvert.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.AutoSize = true;
      this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panel1.Location = new System.Drawing.Point(0, 354);
      this.panel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(0, 0);
      this.panel1.TabIndex = 2;
      // 
      // btnOptsMore
      // 
      this.btnOptsMore.Location = new System.Drawing.Point(468, 59);
      this.btnOptsMore.Name = "btnOptsMore";
      this.btnOptsMore.Size = new System.Drawing.Size(89, 23);
      this.btnOptsMore.TabIndex = 93;
      this.btnOptsMore.Text = ">>";
      this.btnOptsMore.UseVisualStyleBackColor = true;
      this.btnOptsMore.Click += new System.EventHandler(this.hcMoreLess);
      // 
      // tblBtns
      // 
      this.tblBtns.AutoSize = true;
      this.tblBtns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tblBtns.BackColor = System.Drawing.SystemColors.Control;
      this.tblBtns.ColumnCount = 3;
      this.tblBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 138F));
      this.tblBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 327F));
      this.tblBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
      this.tblBtns.Controls.Add(this.btnFind, 1, 3);
      this.tblBtns.Controls.Add(this.cbCulCol, 1, 0);
      this.tblBtns.Controls.Add(this.btnClose, 2, 3);
      this.tblBtns.Controls.Add(this.btnOptsLess, 2, 1);
      this.tblBtns.Controls.Add(this.btnOptsMore, 2, 2);
      this.tblBtns.Controls.Add(this.lblColumn, 0, 0);
      this.tblBtns.Controls.Add(this.cbInvert, 0, 1);
      this.tblBtns.Controls.Add(this.cbBackward, 1, 1);
      this.tblBtns.Location = new System.Drawing.Point(0, 240);
      this.tblBtns.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.tblBtns.Name = "tblBtns";
      this.tblBtns.RowCount = 4;
      this.tblBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblBtns.Size = new System.Drawing.Size(560, 114);
      this.tblBtns.TabIndex = 95;
      // 
      // cbCulCol
      // 
      this.tblBtns.SetColumnSpan(this.cbCulCol, 2);
      this.cbCulCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbCulCol.FormattingEnabled = true;
      this.cbCulCol.Location = new System.Drawing.Point(141, 3);
      this.cbCulCol.Name = "cbCulCol";
      this.cbCulCol.Size = new System.Drawing.Size(399, 21);
      this.cbCulCol.TabIndex = 95;
      // 
      // btnOptsLess
      // 
      this.btnOptsLess.Location = new System.Drawing.Point(468, 30);
      this.btnOptsLess.Name = "btnOptsLess";
      this.btnOptsLess.Size = new System.Drawing.Size(89, 23);
      this.btnOptsLess.TabIndex = 97;
      this.btnOptsLess.Text = "<<";
      this.btnOptsLess.UseVisualStyleBackColor = true;
      this.btnOptsLess.Click += new System.EventHandler(this.hcMoreLess);
      // 
      // cbBackward
      // 
      this.cbBackward.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.cbBackward.Location = new System.Drawing.Point(141, 30);
      this.cbBackward.Name = "cbBackward";
      this.cbBackward.Size = new System.Drawing.Size(321, 17);
      this.cbBackward.TabIndex = 96;
      this.cbBackward.Text = "Backwards Search";
      this.cbBackward.UseVisualStyleBackColor = true;
      // 
      // tblMain
      // 
      this.tblMain.AutoSize = true;
      this.tblMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tblMain.BackColor = System.Drawing.SystemColors.Control;
      this.tblMain.ColumnCount = 1;
      this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tblMain.Controls.Add(this.ucCodePage, 0, 0);
      this.tblMain.Controls.Add(this.tblBtns, 0, 1);
      this.tblMain.Controls.Add(this.panel1, 0, 2);
      this.tblMain.Location = new System.Drawing.Point(0, 0);
      this.tblMain.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.tblMain.Name = "tblMain";
      this.tblMain.RowCount = 3;
      this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tblMain.Size = new System.Drawing.Size(560, 354);
      this.tblMain.TabIndex = 96;
      // 
      // lblColumn
      // 
      this.lblColumn.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblColumn.AutoSize = true;
      this.lblColumn.Location = new System.Drawing.Point(3, 3);
      this.lblColumn.Margin = new System.Windows.Forms.Padding(3);
      this.lblColumn.Name = "lblColumn";
      this.lblColumn.Padding = new System.Windows.Forms.Padding(3);
      this.lblColumn.Size = new System.Drawing.Size(132, 19);
      this.lblColumn.TabIndex = 98;
      this.lblColumn.Text = "Column:";
      // 
      // ucCodePage
      // 
      this.ucCodePage.BackColor = System.Drawing.SystemColors.Control;
      this.ucCodePage.Location = new System.Drawing.Point(0, 0);
      this.ucCodePage.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.ucCodePage.Name = "ucCodePage";
      this.ucCodePage.Size = new System.Drawing.Size(560, 240);
      this.ucCodePage.TabIndex = 1;
      // 
      // ucSearchCodepage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.tblMain);
      this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.Name = "ucSearchCodepage";
      this.Size = new System.Drawing.Size(560, 354);
      this.tblBtns.ResumeLayout(false);
      this.tblBtns.PerformLayout();
      this.tblMain.ResumeLayout(false);
      this.tblMain.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  } 
} 
