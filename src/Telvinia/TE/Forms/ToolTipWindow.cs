/*
 * A small fixed-border form in the system info colour that serves as a tooltip. Display puts it at
 * a point, moves it back inside the screen that contains that point, and shows it without
 * activating it.
 */
using System.Drawing;
using System.Windows.Forms;
using static DllWrapper.User32;

namespace Telvinia.TE.Forms
{
    public class ToolTipWindow : Form
    {
        public ToolTipWindow()
        {
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ShowInTaskbar = false;
            BackColor = SystemColors.Info;
            this.StartPosition = FormStartPosition.Manual;
        }

        public void Display(Point p)
        {
            if (System.Type.GetType("Mono.Runtime") != null) // Mono's MaximumSize does not shrink the form (it would keep its default size): it takes its maximum size
                this.Size = this.MaximumSize;
            int right = p.X;
            int bottom = p.Y;
            this.Location = p;
            var screen = Screen.FromPoint(p);
            // For example, a 200 pixel wide window requested at x 1800 on a screen ending at 1920
            // moves to x 1720; the bottom edge is handled the same way.
            if (screen.Bounds.Right < this.Bounds.Right)
            {
                right = screen.Bounds.Right - this.Width;
            }
            if (screen.Bounds.Bottom < this.Bounds.Bottom)
            {
                bottom = screen.Bounds.Bottom - this.Height;
            }
            this.Location = new Point(right, bottom);
            ShowWindow(this.Handle, SW.SW_SHOWNOACTIVATE);
        }
    }
}
