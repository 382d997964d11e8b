/*
 * Holds language tags as string constants and turns a list of such tags into Cul objects through
 * CulFac.FromIETF, passing false as its second argument.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>IETF tags of languages that translation services name</summary>
    public static class EXTCul
    {
        /// <summary>
        /// The constant is_ has a trailing underscore because is is a C# keyword; its value is
        /// still the tag is.
        /// </summary>
        public const string af = "af", sq = "sq", ar = "ar", bg = "bg", zhCHT = "zh-CHT", zhCHS = "zh-CHS", da = "da", de = "de",
            en = "en", et = "et", fi = "fi", fr = "fr", gl = "gl", el = "el", he = "he", hi = "hi", id = "id", is_ = "is",
            it = "it", ja = "ja", ca = "ca", ko = "ko", hr = "hr", lv = "lv", lt = "lt", ms = "ms", mk = "mk", nl = "nl",
            no = "no", fa = "fa", pl = "pl", pt = "pt", ro = "ro", ru = "ru", sv = "sv", sr = "sr", sk = "sk", sl = "sl",
            es = "es", sw = "sw", th = "th", cs = "cs", tr = "tr", uk = "uk", hu = "hu", vi = "vi", be = "be";

        public static List<Cul> StringToCul(List<string> ietfs)
        {
            return ietfs.Select(p => CulFac.FromIETF(p, false)).ToList();
        }
    }
}
