/*
 * Runs delegates with optional exception capture. A caught exception is either shown in an error
 * MessageBox or wrapped as a Fatal ActionErrors.
 */
using System;
using System.Windows.Forms;

namespace Telvinia.Component
{
    public static class ExMessageBox
    {
        /// <summary>
        /// With catchExceptions false, exceptions propagate and the result is always true. With it
        /// true, the result is false after an error box.
        /// </summary>
        public static bool exRun(this Action a, bool catchExceptions)
        {
            if (catchExceptions) {
                return a.exRunCaught();
            } else {
                a();
                return true;
            }
        }

        public static ActionErrors exRunCaught(this Func<ActionErrors> f)
        {
            try {
                // A thrown exception becomes ActionErrors(Fatal, x), so callers handle all
                // failures as a returned value.
                return f();
            } catch (Exception x) {
                return new ActionErrors(ErrLvl.Fatal, x);
            }
        }

        public static bool exRunCaught(this Action a)
        {
            try {
                a();
            } catch (Exception x) {
                x.exReportError();
                return false;
            }
            return true;
        }

        public static void exReportError(this Exception x)
        {
            // The stack trace goes in the body and the exception message in the caption.
            MessageBox.Show(x.StackTrace, x.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void exReportDone(this string msg)
        {
            // msg serves as both the text and the caption.
            MessageBox.Show(msg, msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
