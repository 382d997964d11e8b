/*
 * A label for tooltip windows that sizes itself to its text in the system info text colour,
 * left-aligned and vertically centred, and never grows past 320 by 13 pixels.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Telvinia.TE.Forms
{
    public class ToolTipLabel : Label
    {
        public ToolTipLabel(string s)
        {
            this.Text = s;
            this.ForeColor = SystemColors.InfoText;
            this.AutoSize = true;
            this.MaximumSize = new Size(320, 13);
            this.ForeColor = SystemColors.InfoText;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
    }
}
