#region

using System.Windows.Forms;
using Telvinia.TE.Forms;
using Telvinia.TE.Components.Search;
using Telvinia.Resources;
using PJLControls;
using Telvinia.TE.LicenseCheck;
#endregion

namespace Telvinia.UIForms.TE
{
    partial class frmSearch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the designer.
        /// </summary>
        private void InitializeComponent()
        {
            SearchExtraSettings searchExtraSettings1 = new SearchExtraSettings();
            Searchsettings searchsettings1 = new Searchsettings();
            SearchExtraSettings searchExtraSettings2 = new SearchExtraSettings();
            SearchExtraSettings searchExtraSettings3 = new SearchExtraSettings();
            Searchsettings searchsettings2 = new Searchsettings();
            SearchExtraSettings searchExtraSettings4 = new SearchExtraSettings();
            tbCContent = new TabControl();
            tbPFind = new TabPage();
            ucSearch = new ucReplace();
            tbPReplace = new TabPage();
            ucReplace = new ucReplace();
            tbPCodepoints = new TabPage();
            ucSearchCodepage1 = new ucSearchCodepage();
            tbCContent.SuspendLayout();
            tbPFind.SuspendLayout();
            tbPReplace.SuspendLayout();
            tbPCodepoints.SuspendLayout();
            SuspendLayout();
            // 
            // tbCContent
            // 
            tbCContent.Controls.Add(tbPFind);
            tbCContent.Controls.Add(tbPReplace);
            tbCContent.Controls.Add(tbPCodepoints);
            tbCContent.Location = new System.Drawing.Point(0, 0);
            tbCContent.Margin = new Padding(0);
            tbCContent.MaximumSize = new System.Drawing.Size(1200, 800);
            tbCContent.Name = "tbCContent";
            tbCContent.SelectedIndex = 0;
            tbCContent.Size = new System.Drawing.Size(985, 353);
            tbCContent.TabIndex = 10;
            // 
            // tbPFind
            // 
            tbPFind.BackColor = System.Drawing.SystemColors.Control;
            tbPFind.Controls.Add(ucSearch);
            tbPFind.Location = new System.Drawing.Point(4, 22);
            tbPFind.Margin = new Padding(0);
            tbPFind.Name = "tbPFind";
            tbPFind.Size = new System.Drawing.Size(977, 327);
            tbPFind.TabIndex = 0;
            tbPFind.Text = "Search";
            // 
            // ucSearch
            // 
            ucSearch.AutoSize = true;
            ucSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ucSearch.BackColor = System.Drawing.SystemColors.Control;
            ucSearch.Collapsed = false;
            ucSearch.Invert = false;
            ucSearch.Location = new System.Drawing.Point(0, 0);
            ucSearch.Margin = new Padding(0);
            ucSearch.Modus = ModusSearch.Search;
            ucSearch.Name = "ucSearch";
            ucSearch.Opts = searchExtraSettings1;
            ucSearch.SearchChanged = false;
            ucSearch.SearchType = SearchTypEnum.Plain;
            ucSearch.SEs = null;
            searchsettings1.Collapsed = false;
            searchsettings1.Column = null;
            searchsettings1.CurrentReplaceText = "";
            searchsettings1.CurrentSearchText = "";
            searchsettings1.Invert = false;
            searchsettings1.Options = searchExtraSettings2;
            searchsettings1.SearchForw = false;
            searchsettings1.SearchType = SearchTypEnum.Plain;
            ucSearch.Settings = searchsettings1;
            ucSearch.Size = new System.Drawing.Size(560, 245);
            ucSearch.TabIndex = 12;
            ucSearch.Load += ucSearch_Load;
            // 
            // tbPReplace
            // 
            tbPReplace.Controls.Add(ucReplace);
            tbPReplace.Location = new System.Drawing.Point(4, 22);
            tbPReplace.Margin = new Padding(0);
            tbPReplace.Name = "tbPReplace";
            tbPReplace.Size = new System.Drawing.Size(977, 327);
            tbPReplace.TabIndex = 1;
            tbPReplace.Text = "Replace";
            tbPReplace.UseVisualStyleBackColor = true;
            // 
            // ucReplace
            // 
            ucReplace.AutoSize = true;
            ucReplace.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ucReplace.BackColor = System.Drawing.SystemColors.Control;
            ucReplace.Collapsed = false;
            ucReplace.Invert = false;
            ucReplace.Location = new System.Drawing.Point(0, 0);
            ucReplace.Margin = new Padding(0);
            ucReplace.Modus = ModusSearch.Search;
            ucReplace.Name = "ucReplace";
            ucReplace.Opts = searchExtraSettings3;
            ucReplace.SearchChanged = false;
            ucReplace.SearchType = SearchTypEnum.Plain;
            ucReplace.SEs = null;
            searchsettings2.Collapsed = false;
            searchsettings2.Column = null;
            searchsettings2.CurrentReplaceText = "";
            searchsettings2.CurrentSearchText = "";
            searchsettings2.Invert = false;
            searchsettings2.Options = searchExtraSettings4;
            searchsettings2.SearchForw = false;
            searchsettings2.SearchType = SearchTypEnum.Plain;
            ucReplace.Settings = searchsettings2;
            ucReplace.Size = new System.Drawing.Size(560, 245);
            ucReplace.TabIndex = 1;
            // 
            // tbPCodepoints
            // 
            tbPCodepoints.BackColor = System.Drawing.SystemColors.Control;
            tbPCodepoints.Controls.Add(ucSearchCodepage1);
            tbPCodepoints.Location = new System.Drawing.Point(4, 22);
            tbPCodepoints.Name = "tbPCodepoints";
            tbPCodepoints.Padding = new Padding(3);
            tbPCodepoints.Size = new System.Drawing.Size(977, 327);
            tbPCodepoints.TabIndex = 2;
            tbPCodepoints.Text = "Codepoints";
            // 
            // ucSearchCodepage1
            // 
            ucSearchCodepage1.AutoSize = true;
            ucSearchCodepage1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ucSearchCodepage1.Collapsed = true;
            ucSearchCodepage1.Invert = false;
            ucSearchCodepage1.Location = new System.Drawing.Point(0, 0);
            ucSearchCodepage1.Margin = new Padding(0);
            ucSearchCodepage1.Name = "ucSearchCodepage1";
            ucSearchCodepage1.SearchBackward = false;
            ucSearchCodepage1.SearchChanged = false;
            ucSearchCodepage1.Size = new System.Drawing.Size(560, 298);
            ucSearchCodepage1.TabIndex = 10;
            // 
            // frmSearch
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(1197, 678);
            Controls.Add(tbCContent);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(1600, 900);
            MinimizeBox = false;
            Name = "frmSearch";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Search / Replace";
            TopMost = true;
            Load += frmSearch_Load;
            tbCContent.ResumeLayout(false);
            tbPFind.ResumeLayout(false);
            tbPFind.PerformLayout();
            tbPReplace.ResumeLayout(false);
            tbPReplace.PerformLayout();
            tbPCodepoints.ResumeLayout(false);
            tbPCodepoints.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #region Fields
        private System.Windows.Forms.TabControl tbCContent;
        private System.Windows.Forms.TabPage tbPFind;
        private System.Windows.Forms.TabPage tbPReplace;
        private System.Windows.Forms.TabPage tbPCodepoints;

        private ucReplace ucReplace;
        private ucSearchCodepage ucSearchCodepage1;
        private ucReplace ucSearch;
        #endregion
    }
}
