/*
 * String and TxtPair extensions that forward transitive translation and format cleanup to the
 * content type's string ops, plus a WinCCFlex XML conformance check.
 */
using System.Linq;

using Telvinia.Component;

namespace Telvinia.Data.Base
{
    #region ext strings
    public static class StringOpsXML2
    {
        // from TermModel2Base
        public static string transitiveTranslation(this string s, TxtPair tpl, TEContentType ct) {
            return ct.getStringOpsInstance().transitiveTranslation(s, tpl);
        }

        public static TxtPair FmtFusion(this TxtPair tp, TEContentType ct)
        { return new TxtPair(tp.Src.FmtFusion(ct), tp.Tgt.FmtFusion(ct)); }

        public static string FmtFusion(this string s, TEContentType ct) {
            string s2 = s;
            // Removes every string listed in FmtTags.Duplicates, one after another, in the listed
            // order.
            foreach (var x in ct.getStringOpsInstance().FmtTags.Duplicates)
                s2 = s2.Replace(x, string.Empty);
            return s2;
        }

        public static bool IsWinCCFlexXMLConformance(this string s) {
            return new StrCheckWinCCFlexXMLConformance().Check(s);
        }
    }
    #endregion
}
