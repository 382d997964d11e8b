/*
 * String helpers for detecting and converting line endings, hashing text to an MD5 hex string, and
 * splitting text into words or whitespace-separated terms. The term methods remove duplicates by
 * key: the key is the text itself or its lowercase form, and the first spelling seen for a key is
 * kept, so later case variants are dropped. The two dictionary builders also report progress to a
 * PrgSinkIF, resetting it with the number of input texts before they start.
 */
namespace Telvinia.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Security.Cryptography;
    using System.Globalization;

    public static class StringOps2
    {
        public static int GetStringCount(this string s, string substring) { return new StringCount(substring).go(s); }

        /// <summary>
        /// Removing every CRLF shortens the text only if at least one CRLF is present; a null input
        /// counts as empty and gives false.
        /// </summary>
        public static bool hasWinLFs(this string s) { return (s ?? "").Replace("\r\n", "").Length < (s ?? "").Length; }
        /// <summary>
        /// Bare LFs are the only ones left after the CRLF pairs are stripped; a lone CR is not
        /// counted.
        /// </summary>
        public static bool hasLinuxLFs(this string s) { return (s ?? "").Replace("\r\n", "").Contains("\n"); }

        /// <summary>
        /// CRLF is collapsed to LF first so that existing pairs do not turn into CR CR LF; e.g.
        /// "a\r\nb\nc" becomes "a\r\nb\r\nc", while any lone CR stays as it is.
        /// </summary>
        public static string useLF_RN(this string s) { return s.Replace("\r\n", "\n").Replace("\n", "\r\n"); }

        public static string useLF_RN2(this string s) { return s.exReplace('\r', "").Replace("\n", "\r\n"); }
        public static string useLF_N(this string s) { return s.Replace("\r\n", "\n"); }

        public static string MaskLFs(this string s) { return s.exReplace('\r', "\\r").exReplace('\n', "\\n"); }

        /// <summary>
        /// The result is the literal prefix "md5" followed by two lowercase hex digits for each of
        /// the 16 digest bytes of the UTF-8 text, so 35 characters in all.
        /// </summary>
        public static string CalculateMD5(string text)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();
            System.Text.StringBuilder sb = new StringBuilder("md5");
            foreach (byte b in x.ComputeHash(Encoding.UTF8.GetBytes(text)))
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static List<string> SplitWords(this string text, bool removenumbers)
        {
            var ret = new List<string>();
            char[] removeFromEnd = { '+', '.', ':', ';', ',', '!', '?', ')', ']', '}' };
            char[] removeFromStart = { '+', '(', '[', '{' };
            // Inside a character class \b means backspace, so the text is split at every character
            // that is not a word character, a '+' or a backspace; "C++ and x2" splits into "C++",
            // "and" and "x2".
            var rex = new Regex(@"[^\b\w+]");
            foreach (string sw in rex.Split(text))
            {
                // TrimEnd removes every trailing character in the set, so "C++" becomes "C".
                string newword = sw.TrimStart(removeFromStart).TrimEnd(removeFromEnd);
                // Digits are stripped only at the two ends, so "x2y" stays unchanged, "x2" becomes
                // "x" and "42" becomes empty and is skipped.
                if (removenumbers) newword = newword.Trim("0123456789".ToCharArray());
                if (newword != "") ret.Add(newword);
            }
            return ret;
        }

        /// <summary>
        /// Matches a single whitespace character, so consecutive spaces produce empty strings among
        /// the parts.
        /// </summary>
        static readonly Regex rxSplitTermImport = new Regex(@"\s");

        public static string[] SplitTermImport(this string s)
        {
            return rxSplitTermImport.Split(s);
        }

        /// <summary>
        /// Die input-Strings werden an Leerzeichen aufgesplittet,
        /// Duplikate werden in den Output-Strings entfernt.
        /// Es entsteht ein ggf. kleineres Array aber jeder in dem input-Array vorhandene String is auch im Output-Array enthalten.
        /// </summary>
        /// <param name="ss"></param>
        /// <param name="belnerenLow"> Wenn true, wird als Key lowecase(String)genommen. Im Output array kommt der Key in originaer Verspaeltung vor</param>
        public static string[] SplitTermImport(List<string> ss, bool belnerenLow)
        {

            // Sorted by key, so the output is ordered by the key (lowercased or not). The empty
            // pieces produced by repeated whitespace also become an entry.
            var sdict = new SortedDictionary<string, string>();

            foreach (string t in ss)
            {
                foreach (string x in SplitTermImport(t))
                {
                    // ToLower without an argument uses the current culture, unlike the builders
                    // below, which take an explicit culture.
                    var key = (belnerenLow ? x.ToLower() : x);

                    if (!sdict.ContainsKey(key))
                        sdict.Add(key, x);
                }
            }
            return sdict.Values.ToArray();
        }

        public static Dictionary<string, string> TxtsToBelnerenTrmWrds(this List<string> txts, PrgSinkIF ps, CultureInfo c, bool lower)
        {
            var dd = new Dictionary<string,string>();
            ps.Reset(txts.Count);

            foreach (string s in txts) // indiv term
            {
                foreach (string trm in s.SplitWords(true))
                {
                    // Words are keyed with the given culture when lower is true; only the first
                    // spelling of each key is stored.
                    var key = (lower ? trm.ToLower(c) : trm);
                    if (!dd.ContainsKey(key)) // ### cased-doubletten
                        dd.Add(key, trm);
                    ps.Inc();
                }
            }
            return dd;
        }

        public static Dictionary<string, string> TxtsToBelnerenTrmTxts(this List<string> txts, PrgSinkIF ps, CultureInfo c, bool lower)
        {
            var dd = new Dictionary<string, string>();
            ps.Reset(txts.Count);

            foreach (string s in txts) // indiv term
            {
                // Whole texts, not their words, are keyed here, so texts that differ only in case
                // collapse to the first one when lower is true.
                var key = (lower ? s.ToLower(c) : s);
                if (!dd.ContainsKey(key)) // ### cased-doubletten
                    dd.Add(key, s);

                ps.Inc();
            }
            return dd;
        }
    }
}
