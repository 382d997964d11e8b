/*
 * Builds a read-only, monospaced, scrollable text view for statistics that the caller fills
 * through txtStatistics. Its OK button closes the dialog. Only when an export action is passed is
 * there also an export button, which runs that action without closing the form. The parameterless
 * constructor gives the form without export.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The statistics of the data source as text; with an export action (database sources) a button to export them.
    /// </summary>
    public class frmStatistics : Form
    {
        public TextBox txtStatistics { get; } = new TextBox
        {
            Name = "txtStatistics",
            Dock = DockStyle.Fill,
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false,
            Font = new Font(FontFamily.GenericMonospace, 9F),
        };

        public frmStatistics() : this(null)
        {
        }

        public frmStatistics(Action exportStats)
        {
            Name = "frmStatistics";
            Text = ExLngTxts.ExlngDefTxt("frmStatistics.frmStatistics");
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(500, 400);

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var btnClose = new Button { Name = "btnClose", Text = "OK", DialogResult = DialogResult.OK };
            pnlButtons.Controls.Add(btnClose);
            // With null no export button is made; otherwise the action runs on every click.
            if (exportStats != null)
            {
                var btnExport = new Button { Name = "btnExport", Text = ExLngTxts.ExlngDefTxt("frmStatistics.btnExport"), AutoSize = true };
                btnExport.Click += (o, e) => exportStats();
                pnlButtons.Controls.Add(btnExport);
            }
            Controls.Add(txtStatistics);
            // The panel is added after the text box, so it docks first at the bottom and the text
            // box fills the space left above it.
            Controls.Add(pnlButtons);
            // OK serves both Enter and Esc; through its DialogResult a modal dialog closes with OK
            // either way.
            AcceptButton = CancelButton = btnClose;
        }
    }
}
