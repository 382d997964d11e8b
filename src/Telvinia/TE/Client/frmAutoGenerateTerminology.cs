/*
 * Builds a choice dialog with one radio button for each ButtonSelection value, stacked top-down,
 * and CopyCurrentTranslation checked at the start. The Excel path box and its browse button are
 * enabled only while SimpleExcel is the checked choice. The browse button fills the path from an
 * open-file dialog limited to xlsx. After the dialog closes, the caller reads Selection and
 * Excelpath.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.UIForms;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Where the terms of the generated terminology come from (current translations, the TM or a simple Excel file,
    /// whose path is asked for).
    /// </summary>
    public class frmAutoGenerateTerminology : Form
    {
        /// <summary>
        /// Passed only to the file dialog when browsing.
        /// </summary>
        readonly SessionIF session;
        readonly FlowLayoutPanel pnlSelection = new FlowLayoutPanel { Dock = DockStyle.Top, FlowDirection = FlowDirection.TopDown, Height = 110 };
        readonly TextBox txtExcelpath = new TextBox { Name = "txtExcelpath", Width = 280, Enabled = false };
        readonly Button btnBrowse = new Button { Name = "btnBrowse", Text = "...", Width = 30, Enabled = false };

        public frmAutoGenerateTerminology(SessionIF s)
        {
            session = s;
            Name = "frmAutoGenerateTerminology";
            Text = ExLngTxts.ExlngDefTxt("frmAutoGenerateTerminology.frmAutoGenerateTerminology");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 190);

            foreach (ButtonSelection bs in Enum.GetValues(typeof(ButtonSelection)))
            {
                // Only CopyCurrentTranslation starts checked, and radio buttons in one panel
                // exclude each other. So Selection always finds exactly one checked button. Tag
                // carries the enum value back out.
                var rb = new RadioButton { Name = "rb" + bs, Text = "rb" + bs, Tag = bs, AutoSize = true, Checked = bs == ButtonSelection.CopyCurrentTranslation };
                // The event fires on both the button being cleared and the one being set, and each
                // time the state is recomputed from Selection. The last event of a switch
                // therefore leaves the path controls matching the checked choice.
                rb.CheckedChanged += (o, e) => txtExcelpath.Enabled = btnBrowse.Enabled = Selection == ButtonSelection.SimpleExcel;
                pnlSelection.Controls.Add(rb);
            }
            var pnlFile = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 35 };
            pnlFile.Controls.AddRange(new Control[] { txtExcelpath, btnBrowse });
            // A null result from the open dialog keeps the path typed or chosen before.
            btnBrowse.Click += (o, e) => txtExcelpath.Text = ExFileDialog.I.ShowOpen(session, new FileExtEnum[] { FileExtEnum.xlsx }) ?? txtExcelpath.Text;

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            // Both panels dock to the top, and the later-added pnlSelection is laid out first. So
            // the radio buttons sit above the path row.
            Controls.Add(pnlFile);
            Controls.Add(pnlSelection);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ExLngTxts.LocalizeControl(this);
        }

        /// <summary>
        /// First throws if no radio button is checked, which the single initial check prevents.
        /// </summary>
        public ButtonSelection Selection => (ButtonSelection)pnlSelection.Controls.OfType<RadioButton>().First(p => p.Checked).Tag;

        /// <summary>
        /// Raw text, not checked for existence; it stays empty unless the user typed or browsed a
        /// path.
        /// </summary>
        public string Excelpath => txtExcelpath.Text;
    }
}
