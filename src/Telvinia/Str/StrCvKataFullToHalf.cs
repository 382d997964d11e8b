/*
 * Converts katakana between full and half width through the lookup string FULL, where position i
 * stands for the half-width code U+FF61 + i. Vice splits each precomposed character in the
 * katakana block into its base and combining mark before the lookup. Vers joins a half-width base
 * with a following mark back into one precomposed character when composition yields one. Marked
 * characters therefore come back whole after Vice followed by Vers.
 */
using System.Text;

namespace Telvinia.Str
{
    /// <summary>
    /// Katakana: Vice volle Breite -> halbe Breite (U+FF61..U+FF9F), Vers zurueck
    /// </summary>
    public class StrCvKataFullToHalf : CvStrIF
    {
        // volle Breite zu U+FF61 + i; die letzten zwei sind die kombinierenden (Han)Dakuten
        const string FULL = "\u3002\u300C\u300D\u3001\u30FB\u30F2\u30A1\u30A3\u30A5\u30A7\u30A9\u30E3\u30E5\u30E7\u30C3\u30FC"
            + "\u30A2\u30A4\u30A6\u30A8\u30AA\u30AB\u30AD\u30AF\u30B1\u30B3\u30B5\u30B7\u30B9\u30BB\u30BD"
            + "\u30BF\u30C1\u30C4\u30C6\u30C8\u30CA\u30CB\u30CC\u30CD\u30CE\u30CF\u30D2\u30D5\u30D8\u30DB"
            + "\u30DE\u30DF\u30E0\u30E1\u30E2\u30E4\u30E6\u30E8\u30E9\u30EA\u30EB\u30EC\u30ED\u30EF\u30F3\u3099\u309A";

        public string Vice(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                // Only chars from U+30A0 to U+30FF are decomposed with FormD, so a marked
                // character becomes base plus mark and each part is looked up separately. Any char
                // found in FULL at index i becomes U+FF61 + i, and chars not in FULL pass
                // unchanged.
                string d = c >= '\u30A0' && c <= '\u30FF' ? c.ToString().Normalize(NormalizationForm.FormD) : c.ToString();
                foreach (char x in d)
                {
                    int i = FULL.IndexOf(x);
                    sb.Append(i < 0 ? x : (char)(0xFF61 + i));
                }
            }
            return sb.ToString();
        }

        public string Vers(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                char x = c >= '\uFF61' && c <= '\uFF9F' ? FULL[c - 0xFF61] : c;
                // Chars from U+FF61 to U+FF9F are mapped back by index into FULL. When the result
                // is one of the two combining marks, it is composed with FormC together with the
                // last char already written. That char is replaced only if composition gives a
                // single char; otherwise the mark is appended on its own.
                string cmb = sb.Length > 0 && (x == '\u3099' || x == '\u309A') ? (sb[sb.Length - 1].ToString() + x).Normalize(NormalizationForm.FormC) : null;
                if (cmb != null && cmb.Length == 1)
                    sb[sb.Length - 1] = cmb[0];
                else
                    sb.Append(x);
            }
            return sb.ToString();
        }
    }
}
