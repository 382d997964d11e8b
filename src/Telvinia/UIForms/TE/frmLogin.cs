using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Login to a database server: server (from the known ones, or typed; fixed when given by the caller), user
    /// name and password. OK closes with DialogResult.OK; FrmLoginModel checks the login while closing and shows
    /// its error in LoginError. A superuser title, when given, is shown above the fields.
    /// </summary>
    public class frmLogin : Form
    {
        private readonly ComboBox cbServer;
        private readonly TextBox txtUser;
        private readonly TextBox txtPassword;
        private readonly Label lblError;

        public frmLogin(bool serverFixed, IEnumerable<string> servers, string suTitle)
        {
            Name = "frmLogin";
            Text = "frmLogin";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 190);

            cbServer = new ComboBox() { Name = "cbServer", Location = new Point(120, 40), Width = 220, Enabled = !serverFixed };
            cbServer.Items.AddRange(servers.ToArray<object>());
            txtUser = new TextBox() { Name = "txtUser", Location = new Point(120, 70), Width = 220 };
            txtPassword = new TextBox() { Name = "txtPassword", Location = new Point(120, 100), Width = 220, UseSystemPasswordChar = true };
            lblError = new Label() { Name = "lblError", Location = new Point(10, 130), Size = new Size(340, 20), ForeColor = Color.DarkRed, Text = "" };
            var btnOK = new Button() { Name = "btnOK", Text = "OK", Location = new Point(180, 155), DialogResult = DialogResult.OK };
            var btnCancel = new Button() { Name = "btnCancel", Text = "Cancel", Location = new Point(265, 155), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label() { Name = "lblSuperuser", Location = new Point(10, 10), Size = new Size(340, 20), Text = suTitle ?? "", Visible = suTitle != null },
                new Label() { Name = "lblServer", Text = "lblServer", Location = new Point(10, 43), Width = 105 },
                new Label() { Name = "lblUser", Text = "lblUser", Location = new Point(10, 73), Width = 105 },
                new Label() { Name = "lblPassword", Text = "lblPassword", Location = new Point(10, 103), Width = 105 },
                cbServer, txtUser, txtPassword, lblError, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            this.LocalizeControl();
            // the superuser title is already localized by the caller
            Controls["lblSuperuser"].Text = suTitle ?? "";
        }

        public Creds Credentials
        {
            get { return new Creds(txtUser.Text, txtPassword.Text); }
            set { txtUser.Text = value?.un; txtPassword.Text = value?.pw; }
        }

        /// <summary>server or server:port as entered</summary>
        public string ServerPort
        {
            get { return cbServer.Text; }
            set { cbServer.Text = value; }
        }

        public string LastSelectedServer => ServerPort;

        public string LoginError
        {
            set { lblError.Text = value; }
        }
    }
}
