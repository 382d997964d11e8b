/*
 * Lists every culture entry of the session's data source in a grid, one row per language column.
 * Each row has a drop-down of all specific culture names, preselected with the entry's effective
 * culture when that name is in the list. On OK, once every row has a language, the chosen names
 * are written back as effective cultures by row position and the dialog closes with OK. Cancel
 * leaves the cultures unchanged.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Shows the language columns of the opened file with the language each one is taken for; the user confirms or
    /// chooses another language (needed where the file names none).
    /// </summary>
    public class frmValidateLanguages : Form
    {
        readonly SessionIF session;
        readonly DataGridView dgvLanguages = new DataGridView
        {
            Name = "dgvLanguages",
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };

        public frmValidateLanguages(SessionIF data)
        {
            session = data;
            Name = "frmValidateLanguages";
            Text = ExLngTxts.ExlngDefTxt("frmValidateLanguages.frmValidateLanguages");
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(450, 300);

            // Sorted names of specific cultures only, such as "de-DE" but not the neutral "de". An
            // effective culture whose name is not in this list is shown empty, not as a value the
            // combo box lacks, so the user must choose one.
            var names = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => c.Name).OrderBy(n => n).ToArray();
            dgvLanguages.Columns.Add(new DataGridViewTextBoxColumn { Name = "column", HeaderText = "column", ReadOnly = true });
            var colLanguage = new DataGridViewComboBoxColumn { Name = "language", HeaderText = "language" };
            colLanguage.Items.AddRange(names);
            dgvLanguages.Columns.Add(colLanguage);
            foreach (CultureEntry ce in data.DS.CulCol.getAllCuls())
            {
                string eff = ce.Eff.Name;
                dgvLanguages.Rows.Add(ce.IntCulStr, names.Contains(eff) ? eff : null);
            }
            ExLngTxts.LocalizeControl(dgvLanguages, Name);

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Name = "btnOK", Text = "OK" };
            btnOK.Click += HandleOKClick;
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(dgvLanguages);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>Every column needs a language; the chosen ones become the effective cultures.</summary>
        private void HandleOKClick(object sender, System.EventArgs e)
        {
            // EndEdit commits a choice still open in a combo editor, so the check below sees it.
            dgvLanguages.EndEdit();
            var all = session.DS.CulCol.getAllCuls().ToList();
            // Any row still empty keeps the dialog open, with no message.
            if (dgvLanguages.Rows.Cast<DataGridViewRow>().Any(r => r.Cells[1].Value == null))
                return;
            // Row i is taken for entry i by position; this relies on getAllCuls returning the
            // entries in the same order as when the rows were built.
            for (int i = 0; i < all.Count; i++)
                session.DS.CulCol.SetEffectiveCulture(all[i].Int, CulFac.FromIETF((string)dgvLanguages.Rows[i].Cells[1].Value, false));
            DialogResult = DialogResult.OK;
        }
    }
}
