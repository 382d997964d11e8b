/*
 * Wraps MessageBox.Show with fixed buttons and icons. The public methods take the title before the
 * message and swap them into Show's text-then-caption order. The short overloads supply the title
 * Warning or Error, and WarnYN returns true only for Yes.
 */
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public static class Msg
    {
        public static void Warn(IWin32Window win, string msg) => Msg.Warn(win, "Warning", msg);
        public static bool WarnYN(IWin32Window win, string msg) => Msg.WarnYN(win, "Warning", msg);

        public static void Warn(IWin32Window win, string title, string msg) => MessageBox.Show(win, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        public static bool WarnYN(IWin32Window win, string title, string msg) => (MessageBox.Show(win, msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes);

        public static void Info(IWin32Window win, string title, string msg) => MessageBox.Show(win, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);

        public static void Error(Control ctl, string msg) => Msg.Error(ctl, msg, "Error");
        /// <summary>
        /// Takes the message before the title, unlike the other overloads, and uses the control's
        /// form as the owner.
        /// </summary>
        public static void Error(Control ctl, string msg, string title) => Error((IWin32Window)ctl.FindForm(), title, msg);

        public static void Error(IWin32Window win, string title, string msg) => MessageBox.Show(win, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
}
