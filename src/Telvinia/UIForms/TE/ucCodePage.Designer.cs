namespace Telvinia.UIForms.TE
{
    partial class ucCodePage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnLeftToRight;
        private System.Windows.Forms.Button btnRightToLeft;
        private ListBoxCodepage lbLeft;
        private ListBoxCodepage lbRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_B;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_A;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLeftToRight = new System.Windows.Forms.Button();
            this.btnRightToLeft = new System.Windows.Forms.Button();
            this.lbLeft = new Telvinia.UIForms.TE.ListBoxCodepage();
            this.lbRight = new Telvinia.UIForms.TE.ListBoxCodepage();
            this.tableLayoutPanel_B = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_A = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_B.SuspendLayout();
            this.tableLayoutPanel_A.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLeftToRight
            // 
            this.btnLeftToRight.Location = new System.Drawing.Point(19, 65);
            this.btnLeftToRight.Name = "btnLeftToRight";
            this.btnLeftToRight.Size = new System.Drawing.Size(75, 23);
            this.btnLeftToRight.TabIndex = 2;
            this.btnLeftToRight.Text = ">>";
            this.btnLeftToRight.UseVisualStyleBackColor = true;
            this.btnLeftToRight.Click += new System.EventHandler(this.btnLeftToRight_Click);
            // 
            // btnRightToLeft
            // 
            this.btnRightToLeft.Location = new System.Drawing.Point(19, 94);
            this.btnRightToLeft.Name = "btnRightToLeft";
            this.btnRightToLeft.Size = new System.Drawing.Size(75, 23);
            this.btnRightToLeft.TabIndex = 3;
            this.btnRightToLeft.Text = "<<";
            this.btnRightToLeft.UseVisualStyleBackColor = true;
            this.btnRightToLeft.Click += new System.EventHandler(this.btnRightToLeft_Click);
            // 
            // lbLeft
            // 
            this.lbLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLeft.FormattingEnabled = true;
            this.lbLeft.Location = new System.Drawing.Point(3, 3);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbLeft.Size = new System.Drawing.Size(190, 186);
            this.lbLeft.TabIndex = 1;
            this.lbLeft.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbLeft_MouseDoubleClick);
            // 
            // lbRight
            // 
            this.lbRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbRight.FormattingEnabled = true;
            this.lbRight.Location = new System.Drawing.Point(319, 3);
            this.lbRight.Name = "lbRight";
            this.lbRight.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbRight.Size = new System.Drawing.Size(190, 186);
            this.lbRight.TabIndex = 4;
            this.lbRight.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbRight_MouseDoubleClick);
            // 
            // tableLayoutPanel_B
            // 
            this.tableLayoutPanel_B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.tableLayoutPanel_B.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel_B.ColumnCount = 3;
            this.tableLayoutPanel_B.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_B.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel_B.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_B.Controls.Add(this.btnRightToLeft, 1, 2);
            this.tableLayoutPanel_B.Controls.Add(this.btnLeftToRight, 1, 1);
            this.tableLayoutPanel_B.Location = new System.Drawing.Point(199, 3);
            this.tableLayoutPanel_B.Name = "tableLayoutPanel_B";
            this.tableLayoutPanel_B.RowCount = 4;
            this.tableLayoutPanel_B.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_B.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel_B.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel_B.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_B.Size = new System.Drawing.Size(114, 186);
            this.tableLayoutPanel_B.TabIndex = 6;
            // 
            // tableLayoutPanel_A
            // 
            this.tableLayoutPanel_A.ColumnCount = 3;
            this.tableLayoutPanel_A.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_A.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel_A.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_A.Controls.Add(this.tableLayoutPanel_B, 1, 0);
            this.tableLayoutPanel_A.Controls.Add(this.lbRight, 2, 0);
            this.tableLayoutPanel_A.Controls.Add(this.lbLeft, 0, 0);
            this.tableLayoutPanel_A.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_A.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_A.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_A.Name = "tableLayoutPanel_A";
            this.tableLayoutPanel_A.RowCount = 1;
            this.tableLayoutPanel_A.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_A.Size = new System.Drawing.Size(560, 192);
            this.tableLayoutPanel_A.TabIndex = 7;
            // 
            // ucCodePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel_A);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucCodePage";
            this.Size = new System.Drawing.Size(560, 192);
            this.tableLayoutPanel_B.ResumeLayout(false);
            this.tableLayoutPanel_A.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
