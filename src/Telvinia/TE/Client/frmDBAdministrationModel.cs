/*
 * Wraps, rather than derives from, a Form built in the constructor: a read-only grid of
 * master-database users with single full-row selection, plus Close and Delete buttons. Show loads
 * the users from s.TEMaster as a DataTable and opens the dialog modelessly. Delete asks for
 * confirmation, deletes through TEMaster, reports a failure and reloads the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Administration of the users of the master database the session is logged in to: the list of users with their
    /// roles, and removing a user.
    /// </summary>
    public class frmDBAdministrationModel
    {
        readonly SessionIF s;
        /// <summary>
        /// Created once per model; its button handlers read this model's fields.
        /// </summary>
        readonly Form dlg;
        readonly DataGridView dgvUsers = new DataGridView
        {
            Name = "dgvUsers",
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
        };

        public frmDBAdministrationModel(SessionIF s)
        {
            this.s = s;
            dlg = new Form
            {
                Name = "frmDBAdministration",
                Text = ExLngTxts.ExlngDefTxt("frmDBAdministration.frmDBAdministration"),
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(640, 400),
            };
            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnClose = new Button { Name = "btnClose", Text = "OK", DialogResult = DialogResult.OK };
            // The dialog is shown modelessly, so the button's DialogResult alone does not close
            // it; Close is called explicitly.
            btnClose.Click += (o, e) => dlg.Close();
            var btnDelete = new Button { Name = "btnDeleteUser", Text = ExLngTxts.ExlngDefTxt("frmDBAdministration.btnDeleteUser"), AutoSize = true };
            btnDelete.Click += hcDeleteUser;
            pnlButtons.Controls.AddRange(new Control[] { btnClose, btnDelete });
            dlg.Controls.Add(dgvUsers);
            dlg.Controls.Add(pnlButtons);
            dlg.CancelButton = btnClose;
        }

        /// <summary>
        /// Loads the users before showing, so the grid is filled at first paint; the call returns
        /// at once.
        /// </summary>
        public void Show()
        {
            LoadUsers();
            dlg.Show();
        }

        private void LoadUsers()
        {
            // Rebinding to a fresh table rebuilds the rows and columns from the current master
            // state.
            dgvUsers.DataSource = s.TEMaster.GetUsersAsDataTable();
        }

        private void hcDeleteUser(object sender, EventArgs e)
        {
            if (dgvUsers.CurrentRow == null)
                return;
            // Reads the "username" column of the bound row. If the row is not a DataRowView or the
            // value is not a string, name is null and the handler quietly does nothing.
            string name = (dgvUsers.CurrentRow.DataBoundItem as DataRowView)?["username"] as string;
            if (name == null || !ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("msgBox.Warning", "frmDBAdministration.AskDeleteUser", name))
                return;
            // The grid is reloaded on success and failure alike, so it always shows what the
            // master now holds.
            if (!s.TEMaster.DeleteUser(name))
                ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError", s.TEMaster.LastError?.Message);
            LoadUsers();
        }
    }
}
