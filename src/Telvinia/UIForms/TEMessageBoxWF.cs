/*
 * Shows Windows Forms message boxes for TEMessageBoxIF. Message texts and captions are looked up
 * by ID through ExLngTxts, then filled with the given parameters. Each box is owned by the form
 * that the constructor's delegate returns at the moment of the call. Results are converted back to
 * DiaRes, and the yes/no helpers reduce them to a bool.
 */
using Telvinia;
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class TEMessageBoxWF : TEMessageBoxIF
    {

        System.Windows.Forms.Form MainWF { get { return Main as System.Windows.Forms.Form; } }
        public string Version => Application.ProductVersion;
        private Func<System.Windows.Forms.Form> fg { get; }
        /// <summary>
        /// The delegate is stored, not called. Main therefore reflects whatever form it returns at
        /// each later call.
        /// </summary>
        public TEMessageBoxWF(Func<System.Windows.Forms.Form> fg) { this.fg = fg; }
        public object Main { get { return fg(); } }

        static string MsgWithParas(string textid, params object[] p)
        {
            // The ID is first resolved to a text, and p then fills that text's placeholders.
            return ExString.exFmt(ExLngTxts.ExlngDefTxt(textid), p);
        }

        public void ShowWarning(string id, params object[] p) { show(S.UI.DIA.WarnKey, id, p, DiaButtons.OK, DiaIcon.Warn); }
        public void ShowInfo(string id, params object[] p) { show(S.UI.DIA.InfKey, id, p, DiaButtons.OK, DiaIcon.Inf); }
        /// <summary>
        /// If win is not an IWin32Window, the cast yields a null owner.
        /// </summary>
        public void ShowInfoW(object win, string id, params object[] p)
        { show(win as System.Windows.Forms.IWin32Window, S.UI.DIA.InfKey, id, p, DiaButtons.OK, DiaIcon.Inf); }
        /// <summary>
        /// The question helpers differ only in buttons and in the number passed on to
        /// ExDiaIcon.toWFSMgDefBtn. That number is 1 here, 2 in the NoAsDefault forms, and 3 in
        /// ShowYesNoCancel.
        /// </summary>
        public bool ShowYesNo(string hd, string id, params object[] p) { return show(hd, id, p, DiaButtons.YesNo, DiaIcon.Ques, 1) == DiaRes.Yes; }
        public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) { return show(hd, id, p, DiaButtons.YesNo, DiaIcon.Ques, 2) == DiaRes.Yes; }
        public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) { return show(hd, id, p, DiaButtons.YesNoCancel, DiaIcon.Ques, 3); }
        public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) { return show(hd, id, p, DiaButtons.YesNoCancel, DiaIcon.Ques, 2); }

        protected DiaRes show(string hd, string id, object[] p, DiaButtons btns, DiaIcon icon, int defb) { return exDiaResWF.toDiaRes(MessageBox.Show(MainWF, MsgWithParas(id, p), ExLngTxts.ExlngDefTxt(hd), ExDiaIcon.toWF(btns), ExDiaIcon.toWF(icon), ExDiaIcon.toWFSMgDefBtn(defb))); }
        /// <summary>
        /// Overloads without a default-button number go through the window overload, with MainWF as
        /// owner.
        /// </summary>
        protected DiaRes show(string hd, string id, object[] p, DiaButtons btns, DiaIcon icon) { return show(MainWF, hd, id, p, btns, icon); }
        protected DiaRes show(System.Windows.Forms.IWin32Window w, string hd, string id, object[] p, DiaButtons btns, DiaIcon icon)
        { return exDiaResWF.toDiaRes(MessageBox.Show(w, MsgWithParas(id, p), ExLngTxts.ExlngDefTxt(hd), ExDiaIcon.toWF(btns), ExDiaIcon.toWF(icon))); }
        public void ShowError(string id, params object[] p)
        {
            // The error text is prefixed with the version string and a blank line. The caption is
            // a fixed resource, not an ID lookup.
            MessageBox.Show(MainWF, this.GetVersionFormatString() + "\n\n" + MsgWithParas(id, p), global::Telvinia.Resources.S.UI.DIA.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Shows the exception's full ToString, which includes the stack trace.
        /// </summary>
        public void ShowStacktrace(Exception x) { MessageBox.Show(MainWF, string.Format(@"{0}", x), global::Telvinia.Resources.S.UI.DIA.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        /// <summary>
        /// Runs a synchronously on the main form's UI thread.
        /// </summary>
        public void Invoke(Action a) { MainWF.Invoke(a); }
        /// <summary>
        /// o must be a Form; otherwise the cast yields null and the call throws.
        /// </summary>
        public void Invoke(Action a, object o) { (o as System.Windows.Forms.Form).Invoke(a); }
    }
}
