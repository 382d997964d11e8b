/*
 * Gives the program one error and message API whose output is left to subclasses. Subclasses
 * supply log(MsgContent), the message sink, and Dia(MsgContent), the dialog that returns the
 * user's DialogResult. Every dialog-style call (Err, Ask, Warn, Info, Rtry, ReportNullErr) ends in
 * Show, which builds a MsgContent, logs it and then calls Dia. The bool wrappers compare that
 * result with the one button they accept. mark, fail, pass and most Report methods only log and
 * never open a dialog.
 */
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.Component
{
    public abstract class ErrHnd
    {
        /// <summary>
        /// Default titles used when an overload receives no UITitle: INF for Info, WARN for Ask,
        /// Warn and Rtry, and ERR for Err and ReportNullErr.
        /// </summary>
        private readonly UITitle INF = new UITitle("Information!");
        private readonly UITitle ASK = new UITitle("");
        private readonly UITitle WARN = new UITitle("Warnung!");
        public AsyncIF async { get; protected set; }
        public ErrHnd(AsyncIF async) { this.async = async; }
        private readonly UITitle zzz;
        public FormStack fs { get { return async.fs; } }
        private readonly UITitle ERR = new UITitle("Fehler!");
        private readonly UITitle NIL = new UITitle("Fehler null!");

        /// <summary>
        /// These static members ignore their arguments and return null; LOG does nothing.
        /// </summary>
        public static Exception MARK() { return null; }
        public static Exception MARK(string s) { return null; }
        public static Exception MARK(Exception x) { return null; }
        public static Exception IMPL() { return null; }
        public static Exception FORB() { return null; }
        public static Exception FAIL() { return null; }
        public static Exception FAIL(string s) { return null; }
        public static Exception FAIL(Exception x) { return null; }
        public static Exception FAIL(string s, Exception x) { return null; }
        public static Exception PASS() { return null; }
        public static Exception PASS(string s) { return null; }
        public static Exception PASS(Exception x) { return null; }
        public static void LOG(string s) { }


        public Exception mark()
        {
            return mark("unbk. Ereignis");
        }

        /// <summary>
        /// Logs at Info level only, with no dialog, and always returns null.
        /// </summary>
        public Exception mark(string s)
        {
            log(MsgTyp.Info, s);
            return null;
        }

        public Exception mark(Exception x)
        {
            log(MsgTyp.Info, x);
            return null;
        }

        public Exception mark(string s, Exception x)
        {
            log(MsgTyp.Info, s, x);
            return null;
        }

        /// <summary>
        /// Only builds the exception; the caller decides whether to throw it.
        /// </summary>
        public TIAException TIAErr(string s = null)
        {
            return new TIAException(s);
        }

        /// <summary>
        /// Receives every message: Show calls it before Dia, and the mark, fail and pass paths call
        /// it alone.
        /// </summary>
        public abstract void log(MsgContent cont);
        public Exception fail()
        {
            return fail("unbk. Fehler");
        }

        /// <summary>
        /// Logs at Error level without a dialog and always returns null.
        /// </summary>
        public Exception fail(string s)
        {
            log(MsgTyp.Error, s);
            return null;
        }

        public Exception fail(Exception x)
        {
            log(MsgTyp.Error, x);
            return null;
        }

        public Exception fail(string s, Exception x)
        {
            log(MsgTyp.Error, s, x);
            return null;
        }

        public void pass()
        {
            pass("unbk. Pass");
        }

        /// <summary>
        /// Logs at Error level like fail, but returns nothing.
        /// </summary>
        public void pass(string s)
        {
            log(MsgTyp.Error, s);
        }

        public void pass(Exception x)
        {
            log(MsgTyp.Error, x);
        }

        public void pass(string s, Exception x)
        {
            log(MsgTyp.Error, s, x);
        }

        /// <summary>
        /// The title's own text doubles as the message body.
        /// </summary>
        private void log(UITitle top, MsgTyp typ)
        {
            log(top, top.str, typ);
        }

        private void log(UITitle top, string msg, MsgTyp typ)
        {
            log(new MsgContent(typ, top, msg));
        }

        /// <summary>
        /// The title is the enum name of typ, so MsgTyp.Error gives the title "Error".
        /// </summary>
        private void log(MsgTyp typ, string s)
        {
            log(new UITitle(typ.ToString()), s, typ);
        }

        private void log(MsgTyp typ, Exception x)
        {
            log(new MsgContent(typ, x));
        }

        private void log(MsgTyp typ, string s, Exception x)
        {
            log(new MsgContent(typ, s, x));
        }

        /// <summary>
        /// Logged only; no dialog is shown.
        /// </summary>
        public void ReportInf(string msg)
        {
            log(INF, msg, MsgTyp.Info);
        }

        public void ReportInf(UITitle msg)
        {
            log(msg, MsgTyp.Info);
        }

        /// <summary>
        /// Logs the ERR title's text as an Error message, with no dialog.
        /// </summary>
        public void ReportPath()
        {
            log(ERR, MsgTyp.Error);
        }

        public void ReportHMIText()
        {
        }

        public void ReportLineError(SheetRow line)
        {
            log(ERR, ExString.exFmt("fehlerhafte Zeile in {0}", line.ToString()), MsgTyp.Error);
        }

        /// <summary>
        /// The FormStack argument is not used; a fixed error text is shown as a dialog.
        /// </summary>
        public void ReportHMIPath(FormStack f)
        {
            Err(ERR, "fehlende Erkennung Tia Pfad");
        }

        public void ReportImpl() { }

        /// <summary>
        /// Every Err overload ends in Show with MsgTyp.Error, so it both logs and shows a dialog,
        /// and the DialogResult is discarded.
        /// </summary>
        public void Err(Exception x)
        {
            Err(ERR, x);
        }

        public void Err(UITitle top, Exception x)
        {
            // x.ToString() supplies the body, including the exception type, message and stack
            // trace.
            Err(top, x.ToString(), x);
        }

        public void Err(string msg, Exception x)
        {
            Err(ERR, msg, x);
        }

        public void Err(UITitle top, string msg, Exception x)
        {
            Show(top, msg, MsgTyp.Error, x);
        }

        public void Err(string msg)
        {
            Err(ERR, msg);
        }

        public void Err(UITitle top)
        {
            Err(top, top.str);
        }

        public void Err(UITitle top, string msg)
        {
            Show(top, msg, MsgTyp.Error);
        }

        /// <summary>
        /// Shows an error and returns default(T): null for reference types, 0 for int. This lets a
        /// caller write return eh.ReportNullErr&lt;Foo&gt;("...") in one line.
        /// </summary>
        public T ReportNullErr<T>(string msg)
        {
            return ReportNullErr<T>(ERR, msg);
        }

        public T ReportNullErr<T>(UITitle top)
        {
            return ReportNullErr<T>(top, top.str);
        }

        public T ReportNullErr<T>(UITitle top, string msg)
        {
            return ReportNull<T>(top, msg, MsgTyp.Error);
        }

        public T ReportNullErr<T>(string msg, Exception x)
        {
            return ReportNull<T>(ERR, msg, x, MsgTyp.Error);
        }

        public T ReportNullErr<T>(UITitle top, Exception x)
        {
            return ReportNull<T>(top, x.ToString(), x, MsgTyp.Error);
        }

        public T ReportNullErr<T>(UITitle top, string msg, Exception x)
        {
            return ReportNull<T>(top, msg, x, MsgTyp.Error);
        }

        private T ReportNull<T>(UITitle top, string msg, MsgTyp typ)
        {
            Show(top, msg, typ);
            return default(T);
        }

        private T ReportNull<T>(UITitle top, string msg, Exception x, MsgTyp typ)
        {
            Show(top, msg, typ, x);
            return default(T);
        }

        /// <summary>
        /// Maps the MessageBoxIcon values that ExtMsgTyp.getIcon produces to System.Drawing icons.
        /// Information, Error and Warning share values with Asterisk, Hand and Exclamation, so
        /// those resolve too; any other icon throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<MessageBoxIcon, System.Drawing.Icon> ico2ico = new Dictionary<MessageBoxIcon, System.Drawing.Icon>() {
            { MessageBoxIcon.Asterisk, System.Drawing.SystemIcons.Information},
            { MessageBoxIcon.Hand, System.Drawing.SystemIcons.Error},
            { MessageBoxIcon.Exclamation, System.Drawing.SystemIcons.Warning},
            { MessageBoxIcon.Question,  System.Drawing.SystemIcons.Question},
        };

        public bool Rtry(string msg, IEnumerable<string> words)
        {
            return Rtry(WARN, msg, words);
        }

        /// <summary>
        /// Retry messages carry RetrySkip buttons, and only DialogResult.Retry counts as true.
        /// </summary>
        public bool Rtry(UITitle top, string msg, IEnumerable<string> words)
        {
            return Show(top, msg, MsgTyp.Retry, words) == DialogResult.Retry;
        }

        public bool Rtry(string msg, Exception x)
        {
            return Rtry(WARN, msg, x);
        }

        public bool Rtry(UITitle top, string msg, Exception x)
        {
            return Show(top, msg, MsgTyp.Retry, x) == DialogResult.Retry;
        }

        public bool Ask(string msg)
        {
            return Ask(WARN, msg);
        }

        public bool Ask(string msg, IEnumerable<string> words)
        {
            return Ask(WARN, msg, words);
        }

        public bool Ask(UITitle top)
        {
            return Ask(top, top.str);
        }

        public bool Ask(UITitle top, IEnumerable<string> words)
        {
            return Ask(top, top.str, words);
        }

        /// <summary>
        /// Only Yes returns true. With ErrHndCons, whose Dia always answers OK, Ask is always
        /// false.
        /// </summary>
        public bool Ask(UITitle top, string msg)
        {
            return Show(top, msg, MsgTyp.Ask) == DialogResult.Yes;
        }

        public bool Ask(UITitle top, string msg, IEnumerable<string> words)
        {
            return Show(top, msg, MsgTyp.Ask, words) == DialogResult.Yes;
        }

        public bool Warn(string msg, IEnumerable<string> words)
        {
            return Warn(WARN, msg, words);
        }

        public bool Warn(string msg)
        {
            return Warn(WARN, msg);
        }

        /// <summary>
        /// True only for OK, so Cancel on the OKCancel buttons gives false.
        /// </summary>
        public bool Warn(UITitle title, string msg)
        {
            return Show(title, msg, MsgTyp.Warn) == DialogResult.OK;
        }

        public bool Warn(UITitle title, string msg, IEnumerable<string> words)
        {
            return Show(title, msg, MsgTyp.Warn, words) == DialogResult.OK;
        }

        public bool Info(string msg)
        {
            return Info(INF, msg);
        }

        public bool Info(UITitle title, string msg)
        {
            return Show(title, msg, MsgTyp.Info) == DialogResult.OK;
        }

        public bool Info(string msg, IEnumerable<string> words)
        {
            return Info(INF, msg, words);
        }

        public bool Info(UITitle title, string msg, IEnumerable<string> words)
        {
            // When hidePrompts is set, this returns false without logging or showing anything.
            // Info(string, words) reaches this check, but Info(string) and Info(UITitle, string)
            // do not.
            if (__DIRECTIV.hidePrompts) return false;
            return Show(title, msg, MsgTyp.Info, words) == DialogResult.OK;
        }

        /// <summary>
        /// The message is logged before Dia runs, so it is recorded even if the dialog fails or is
        /// cancelled.
        /// </summary>
        public DialogResult Show(UITitle title, string msg, MsgTyp typ, Exception x)
        {
            var cont = new MsgContent(typ, title, msg, x);
            log(cont);
            return Dia(cont);
        }

        public DialogResult Show(UITitle title, string msg, MsgTyp typ, IEnumerable<string> words)
        {
            var cont = new MsgContent(typ, title, msg, words);
            log(cont);
            return Dia(cont);
        }

        public DialogResult Show(UITitle title, string msg, MsgTyp typ)
        {
            var cont = new MsgContent(typ, title, msg);
            log(cont);
            return Dia(cont);
        }

        /// <summary>
        /// Renders the message with its bnts and icon and returns the chosen button.
        /// </summary>
        public abstract DialogResult Dia(MsgContent cont);
    }
}
