// Stand-in for DllWrapper.User32 (a user32 wrapper library, not to be had here), with the one call Telvinia.TE.Forms'
// ToolTipWindow makes: ShowWindow on a WinForms window, done through the control that owns the handle. Mono's Form
// focuses itself (or its first control) when made visible, ShowWithoutActivation or not; a disabled one cannot, so
// the window is made visible disabled and then enabled again: the focus stays where it was (SW_SHOWNOACTIVATE).
using System;
using System.Windows.Forms;

namespace DllWrapper
{
    public static class User32
    {
        public enum SW
        {
            SW_SHOWNOACTIVATE = 4,
        }

        /// <summary>Shows the window; true if it was visible before, as the Win32 call answers.</summary>
        public static bool ShowWindow(IntPtr hWnd, SW nCmdShow)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
                return false;
            bool was = c.Visible, enabled = c.Enabled;
            c.Enabled = false;
            c.Visible = true;
            c.Enabled = enabled;
            return was;
        }
    }
}
