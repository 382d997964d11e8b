/*
 * Holds process-wide license state and the active TEMessageBoxIF in static properties. It adds
 * extension methods that forward to that interface with fixed text ids. The shared properties can
 * be set from anywhere, and GetVersionFormatString reads them at call time.
 */
using Telvinia.Resources;
using System;
using System.Windows.Forms;

namespace Telvinia.Component
{
    public static class ExTEMessageBoxIF
    {
        public static bool Licensed { get; set; }
        public static string LicenseInfo { get; set; }

        public static TEMessageBoxIF ActiveUIFB { get; set; }

        public static void ShowErrorGeneric(this TEMessageBoxIF b, params object[] p)
        {
            b.ShowError("error.GenericError", p);
        }

        public static void ShowInfoUnique01(this TEMessageBoxIF b, IWin32Window win, string textid)
        {
            b.ShowInfoW(win, textid);
        }

        public static void ShowInfoUnique00(this TEMessageBoxIF b, string textid)
        {
            b.ShowInfo(textid);
        }

        public static bool ShowYesNoUnique(this TEMessageBoxIF b, string hd, string key)
        {
            return b.ShowYesNo(hd, key);
        }

        public static DiaRes ShowRemoveFilter(this TEMessageBoxIF b)
        {
            // Shows the fixed filter header and question and returns the three-way answer.
            return b.ShowYesNoCancel("info.Filter", "info.AskRemoveFilter");
        }

        public static bool ShowYesNoUnique(this TEMessageBoxIF b, string hd, string id, string p)
        {
            return b.ShowYesNo(hd, id, p);
        }

        public static string GetVersionFormatString(this TEMessageBoxIF b)
        {
            string licinfo = LicenseInfo;
            if (licinfo == null) licinfo = "Demo";
            // With LicenseInfo null and Licensed false, the result reads "[Version V, <current
            // time>, Demo, demo]", where V is b.Version.
            return ExString.exFmt("[Version {0}, {1}, {2}, {3}]",b.Version, DateTime.Now, licinfo, Licensed ? "licensed" : "demo");
        }
    }
}
