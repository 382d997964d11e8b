using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public static class Msg
    {
        public static void Warn(IWin32Window win, string msg) => Msg.Warn(win, "Warning", msg);
        public static bool WarnYN(IWin32Window win, string msg) => Msg.WarnYN(win, "Warning", msg);

        public static void Warn(IWin32Window win, string title, string msg) => MessageBox.Show(win, title, msg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        public static bool WarnYN(IWin32Window win, string title, string msg) => (MessageBox.Show(win, title, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes);

        public static void Info(IWin32Window win, string title, string msg) => MessageBox.Show(win, title, msg, MessageBoxButtons.OK, MessageBoxIcon.Information);

        public static void Error(Control ctl, string msg) => Msg.Error(ctl, "Error", msg);
        public static void Error(Control ctl, string msg, string title) => Error(ctl.FindForm(), msg, title);

        public static void Error(IWin32Window win, string title, string msg) => MessageBox.Show(win, title, msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
}
