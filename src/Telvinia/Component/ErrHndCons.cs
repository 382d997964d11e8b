/*
 * Headless handler: logging discards the text and every dialog answers OK, so Warn and Info yield
 * true, while Ask and Rtry yield false.
 */
using System.Windows.Forms;

namespace Telvinia.Component
{
    public class ErrHndCons : ErrHnd
    {

        public ErrHndCons(AsyncIF a) : base(a) { }

        public override void log(MsgContent cont)
        {
            log(cont.msg);
        }

        private void log(string s)
        {
        }

        public override DialogResult Dia(MsgContent cont)
        {
            return DialogResult.OK;
        }

    }
}
