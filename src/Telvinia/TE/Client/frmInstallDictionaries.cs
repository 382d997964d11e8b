/*
 * Builds a confirmation dialog: a label filling the client area shows the text assigned to Link,
 * and OK or Cancel sets DialogResult. The caller sets Link before showing and acts only on OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Asks whether to install the spell-check dictionaries the update server offers (its text in Link).
    /// </summary>
    public class frmInstallDictionaries : Form
    {
        /// <summary>
        /// Added before the bottom button panel, so the panel docks first and the label fills the
        /// rest, with its text left-aligned and centred vertically.
        /// </summary>
        readonly Label lblLink = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

        public frmInstallDictionaries()
        {
            Name = "frmInstallDictionaries";
            Text = ExLngTxts.ExlngDefTxt("frmInstallDictionaries.frmInstallDictionaries");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 150);

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(lblLink);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Passes straight through to the label, so the text is shown as given.
        /// </summary>
        public string Link
        {
            get { return lblLink.Text; }
            set { lblLink.Text = value; }
        }
    }
}
