/*
 * Builds a fixed-size About dialog centred on its owner. A centred label shows the product name,
 * version, edition style name and licence name on four lines, above a read-only, scrollable text
 * box with the component licence texts. A bottom OK button closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Resources;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Program name, version, edition and licence; the licences of the components used.
    /// </summary>
    public class frmAbout : Form
    {
        public frmAbout(Form owner)
        {
            Name = "frmAbout";
            // Setting the owner lets CenterParent centre the dialog over the given form.
            Owner = owner;
            Text = ExLngTxts.ExlngDefTxt("frmAbout.frmAbout");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 360);

            var lblInfo = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = string.Join("\n", Application.ProductName, Application.ProductVersion,
                                   LicData.I.CurrentProgramStyleName, LicData.I.LicenseName ?? ""),
            };
            var txtLicenses = new TextBox
            {
                Name = "txtLicenses", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Dock = DockStyle.Bottom, Height = 210, Text = Dispatch.getLicTxtAll(),
            };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking is laid out from the last-added control backwards. So the button takes the
            // bottom edge first, the 210-pixel text box sits above it, and the Fill label gets
            // only the space left over.
            Controls.Add(lblInfo);
            Controls.Add(txtLicenses);
            Controls.Add(btnOK);
            // Enter and Esc both close the dialog with OK.
            AcceptButton = CancelButton = btnOK;
        }
    }
}
