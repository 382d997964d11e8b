/*
 * Builds a small dialog whose only content is a nested user control with two checkboxes. After
 * ShowDialog, the caller reads Control.ProjektOnly and Control.RemoveEmpty and checks DialogResult
 * from OK or Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Options of the XLS export of a terminology: only the terms of the project, leave out terms without translation.
    /// </summary>
    public class frmExportTerm : Form
    {
        /// <summary>
        /// The two checkboxes sit at fixed points 30 pixels apart, not docked; the properties read
        /// their Checked state directly.
        /// </summary>
        public class ucExportTermOptions : UserControl
        {
            readonly CheckBox chkProjektOnly = new CheckBox { Name = "chkProjektOnly", Text = "chkProjektOnly", AutoSize = true, Location = new Point(10, 10) };
            readonly CheckBox chkRemoveEmpty = new CheckBox { Name = "chkRemoveEmpty", Text = "chkRemoveEmpty", AutoSize = true, Location = new Point(10, 40) };

            public ucExportTermOptions()
            {
                Controls.AddRange(new Control[] { chkProjektOnly, chkRemoveEmpty });
            }

            public bool ProjektOnly => chkProjektOnly.Checked;
            public bool RemoveEmpty => chkRemoveEmpty.Checked;
        }

        /// <summary>
        /// Created along with the form and filling it, so the options are readable after the dialog
        /// closes through either button.
        /// </summary>
        public ucExportTermOptions Control { get; } = new ucExportTermOptions { Dock = DockStyle.Fill };

        public frmExportTerm()
        {
            Name = "frmExportTerm";
            Text = ExLngTxts.ExlngDefTxt("frmExportTerm.frmExportTerm");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 120);

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            // The Fill control is added before the bottom panel, so the panel docks first and the
            // options take the rest of the client area.
            Controls.Add(Control);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Called last, once every control is attached to the form.
            ExLngTxts.LocalizeControl(this);
        }
    }
}
