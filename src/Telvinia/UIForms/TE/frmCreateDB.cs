/*
 * Dialog that asks for the name of a new translation database, showing the configured database
 * servers to choose from; Database holds the trimmed name, and OK is enabled only while it is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public class frmCreateDB : Form
    {
        private Label lblServer;
        private ComboBox cbxServer;
        private Label lblDatabase;
        private TextBox txtDatabase;
        private Button btnOK;
        private Button btnCancel;

        public frmCreateDB(IEnumerable<string> servers)
        {
            InitializeComponent();
            // ToArray<object> fills the object array that Items.AddRange expects; with no servers,
            // nothing is selected.
            cbxServer.Items.AddRange(servers.ToArray<object>());
            if (cbxServer.Items.Count > 0)
                cbxServer.SelectedIndex = 0;
            ExLngTxts.LocalizeControl(this);
            // Re-evaluated on each edit using the trimmed name, so a name of only spaces keeps OK
            // disabled.
            txtDatabase.TextChanged += (o, e) => btnOK.Enabled = Database.exIsNotNullOrEmpty();
            // OK starts disabled because the text box starts empty and TextChanged has not fired
            // yet.
            btnOK.Enabled = false;
        }

        public string Database => txtDatabase.Text.Trim();

        private void InitializeComponent()
        {
            this.lblServer = new Label();
            this.cbxServer = new ComboBox();
            this.lblDatabase = new Label();
            this.txtDatabase = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 15);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server";
            // 
            // cbxServer
            // 
            this.cbxServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxServer.Location = new System.Drawing.Point(110, 12);
            this.cbxServer.Name = "cbxServer";
            this.cbxServer.Size = new System.Drawing.Size(220, 21);
            this.cbxServer.TabIndex = 0;
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(12, 42);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Text = "Database";
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(110, 39);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(220, 20);
            this.txtDatabase.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(144, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(240, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // frmCreateDB
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 107);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.cbxServer);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.txtDatabase);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateDB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmCreateDB";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
