namespace Telvinia.UIForms.TE {
  partial class ucTextSearch {
    /// <summary> Required designer variable. </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.GroupBox grpTextFilter;
    private System.Windows.Forms.RadioButton rbSearchText;
    private System.Windows.Forms.RadioButton rbSearchNonEmtpy;
    private System.Windows.Forms.Label lblType;
    private System.Windows.Forms.RadioButton rbSearchEmtpy;
    private System.Windows.Forms.Label lblFilter;
    private System.Windows.Forms.CheckBox chkNegate;
    private System.Windows.Forms.ComboBox cbxType;
    public System.Windows.Forms.TextBox txtFilter;
    private System.Windows.Forms.CheckBox chkCasesens;

    /// <summary> Clean up any resources being used. </summary>
    protected override void Dispose (bool disposing) {

      if (disposing && (components != null))
      {
        components.Dispose ();
      }

      base.Dispose (disposing);
    }

    #region Component Designer generated code

    /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
    private void InitializeComponent () {
      grpTextFilter = new System.Windows.Forms.GroupBox();
      rbSearchText = new System.Windows.Forms.RadioButton();
      rbSearchNonEmtpy = new System.Windows.Forms.RadioButton();
      lblType = new System.Windows.Forms.Label();
      rbSearchEmtpy = new System.Windows.Forms.RadioButton();
      lblFilter = new System.Windows.Forms.Label();
      chkNegate = new System.Windows.Forms.CheckBox();
      cbxType = new System.Windows.Forms.ComboBox();
      txtFilter = new System.Windows.Forms.TextBox();
      chkCasesens = new System.Windows.Forms.CheckBox();
      grpTextFilter.SuspendLayout();
      SuspendLayout();

      grpTextFilter.Controls.Add(chkCasesens);
      grpTextFilter.Controls.Add(rbSearchText);
      grpTextFilter.Controls.Add(rbSearchNonEmtpy);
      grpTextFilter.Controls.Add(lblType);
      grpTextFilter.Controls.Add(rbSearchEmtpy);
      grpTextFilter.Controls.Add(lblFilter);
      grpTextFilter.Controls.Add(chkNegate);
      grpTextFilter.Controls.Add(cbxType);
      grpTextFilter.Controls.Add(txtFilter);
      grpTextFilter.Location = new System.Drawing.Point(3, 0);
      grpTextFilter.Name = "grpTextFilter";
      grpTextFilter.Padding = new System.Windows.Forms.Padding(0);
      grpTextFilter.Size = new System.Drawing.Size(260, 230);
      grpTextFilter.TabIndex = 0;
      grpTextFilter.TabStop = false;
      grpTextFilter.Text = "Textfilter";

      rbSearchText.AutoSize = true;
      rbSearchText.Location = new System.Drawing.Point(6, 59);
      rbSearchText.Name = "rbSearchText";
      rbSearchText.Padding = new System.Windows.Forms.Padding(3);
      rbSearchText.Size = new System.Drawing.Size(71, 23);
      rbSearchText.TabIndex = 3;
      rbSearchText.TabStop = true;
      rbSearchText.Text = "Textfilter";
      rbSearchText.UseVisualStyleBackColor = true;

      rbSearchNonEmtpy.AutoSize = true;
      rbSearchNonEmtpy.Location = new System.Drawing.Point(6, 39);
      rbSearchNonEmtpy.Name = "rbSearchNonEmtpy";
      rbSearchNonEmtpy.Padding = new System.Windows.Forms.Padding(3);
      rbSearchNonEmtpy.Size = new System.Drawing.Size(111, 23);
      rbSearchNonEmtpy.TabIndex = 2;
      rbSearchNonEmtpy.TabStop = true;
      rbSearchNonEmtpy.Text = "Nichtleere Zellen";
      rbSearchNonEmtpy.UseVisualStyleBackColor = true;

      lblType.AutoSize = true;
      lblType.Location = new System.Drawing.Point(26, 79);
      lblType.Name = "lblType";
      lblType.Padding = new System.Windows.Forms.Padding(3);
      lblType.Size = new System.Drawing.Size(40, 19);
      lblType.TabIndex = 0;
      lblType.Text = "&Type:";

      rbSearchEmtpy.AutoSize = true;
      rbSearchEmtpy.Location = new System.Drawing.Point(6, 19);
      rbSearchEmtpy.Name = "rbSearchEmtpy";
      rbSearchEmtpy.Padding = new System.Windows.Forms.Padding(3);
      rbSearchEmtpy.Size = new System.Drawing.Size(90, 23);
      rbSearchEmtpy.TabIndex = 1;
      rbSearchEmtpy.TabStop = true;
      rbSearchEmtpy.Text = "Leere Zellen";
      rbSearchEmtpy.UseVisualStyleBackColor = true;

      lblFilter.AutoSize = true;
      lblFilter.Location = new System.Drawing.Point(26, 125);
      lblFilter.Name = "lblFilter";
      lblFilter.Padding = new System.Windows.Forms.Padding(3);
      lblFilter.Size = new System.Drawing.Size(38, 19);
      lblFilter.TabIndex = 2;
      lblFilter.Text = "&Filter:";

      chkNegate.AutoSize = true;
      chkNegate.Location = new System.Drawing.Point(26, 202);
      chkNegate.Name = "chkNegate";
      chkNegate.Padding = new System.Windows.Forms.Padding(3);
      chkNegate.Size = new System.Drawing.Size(92, 23);
      chkNegate.TabIndex = 6;
      chkNegate.Text = "&Negate Filter";
      chkNegate.UseVisualStyleBackColor = true;

      cbxType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      cbxType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      cbxType.FormattingEnabled = true;
      cbxType.Location = new System.Drawing.Point(26, 101);
      cbxType.Name = "cbxType";
      cbxType.Size = new System.Drawing.Size(201, 21);
      cbxType.TabIndex = 4;

      txtFilter.AllowDrop = true;
      txtFilter.Location = new System.Drawing.Point(26, 147);
      txtFilter.Name = "txtFilter";
      txtFilter.Size = new System.Drawing.Size(201, 20);
      txtFilter.TabIndex = 5;

      chkCasesens.AutoSize = true;
      chkCasesens.Location = new System.Drawing.Point(26, 173);
      chkCasesens.Name = "chkCasesens";
      chkCasesens.Padding = new System.Windows.Forms.Padding(3);
      chkCasesens.Size = new System.Drawing.Size(139, 23);
      chkCasesens.TabIndex = 7;
      chkCasesens.Text = "&Case Sensitive Search";
      chkCasesens.UseVisualStyleBackColor = true;
      
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(grpTextFilter);
      Name = "ucTextSearch";
      Size = new System.Drawing.Size(268, 236);
      grpTextFilter.ResumeLayout(false);
      grpTextFilter.PerformLayout();
      ResumeLayout(false);
      
    }

    #endregion
  }
}
