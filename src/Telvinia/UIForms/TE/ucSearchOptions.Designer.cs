namespace Telvinia.UIForms.TE {
  partial class ucSearchOptions {
    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panel;
    private System.Windows.Forms.CheckBox cbMatchWholeCell;
    private System.Windows.Forms.CheckBox cbMatchCase;
    private System.Windows.Forms.CheckBox cbMatchWholeWord;
    private System.Windows.Forms.CheckBox cbBackward;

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
      panel = new System.Windows.Forms.Panel();
      cbBackward = new System.Windows.Forms.CheckBox(); ;
      cbMatchWholeCell = new System.Windows.Forms.CheckBox();
      cbMatchCase = new System.Windows.Forms.CheckBox();
      cbMatchWholeWord = new System.Windows.Forms.CheckBox();
      panel.SuspendLayout();
      SuspendLayout();

      panel.Controls.Add (cbBackward);
      panel.Controls.Add (cbMatchWholeCell);
      panel.Controls.Add (cbMatchCase);
      panel.Controls.Add (cbMatchWholeWord);
      panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      panel.BackColor = System.Drawing.SystemColors.Control;
      panel.Location = new System.Drawing.Point (0, 0);
      panel.Margin = new System.Windows.Forms.Padding (0, 0, 0, 0);
      panel.Name = "panel";
      panel.Size = new System.Drawing.Size (178, 93);
      panel.TabIndex = 14;

      cbBackward.BackColor = System.Drawing.SystemColors.Control;
      cbBackward.Location = new System.Drawing.Point (3, 73);
      cbBackward.Name = "cbBackward";
      cbBackward.Size = new System.Drawing.Size (154, 17);
      cbBackward.TabIndex = 4;
      cbBackward.Text = "&Backwards Search";
      cbBackward.UseVisualStyleBackColor = false;

      cbMatchWholeCell.BackColor = System.Drawing.SystemColors.Control;
      cbMatchWholeCell.Location = new System.Drawing.Point (3, 50);
      cbMatchWholeCell.Name = "cbMatchWholeCell";
      cbMatchWholeCell.Size = new System.Drawing.Size (154, 17);
      cbMatchWholeCell.TabIndex = 3;
      cbMatchWholeCell.Text = "Match &whole cell";
      cbMatchWholeCell.UseVisualStyleBackColor = false;


      cbMatchCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      cbMatchCase.BackColor = System.Drawing.SystemColors.Control;
      cbMatchCase.Location = new System.Drawing.Point (3, 4);
      cbMatchCase.Name = "cbMatchCase";
      cbMatchCase.Size = new System.Drawing.Size (172, 17);
      cbMatchCase.TabIndex = 1;
      cbMatchCase.Text = "Match ca&se";
      cbMatchCase.UseVisualStyleBackColor = false;

      cbMatchWholeWord.BackColor = System.Drawing.SystemColors.Control;
      cbMatchWholeWord.Location = new System.Drawing.Point (3, 27);
      cbMatchWholeWord.Name = "cbMatchWholeWord";
      cbMatchWholeWord.Size = new System.Drawing.Size (154, 17);
      cbMatchWholeWord.TabIndex = 2;
      cbMatchWholeWord.Text = "Match whole word";
      cbMatchWholeWord.UseVisualStyleBackColor = false;
      // 
      // ucSearchOptions
      // 
      AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      AutoSize = true;
      AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      Controls.Add (panel);
      Margin = new System.Windows.Forms.Padding (0, 0, 0, 0);
      Name = "ucSearchOptions";
      Size = new System.Drawing.Size (178, 93);
      panel.ResumeLayout (false);
      ResumeLayout (false);

    }
  }
}
