/*
 * Extension methods that run a delegate taking a progress sink inside a PGWDialogwoKey, passing
 * along the delegate, a silent flag and a caption ("..." when none is given). Every overload,
 * whether it takes a tuple, a VMAction or a bare delegate, ends in one of the two RunDiaWOKey
 * methods that build the dialog and call DoWorkerAndWait(false).
 */
using System;
using System.Windows.Forms;
using Telvinia.Component;

namespace Telvinia.UIForms {
    using static ExString;
    public static class ExBackgroundWorkingWF {

        public static R RunDiaWOKey<T, R>(this Func<T, R> a, Boolean silent = true) where T : PrgSinkIF => RunDiaWOKey(a, s: "...", silent);
        public static R RunDiaWOKey<T, R>(this Func<T, R> a, String s, Boolean silent = true) where T : PrgSinkIF {
            // The lambda writes the delegate's result into this captured local; if it has not run
            // by the time DoWorkerAndWait returns, default(R) is returned.
            var ret = default(R);
            new PGWDialogwoKey(new BWEventHandlerDelReport<T>((p) => ret = a(p), silent), s).DoWorkerAndWait(false);
            return ret;
        }
        public static void RunPSDiaWOKey(this Action<PrgSinkIF> a) => RunPSDiaWOKey(a, "...", true);
        public static void RunPSDiaWOKey(this (Action<PrgSinkIF>, String) d, Boolean silent = true) => RunPSDiaWOKey(s: d.Item2, a: d.Item1, silent: silent);
        public static void RunPSDiaWOKey(this Action<PrgSinkIF> a, String s, Boolean silent = true) => RunDiaWOKey(a, s, silent);
        public static ActionErrors RunPSDiaWOKey(this VMAction d) => RunPSDiaWOKey<ActionErrors>(a: d.Run, s: d.Title, silent: d.Silent);
        public static R RunPSDiaWOKey<R>(this (Func<PrgSinkIF, R>, String) d, Boolean silent = true) => RunPSDiaWOKey(s: d.Item2, a: d.Item1, silent: silent);
        public static R RunPSDiaWOKey<R>(this Func<PrgSinkIF, R> a, String s, Boolean silent = true) => RunDiaWOKey(a, s, silent);
        public static void RunDiaWOKey<T>(this Action<T> a) where T : PrgSinkIF => RunDiaWOKey(a, "...");
        public static void RunDiaWOKey<T>(this Action<T> a, String s, Boolean silent = true) where T : PrgSinkIF => new PGWDialogwoKey(new BWEventHandlerDelReport<T>(a, silent), s).DoWorkerAndWait(false);
    }
}
