/*
 * Gives extension shorthands that create a new converter for each call. The "to" or normalizing
 * direction maps to Vice, and the reverse maps to Vers.
 */
using System.Linq;

namespace Telvinia.Str
{
    public static class StrCvAll
    {
        public static string ConvertAsianFullToASCII(this string s) { return new StrCvAsianFullToAscii().Vice(s); }
        /// <summary>
        /// Returns s unchanged for 65001 and uses KOI8 for the two KOI constants; see
        /// StrCvCodepageToAscii.
        /// </summary>
        public static string    FromUnicode(this string s,int cp) { return new StrCvCodepageToAscii(cp).Vers(s); }
        public static string      ToUnicode(this string s,int cp) { return new StrCvCodepageToAscii(cp).Vice(s); }
        public static string[]    ToUnicode(this string[] ts,int cp) { return ts.Select(p=> p.ToUnicode(cp)).ToArray(); }
        public static string ConvertKatakanaToHalfwidthForm(this string s) { return new StrCvKataFullToHalf().Vice(s); }
        /// <summary>
        /// Uses the same converter as the halfwidth method, but in the Vers direction.
        /// </summary>
        public static string ConvertKatakanaToFullwidthForm(this string s) { return new StrCvKataFullToHalf().Vers(s); }
        /// <summary>
        /// Internal because StrCvCodepageToAscii is the class that routes its KOI code pages here.
        /// </summary>
        internal static string FromKOI8ToUnicode(this string s) => new StrCvKoiToUnicode().Vice(s);
        internal static string FromUnicodeToKOI8(this string s) => new StrCvKoiToUnicode().Vers(s);
    }
}
