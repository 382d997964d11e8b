/*
 * A label for tooltip windows that sizes itself to its text in the system info text colour,
 * left-aligned and vertically centred, and never grows past 320 by 13 pixels (under Mono only past 320 pixels wide:
 * its font does not fit in 13 pixels, and its label draws no line that does not fit).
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
            this.MaximumSize = new Size(320, System.Type.GetType("Mono.Runtime") != null ? 0 : 13);
            this.ForeColor = SystemColors.InfoText;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
    }
}
