/*
 * Converts the app's dialog enums and default-button numbers to their WinForms MessageBox
 * counterparts. Any value without a case hits throw null, which raises a NullReferenceException
 * rather than an argument error.
 */
using System.Windows.Forms;

namespace Telvinia.Component
{
    public static class ExDiaIcon
    {
        /// <summary>
        /// Only Information, Warning and Question are mapped.
        /// </summary>
        public static MessageBoxIcon toWF(this DiaIcon di)
        {
            switch (di) {
                case DiaIcon.Information: return MessageBoxIcon.Information;
                case DiaIcon.Warning: return MessageBoxIcon.Warning;
                case DiaIcon.Question: return MessageBoxIcon.Question;
                default: throw null;
            }
        }

        /// <summary>
        /// Takes a 1-based button index: 2 gives Button2, while 0 or 4 throws.
        /// </summary>
        public static MessageBoxDefaultButton toWFSMgDefBtn(this int i)
        {
            switch(i) {
                case 1: return MessageBoxDefaultButton.Button1;
                case 2: return MessageBoxDefaultButton.Button2;
                case 3: return MessageBoxDefaultButton.Button3;
                default: throw null;
            }
        }

        /// <summary>
        /// Only OK, AbortRetryIgnore, YesNoCancel and YesNo are mapped.
        /// </summary>
        public static MessageBoxButtons toWF(this DiaButtons di)
        {
            switch (di) {
                case DiaButtons.OK: return MessageBoxButtons.OK;
                case DiaButtons.AbortRetryIgnore: return MessageBoxButtons.AbortRetryIgnore;
                case DiaButtons.YesNoCancel: return MessageBoxButtons.YesNoCancel;
                case DiaButtons.YesNo: return MessageBoxButtons.YesNo;
                default: throw null;
            }
        }
    }
}
