/*
 * Keeps at most one splash form alive through a static instance. ShowSplashScreen creates, shows
 * and repaints it, and StatusText rewrites its status line. CloseForm, or WorkDone set to true,
 * closes it and clears the instance so a later ShowSplashScreen can open a new one. Calls made
 * while no splash is open do nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The splash screen shown while the main form starts: a title and a status line.
    /// </summary>
    public class frmSplash : Form
    {
        /// <summary>
        /// Shared by all static members; null means no splash is open.
        /// </summary>
        static frmSplash instance;

        readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleCenter };
        readonly Label lblStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        frmSplash(string title, string status)
        {
            Name = "frmSplash";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 120);
            lblTitle.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblTitle.Text = title;
            lblStatus.Text = status;
            Controls.Add(lblStatus);
            // The Fill label is added before the Top label, so the title docks first at the top
            // and the status takes the space left below it.
            Controls.Add(lblTitle);
        }

        public static bool IsOpen => instance != null;

        public static void ShowSplashScreen(string title, string status)
        {
            // A second call while a splash is open keeps the first one and drops the new title and
            // status.
            if (instance != null)
                return;
            instance = new frmSplash(title, status);
            instance.Show();
            // Refresh paints the form at once, so the texts show even while the calling thread
            // stays busy and does not pump messages.
            instance.Refresh();
        }

        public static void CloseForm()
        {
            if (instance == null)
                return;
            instance.Close();
            instance = null;
        }

        public static string StatusText
        {
            set
            {
                if (instance == null)
                    return;
                instance.lblStatus.Text = value;
                // Repainted at once for the same reason as in ShowSplashScreen.
                instance.lblStatus.Refresh();
            }
        }

        /// <summary>The start is done: the splash screen closes.</summary>
        public static bool WorkDone
        {
            set
            {
                if (value)
                    CloseForm();
            }
        }
    }
}
