/*
 * Builds a small fixed dialog that shows the language pair as "source -> target" with a single
 * case-sensitivity checkbox. After it closes, the caller reads CaseSensitive together with the
 * DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Options of filling the terminology from the translations of the language pair: case sensitive or not.
    /// </summary>
    public class frmGenerateTerminology : Form
    {
        /// <summary>
        /// Placed at an absolute point below the language label at y = 10.
        /// </summary>
        readonly CheckBox chkCaseSensitive = new CheckBox { Name = "chkCaseSensitive", Text = "chkCaseSensitive", AutoSize = true, Location = new Point(10, 40) };

        public frmGenerateTerminology(CulPair cp)
        {
            Name = "frmGenerateTerminology";
            Text = ExLngTxts.ExlngDefTxt("frmGenerateTerminology.frmGenerateTerminology");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);

            // Uses the culture names, e.g. "de-DE" and "en-US" give "de-DE -> en-US"; cp and both
            // cultures must be non-null.
            var lblCultures = new Label { Name = "lblCultures", AutoSize = true, Location = new Point(10, 10), Text = cp.Src.Name + " -> " + cp.Tgt.Name };
            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            // Only the button panel docks, to the bottom; the label and checkbox keep their
            // absolute positions.
            Controls.AddRange(new Control[] { lblCultures, chkCaseSensitive, pnlButtons });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ExLngTxts.LocalizeControl(this);
        }

        /// <summary>
        /// Reflects the checkbox whichever button closed the dialog.
        /// </summary>
        public bool CaseSensitive => chkCaseSensitive.Checked;
    }
}
