/*
 * Wraps a System.Globalization.CultureInfo together with a reference flag, and adds language-level
 * helpers on top of it. Every constructor stores the CultureInfo and the flag, then runs init.
 * init splits the LCID into a language ID (the low ten bits) and a region ID (the remaining bits),
 * and splits the name into language and region strings. The comparison, CJK and default-culture
 * helpers all rely on those values. A reference instance carries a trailing '*' in Name and
 * DisplayName, so its column names and DBName differ from those of the plain culture. Conversions
 * get new instances from CulFac, and the static FLAGDIC and FONTDIC tables drive FlagStr and
 * LookupFont.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;

namespace Telvinia.Data.Base {
    public sealed partial class Cul : IComparable<Cul>, IComparable, IEquatable<Cul> {
        /// <summary>
        /// Tries this culture's preferred font families from FONTDIC in order, then a general
        /// fallback list, always at 11 points. GDI+ substitutes another family when the requested
        /// one is not installed, so comparing Font.Name with the requested name is how an installed
        /// family is detected. FONTDIC is keyed with the BelnerenCul.ASCIETF comparer, so whether a
        /// culture finds an entry depends on that comparer, not on Equals.
        /// </summary>
        public System.Drawing.Font LookupFont {
            get {
                System.Drawing.Font f;
                if (FONTDIC.ContainsKey(this)) {
                    foreach (string fstr in FONTDIC[this]) {
                        f = new System.Drawing.Font(fstr, 11f);
                        if (f.Name == fstr)
                            return f;
                        f.Dispose();
                    }
                }
                List<string> glfonts = new List<string> {
                "Arial Unicode MS",
                "Arial",
                "Microsoft Sans Serif"
            };
                foreach (string s in glfonts) {
                    f = new System.Drawing.Font(s, 11f);
                    if (f.Name == s)
                        return f;
                    f.Dispose();
                }
                // Reached only when none of the listed families is installed; the result is
                // whatever GDI+ provides for this name.
                return new System.Drawing.Font("Microsoft Sans Serif", 11f);
            }
        }
        public string getFormattedCul {
            get {
                // The tag is left-aligned and padded to four characters so that short tags line
                // up; longer tags are not cut. For "de" this gives "de   / " followed by the
                // display name.
                return string.Format("{0, -4} / {1}", IetfLanguageTag, DisplayName);
            }
        }
        public string FlagStr2 {
            get {
                // Drops the reference flag and maps to a default specific culture before deriving
                // the flag code. A neutral "de" therefore passes through "de-DE" and yields "de".
                return unRefered.ToNeutralCulture.FlagStr;
            }
        }
        /// <summary>
        /// Derives a lowercase flag code from Name. A one-part name uses FLAGDIC when it has an
        /// entry ("en" gives "gb") and otherwise the language itself ("de" gives "de"). A longer
        /// name returns its second part, so "de-AT" gives "at". Because Name carries the reference
        /// '*', a reference culture such as "de-AT*" gives "at*".
        /// </summary>
        public string FlagStr {
            get {
                var ss = Name.Split('-');
                var lang = ss[0].ToLowerInvariant();
                if (ss.Length == 1) {
                    if (!FLAGDIC.ContainsKey(lang))
                        return lang;
                    return FLAGDIC[lang];
                }
                return ss[1].ToLowerInvariant();
            }
        }
        public bool UsesRTLScript {
            get {
                return TextInfo.IsRightToLeft;
            }
        }
        /// <summary>
        /// Holds every LCID bit above the lowest ten and is set by init; for en-US (1033) it is 1.
        /// </summary>
        public int RegID {
            get;
            private set;
        }
        /// <summary>
        /// Holds the lowest ten bits of the LCID and is set by init; for 1033 it is 9, a value
        /// shared by every English culture.
        /// </summary>
        public int LngID {
            get;
            private set;
        }
        /// <summary>
        /// Second hyphen-separated part of Name, or null when Name has no hyphen.
        /// </summary>
        public string RegStr {
            get;
            private set;
        }
        /// <summary>
        /// First hyphen-separated part of Name.
        /// </summary>
        public string LngStr {
            get;
            private set;
        }
        public bool hasReg {
            get {
                return !RegStr.exIsNullOrEmpty();
            }
        }

        /// <summary>
        /// Neutral cultures map to the fixed default region listed in ConvertNeutralCulture;
        /// specific cultures are passed to CulFac.FromIETFRef by name.
        /// </summary>
        public Cul ToNeutralCulture {
            get {
                return ConvertNeutralCulture(this);
            }
        }
        /// <summary>
        /// Builds a neutral, non-reference culture from the language part of Name, so "fr-CA"
        /// becomes "fr".
        /// </summary>
        public Cul RemoveRegion {
            get {
                return CulFac.FromIETFNeutral(LngStr, false);
            }
        }
        /// <summary>
        /// Keeps the language bits of the LCID and sets the region bits to 1. For en-GB (2057) this
        /// computes 2057 % 1024 = 9, then 9 + 1024 = 1033, which is en-US. The result is never a
        /// reference culture.
        /// </summary>
        public Cul ToDefaultCulture {
            get {
                return CulFac.FromLCID(((LCID % 1024) + 1024), false);
            }
        }
        /// <summary>
        /// Rebuilds the culture from its IETF tag through CulFac and keeps the reference flag.
        /// </summary>
        public Cul CreateSafeCulture {

            get {
                return CulFac.FromIETF(IetfLanguageTag, isRef);
            }
        }
        /// <summary>
        /// Compares language IDs only, so every region or script variant of Chinese, Korean or
        /// Japanese counts, not just the three cultures named.
        /// </summary>
        public bool IsCJK {
            get {
                return IsSameLng(this, CulFac.FromIETF("zh-CN", false)) ||
                IsSameLng(this, CulFac.FromIETF("ko-KR", false)) ||
                IsSameLng(this, CulFac.FromIETF("ja-JP", false));
            }
        }
        /// <summary>
        /// Returns false when either side is null. Otherwise it is true when both share the same
        /// language ID, whatever their region or reference flag.
        /// </summary>
        public static bool IsSameLng(Cul c1, Cul c2) {
            if (c1 == null || c2 == null)
                return false;
            return c1.LngID == c2.LngID;
        }

        /// <summary>
        /// Checks Name as text, so any culture whose name begins with "ar-" counts, as does the
        /// neutral "ar".
        /// </summary>
        public bool IsArabicCulture {
            get {
                return Name.StartsWith("ar-") || Name == "ar";
            }
        }

        /// <summary>
        /// Column names have the form "column|name", e.g. "txt|de-DE". A reference culture adds its
        /// '*', giving "txt|de-DE*". A null culture gives null.
        /// </summary>
        private static string GetCultureColumnName(string column, Cul culture) {
            if (culture == null)
                return null;
            return column + "|" + culture.Name;
        }

        public string GetColName(string col) {
            return GetCultureColumnName(col, this);
        }
        /// <summary>
        /// Follows the same "prefix|Name" pattern as GetCultureColumnName, with fixed prefixes for
        /// this culture's text, custom flags and edit-state columns.
        /// </summary>
        public string ColNameText {
            get {
                return "txt|" + Name;
            }
        }
        public string ColNameFlags {
            get {
                return "customflags|" + Name;
            }
        }
        public string ColNameES {
            get {
                return "editstate|" + Name;
            }
        }
        /// <summary>
        /// Suffix appended to Name and DisplayName; it is what sets a reference culture apart in
        /// names and column names.
        /// </summary>
        public string refTag { get { return isRef ? "*" : ""; } }
        public System.Globalization.CultureInfo SGCul { get; private set; }
        public static implicit operator System.Globalization.CultureInfo(Cul c) { return c?.SGCul; }
        /// <summary>
        /// Both convenience constructors create the CultureInfo first, so an unknown LCID or name
        /// throws from CultureInfo before init runs.
        /// </summary>
        internal Cul(int lcid, bool isRef) : this(new System.Globalization.CultureInfo(lcid), isRef) { }
        internal Cul(string s, bool isRef) : this(new System.Globalization.CultureInfo(s), isRef) { }

        /// <summary>
        /// init must run after SGCul is set, because it reads LCID and Name from it.
        /// </summary>
        internal Cul(System.Globalization.CultureInfo cul, bool isRef) {
            SGCul = cul;
            this.isRef = isRef;
            init();
        }

        /// <summary>
        /// Returns this unchanged when it is not a reference culture; otherwise it asks CulFac for
        /// the same tag without the flag.
        /// </summary>
        public Cul unRefered {
            get {
                if (!isRef)
                    return this;
                return CulFac.FromIETF(IetfLanguageTag.Trim(new[] { '*' }), false);
            }
        }
        public bool isRef { get; private set; }
        /// <summary>
        /// Splits the LCID into LngID (low ten bits) and RegID (everything above), and Name into
        /// LngStr and RegStr. For "de-DE" (LCID 1031) this gives LngID 7, RegID 1, LngStr "de" and
        /// RegStr "DE". For a neutral "de", RegStr stays null. The IDs are computed once here and
        /// are compared directly later.
        /// </summary>
        void init() {
            LngID = LCID & 1023;
            RegID = LCID >> 10;
            LngStr = Name.Split('-')[0];
            RegStr = Name.Contains('-') ? Name.Split('-')[1] : null;
        }
        /// <summary>
        /// A specific culture is replaced by its CultureInfo parent with the same reference flag; a
        /// neutral culture returns itself.
        /// </summary>
        public Cul getNeutral() {
            if (!SGCul.IsNeutralCulture)
                return CulFac.FromSG(SGCul.Parent, isRef);
            return this;
        }
        /// <summary>
        /// Unlike getNeutral, always goes one level up, even from a neutral culture, and keeps the
        /// reference flag.
        /// </summary>
        public Cul Parent {
            get {
                return CulFac.FromSG(SGCul.Parent, isRef);
            }
        }

        public int LCID {
            get { return SGCul.LCID; }
        }
        public string IetfLanguageTag {
            get {
                return SGCul.IetfLanguageTag;
            }
        }
        /// <summary>
        /// Delegates to the text-generation resources, which decide by LCID.
        /// </summary>
        public bool Splittable { get { return Telvinia.Resources.TextGenerationTextCollection.SplittableCul(LCID); } }
        /// <summary>
        /// Removes hyphens from Name, so "zh-CHS" becomes "zhCHS"; a reference '*' is kept.
        /// </summary>
        public string DBName {
            get {
                var s = Name;
                s = s.Replace("-", "");
                return s;
            }
        }
        public string Name {
            get {
                return SGCul.Name + refTag;
            }
        }

        public string DisplayName {
            get {
                return SGCul.DisplayName + refTag;
            }
        }
        /// <summary>
        /// Keeps the first piece that exSplit returns when splitting DisplayName at '(', which
        /// drops a parenthesised region.
        /// </summary>
        public string DisplayNameFirst {
            get {
                return DisplayName.exSplit('(')[0];
            }
        }
        /// <summary>
        /// Built directly with LCID 127, the invariant culture's LCID, instead of through CulFac.
        /// </summary>
        public static Cul INVARIANT = new Cul(127, false);

        public System.Globalization.TextInfo TextInfo {
            get {
                return SGCul.TextInfo;
            }
        }

        public bool IsNeutralCulture {
            get {
                return SGCul.IsNeutralCulture;
            }
        }
        public string NativeName {
            get {
                return SGCul.NativeName;
            }
        }
        public string EnglishName {
            get {
                return SGCul.EnglishName;
            }
        }
        public string ThreeLetterISOLanguageName {
            get {
                return SGCul.ThreeLetterISOLanguageName;
            }
        }
        public string TwoLetterISOLanguageName {
            get {
                return SGCul.TwoLetterISOLanguageName;
            }
        }
        public string ThreeLetterWindowsLanguageName {
            get {
                return SGCul.ThreeLetterWindowsLanguageName;
            }
        }
        public System.Globalization.NumberFormatInfo NumberFormat {
            get {
                return SGCul.NumberFormat;
            }
        }
        /// <summary>
        /// Wraps the thread's current culture anew on each call, as a non-reference culture.
        /// </summary>
        public static Cul CurrentCulture {
            get {
                return CulFac.FromSG(System.Globalization.CultureInfo.CurrentCulture, false);
            }
        }
        /// <summary>
        /// Wraps every CultureInfo of the requested types through CulFac; none of the results is a
        /// reference culture.
        /// </summary>
        public static Cul[] GetCultures(System.Globalization.CultureTypes ct) {
            return System.Globalization.CultureInfo.GetCultures(ct).Select(p => CulFac.FromSG(p, false)).ToArray();
        }
        public override string ToString() {
            return Name;
        }
        /// <summary>
        /// Throws for any object that is not a Cul, CultureInfo included. The equality and
        /// comparison overloads that call it therefore throw rather than return false or order
        /// mixed types.
        /// </summary>
        void checkType(Object obj) {
            if (obj is System.Globalization.CultureInfo)
                throw new NullReferenceException();
            if (!(obj is Cul))
                throw new NullReferenceException();
        }
        public override int GetHashCode() {
            return SGCul.GetHashCode();
        }

        /// <summary>
        /// Null and DBNull count as unequal before the type check, so only other non-Cul objects
        /// make this throw.
        /// </summary>
        public override bool Equals(Object obj) {
            if (obj == null || obj is System.DBNull)
                return false;
            checkType(obj);
            return Equals(obj as Cul);
        }
        /// <summary>
        /// Equality is defined by the strict comparer, so it agrees with CompareTo and with the ==
        /// operator.
        /// </summary>
        public bool Equals(Cul other) {
            return CompareTo(other) == 0;
        }
        public int CompareTo(Object obj) {
            checkType(obj);
            return CompareTo(obj as Cul);
        }
        public int CompareTo(Cul other) {
            return BelnerenCul.STRICT.Compare(this, other);
        }
        /// <summary>
        /// Goes through BelnerenCul.STRICT.Equals, so null operands are handled by that comparer and not
        /// by the instance Equals.
        /// </summary>
        public static bool operator ==(Cul c1, Cul c2) {
            return BelnerenCul.STRICT.Equals(c1, c2);
        }
        public static bool operator !=(Cul c1, Cul c2) {
            return !(c1 == c2);
        }
        /// <summary>
        /// Orders by language ID only, so "de-DE" and "de-AT" compare as 0.
        /// </summary>
        public int CompLng(Cul c) {
            return LngID - c.LngID;
        }
        /// <summary>
        /// Orders by language ID, then by region ID; the reference flag is ignored.
        /// </summary>
        public int CompLngReg(Cul c) {
            int n = LngID - c.LngID;
            if (n != 0)
                return n;
            return RegID - c.RegID;
        }
        /// <summary>
        /// Orders by language, then region, then reference flag, with a non-reference culture
        /// before its reference twin. For example, en-US (9, 1) against en-GB (9, 2) gives 1 - 2 =
        /// -1, so en-US sorts first.
        /// </summary>
        public int CompStrict(Cul c) {
            int n = LngID - c.LngID;
            if (n != 0)
                return n;
            n = RegID - c.RegID;
            if (n != 0)
                return n;
            n = isRef.CompareTo(c.isRef);
            return n;
        }

        /// <summary>
        /// Reverses the split done in init: MakeLangID(9, 1) gives (1 &lt;&lt; 10) | 9 = 1033.
        /// </summary>
        internal static int MakeLangID(int primary, int sub) {
            return ((sub) << 10) | (primary);
        }

        /// <summary>
        /// Specific cultures are passed by name to CulFac.FromIETFRef. Neutral cultures get a fixed
        /// default specific culture from the table below: "en" gives "en-US", "no" gives "nn-NO",
        /// and "zh" and the older "zh-CHT" and "zh-CHS" all give "zh-CN". A neutral name missing
        /// from the table yields InvariantCulture. The match is on the exact Name, so a reference
        /// culture's '*' is part of the compared text.
        /// </summary>
        internal static Cul ConvertNeutralCulture(Cul culture) {
            if (!culture.IsNeutralCulture)
                return CulFac.FromIETFRef(culture.Name);
            switch (culture.Name) {
                case "af":
                    return CulFac.FromIETF("af-ZA", false);
                case "ar":
                    return CulFac.FromIETF("ar-SA", false);
                case "az":
                    return CulFac.FromIETF("az-AZ-Latn", false);
                case "be":
                    return CulFac.FromIETF("be-BY", false);
                case "bg":
                    return CulFac.FromIETF("bg-BG", false);
                case "ca":
                    return CulFac.FromIETF("ca-ES", false);
                case "cs":
                    return CulFac.FromIETF("cs-CZ", false);
                case "da":
                    return CulFac.FromIETF("da-DK", false);
                case "de":
                    return CulFac.FromIETF("de-DE", false);
                case "div":
                    return CulFac.FromIETF("div-MV", false);
                case "el":
                    return CulFac.FromIETF("el-GR", false);
                case "en":
                    return CulFac.FromIETF("en-US", false);
                case "es":
                    return CulFac.FromIETF("es-ES", false);
                case "et":
                    return CulFac.FromIETF("et-EE", false);
                case "fa":
                    return CulFac.FromIETF("fa-IR", false);
                case "fi":
                    return CulFac.FromIETF("fi-FI", false);
                case "fo":
                    return CulFac.FromIETF("fo-FO", false);
                case "fr":
                    return CulFac.FromIETF("fr-FR", false);
                case "gl":
                    return CulFac.FromIETF("gl-ES", false);
                case "gu":
                    return CulFac.FromIETF("gu-IN", false);
                case "he":
                    return CulFac.FromIETF("he-IL", false);
                case "hi":
                    return CulFac.FromIETF("hi-IN", false);
                case "hr":
                    return CulFac.FromIETF("hr-HR", false);
                case "hu":
                    return CulFac.FromIETF("hu-HU", false);
                case "hy":
                    return CulFac.FromIETF("hy-AM", false);
                case "is":
                    return CulFac.FromIETF("is-IS", false);
                case "it":
                    return CulFac.FromIETF("it-IT", false);
                case "ja":
                    return CulFac.FromIETF("ja-JP", false);
                case "ka":
                    return CulFac.FromIETF("ka-GE", false);
                case "kk":
                    return CulFac.FromIETF("kk-KZ", false);
                case "kn":
                    return CulFac.FromIETF("kn-IN", false);
                case "ko":
                    return CulFac.FromIETF("ko-KR", false);
                case "kok":
                    return CulFac.FromIETF("kok-IN", false);
                case "ky":
                    return CulFac.FromIETF("ky-KG", false);
                case "lt":
                    return CulFac.FromIETF("lt-LT", false);
                case "lv":
                    return CulFac.FromIETF("lv-LV", false);
                case "mk":
                    return CulFac.FromIETF("mk-MK", false);
                case "mn":
                    return CulFac.FromIETF("mn-MN", false);
                case "ms":
                    return CulFac.FromIETF("ms-MY", false);
                case "mr":
                    return CulFac.FromIETF("mr-IN", false);
                case "nl":
                    return CulFac.FromIETF("nl-NL", false);
                case "no":
                    return CulFac.FromIETF("nn-NO", false);
                case "pl":
                    return CulFac.FromIETF("pl-PL", false);
                case "pt":
                    return CulFac.FromIETF("pt-PT", false);
                case "pa":
                    return CulFac.FromIETF("pa-IN", false);
                case "ro":
                    return CulFac.FromIETF("ro-RO", false);
                case "ru":
                    return CulFac.FromIETF("ru-RU", false);
                case "sa":
                    return CulFac.FromIETF("sa-IN", false);
                case "sk":
                    return CulFac.FromIETF("sk-SK", false);
                case "sl":
                    return CulFac.FromIETF("sl-SI", false);
                case "sw":
                    return CulFac.FromIETF("sw-KE", false);
                case "sv":
                    return CulFac.FromIETF("sv-SE", false);
                case "syr":
                    return CulFac.FromIETF("syr-SY", false);
                case "ta":
                    return CulFac.FromIETF("ta-IN", false);
                case "te":
                    return CulFac.FromIETF("te-IN", false);
                case "th":
                    return CulFac.FromIETF("th-TH", false);
                case "tr":
                    return CulFac.FromIETF("tr-TR", false);
                case "tt":
                    return CulFac.FromIETF("tt-RU", false);
                case "uk":
                    return CulFac.FromIETF("uk-UA", false);
                case "ur":
                    return CulFac.FromIETF("ur-PK", false);
                case "uz":
                    return CulFac.FromIETF("uz-UZ-Latn", false);
                case "vi":
                    return CulFac.FromIETF("vi-VN", false);
                case "zh":
                case "zh-CHT":
                case "zh-CHS":
                    return CulFac.FromIETF("zh-CN", false);
            }
            return InvariantCulture;
        }

        /// <summary>
        /// Flag codes for neutral languages whose flag code differs from the language code; every
        /// other one-part name uses the language itself.
        /// </summary>
        static readonly Dictionary<string, string> FLAGDIC = new Dictionary<string, string>() {
        {"en","gb"}
        };
        public static readonly Cul InvariantCulture = CulFac.FromSG(System.Globalization.CultureInfo.InvariantCulture, false);
        /// <summary>
        /// Preferred font families per culture, tried in list order by LookupFont. The table is
        /// sorted with BelnerenCul.ASCIETF, so keys are found through that comparer.
        /// </summary>
        private static readonly SortedDictionary<Cul, List<string>> FONTDIC = new SortedDictionary<Cul, List<string>>(BelnerenCul.ASCIETF) {
        {CulFac.FromIETF("ar",false),new List<string>() { "Simplified Arabic", "Arial Unicode MS"} },
        {CulFac.FromIETF("kk-KZ",false),new List<string>() { "Tahoma" } },
        {CulFac.FromIETF("ko-KR",false),new List<string>() { "Arial Unicode MS" } },
        {CulFac.FromIETF("th-TH",false),new List<string>() { "Verdana", "Arial Unicode MS" } },
        {CulFac.FromIETF("zh-CHT",false),new List<string>() { "MingLiU"} },
        {CulFac.FromIETF("zh-CHS",false),new List<string>() { "MS Song", "SimSun", "Arial Unicode MS"} },
        {CulFac.FromIETF("zh-CN",false),new List<string>() { "MS Song", "SimSun", "Arial Unicode MS"} },
        {CulFac.FromIETF("zh-MO",false),new List<string>() { "MingLiU" } },
        {CulFac.FromIETF("zh-SG",false),new List<string>() { "MS Song", "SimSun", "Arial Unicode MS"} },
        {CulFac.FromIETF("zh-TW",false),new List<string>() { "MingLiU" } },
        {CulFac.FromIETF("zh-HK",false),new List<string>() { "MingLiU" } },
    };
    }
}
