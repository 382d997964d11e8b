/*
 * Legend under the file list of the import dialog: the four status icons of the list (ready,
 * warning, error, still analysing) each with its label. The labels take their texts when the
 * dialog localizes its controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    public class ucImportFileLegend : UserControl
    {
        public ucImportFileLegend()
        {
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, WrapContents = true };
            add(pnl, Resources.Misc.check_mark_3_32_green, "lblLegendOK");
            add(pnl, Resources.Misc.warning_6_32_orange, "lblLegendWarning");
            add(pnl, Resources.Misc.error_6_32_red, "lblLegendError");
            add(pnl, Resources.Misc.recurring_appointment_32_gray, "lblLegendAnalyzing");
            Controls.Add(pnl);
            Name = "ucImportFileLegend";
        }

        private static void add(FlowLayoutPanel pnl, Image img, string name)
        {
            pnl.Controls.Add(new PictureBox { Image = img, Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.Zoom, Margin = new Padding(3, 3, 0, 3) });
            pnl.Controls.Add(new Label { Name = name, Text = name, AutoSize = true, Margin = new Padding(0, 4, 12, 3) });
        }
    }
}
