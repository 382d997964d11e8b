/*
 * A ListBox that offers each window message to cbProc first; a true result skips the base ListBox
 * handling.
 */
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class lbProced : ListBox
    {
        public bool ListBoxSelected { get; set; }
        public procHandler cbProc { get; set; }
        protected override void WndProc(ref Message m)
        {
            if (cbProc != null && cbProc.Invoke(ref m))
                return;
            base.WndProc(ref m);
        }
    }
}
