/*
 * Dialog listing the translation memories of the server (names without the "tm_" prefix); Val
 * holds the selected name, or null when none is selected. A name given to the constructor is
 * preselected; a double click on a name closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public class frmOpenTM : Form
    {
        private ListBox lstTM;
        private Button btnOK;
        private Button btnCancel;

        public frmOpenTM(List<string> tms, string sel)
        {
            InitializeComponent();
            // Sorted is set, so the names appear in alphabetical order whatever the order of tms.
            lstTM.Items.AddRange(tms.ToArray());
            // A sel that is not among the names leaves the list without a selection, so Val stays
            // null.
            if (sel != null)
                lstTM.SelectedItem = sel;
            ExLngTxts.LocalizeControl(this);
            // A double click with nothing selected leaves the dialog open.
            lstTM.DoubleClick += (o, e) => { if (Val != null) DialogResult = DialogResult.OK; };
        }

        /// <summary>
        /// The as cast yields null when no item is selected.
        /// </summary>
        public string Val => lstTM.SelectedItem as string;

        private void InitializeComponent()
        {
            this.lstTM = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lstTM
            // 
            this.lstTM.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstTM.IntegralHeight = false;
            this.lstTM.Location = new System.Drawing.Point(12, 12);
            this.lstTM.Name = "lstTM";
            this.lstTM.Size = new System.Drawing.Size(318, 250);
            this.lstTM.Sorted = true;
            this.lstTM.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(144, 270);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(240, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // frmOpenTM
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 305);
            this.Controls.Add(this.lstTM);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "frmOpenTM";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmOpenTM";
            this.ResumeLayout(false);
        }
    }
}
