/*
 * Compares a source string with a target string in three ways: the numbers they contain, how often
 * each listed character occurs, and how often each listed substring occurs. Each check returns
 * false on null input or on its first mismatch. The culture pair is reduced to neutral cultures at
 * construction. When UseASCII is set, each check first rewrites culture-specific digits or
 * punctuation into ASCII, using the source culture for the first string and the target culture for
 * the second.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// A check between two strings, targeting the similarity of them
    /// </summary>
    public sealed class SimilarityFilter
    {
        /// <summary>
        /// The neutral form of the constructor's pair: Src always applies to value1 and Tgt to
        /// value2.
        /// </summary>
        private readonly CulPair cp;

        public SimilarityFilter(CulPair cp, bool useascii, List<char> chars, List<string> strings)
        {
            this.cp = cp.ToNeutralCulture;
            UseASCII = useascii;
            Characters = chars;
            Strings = strings;
        }

        /// <summary>
        /// CheckCharacters adds each entry as a dictionary key, so a character listed twice makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public List<char> Characters { get; set; }

        public List<string> Strings { get; set; }

        public bool UseASCII { get; set; }

        /// <summary>
        /// Replaces the culture's native digit string at index i with the ASCII digit i. For
        /// cultures whose native digits are already "0" to "9", each replacement leaves the text
        /// unchanged.
        /// </summary>
        private string ConvertDigitsToASCII(Cul culture, string value)
        {
            for (int i = 0; i < 10; i++)
            {
                value = value.Replace(culture.NumberFormat.NativeDigits[i], i.ToString());
            }
            return value;
        }
        /// <summary>
        /// Collects runs of characters that Char.IsDigit accepts and parses each run as a double.
        /// For example, "a12b3" gives 12 and 3, and "1.5" gives 1 and 5 because the point ends a
        /// run. A run that double.TryParse rejects, such as digits from another script, is dropped.
        /// </summary>
        List<double> GetNumbers(string value)
        {
            var res = new List<double>();
            var ns = "";
            foreach (char c in value)
            {
                if (Char.IsDigit(c))
                {
                    ns += c.ToString();
                }
                else if (ns.Length > 0)
                {
                    double d;
                    if (double.TryParse(ns, out d))
                        res.Add(d);

                    ns = "";
                }
            }
            // A run that reaches the end of the string is still pending after the loop, so it is
            // parsed here.
            if (ns.Length > 0)
            {
                double d;
                if (double.TryParse(ns, out d))
                    res.Add(d);

                ns = "";
            }
            return res;
        }

        /// <summary>
        /// Arabic cultures are returned unchanged. CJK cultures get full-width and ideographic
        /// punctuation mapped to ASCII. Spanish inverted marks become plain marks. For Greek,
        /// semicolons become question marks.
        /// </summary>
        private string ConvertCharsToASCII(Cul c, string value, string refvalue)
        {
            if (c.IsArabicCulture)
                return value;

            if (c.IsCJK)
            {
                // Every target is plain ASCII that no later line replaces again, so the order of
                // these replacements does not change the result.
                value = value.Replace('　', ' ');
                value = value.Replace('、', ',');
                value = value.Replace('。', '.');
                value = value.Replace('《', '\'');
                value = value.Replace('》', '\'');
                value = value.Replace('〈', '"');
                value = value.Replace('〉', '"');
                value = value.Replace('！', '!');
                value = value.Replace('＂', '\"');
                value = value.Replace('＃', '#');
                value = value.Replace('＄', '$');
                value = value.Replace('％', '%');
                value = value.Replace('＆', '&');
                value = value.Replace('＇', '\'');
                value = value.Replace('（', '(');
                value = value.Replace('）', ')');
                value = value.Replace('＊', '*');
                value = value.Replace('＋', '+');
                value = value.Replace('，', ',');
                value = value.Replace('－', '-');
                value = value.Replace('．', '.');
                value = value.Replace('／', '/');
                value = value.Replace('：', ':');
                value = value.Replace('；', ';');
                value = value.Replace('＜', '<');
                value = value.Replace('＝', '=');
                value = value.Replace('＞', '>');
                value = value.Replace('？', '?');
                value = value.Replace('＠', '@');
                value = value.Replace('［', '[');
                value = value.Replace('＼', '\\');
                value = value.Replace('］', ']');
                value = value.Replace('＾', '^');
                value = value.Replace('＿', '_');
                value = value.Replace('｀', '`');
                value = value.Replace('｛', '{');
                value = value.Replace('｜', '|');
                value = value.Replace('｝', '}');
                value = value.Replace('～', '~');
                value = value.Replace('｡', '.');
                value = value.Replace('､', ',');
            }
            // Matches both the neutral "es" produced by the constructor and any "es-" region name.
            if (c.Name.StartsWith("es-") || c.Name == "es")
            {
                value = value.Replace('¡', '!');
                value = value.Replace('¿', '?');
            }
            // Greek writes its question mark as ";". The rewrite happens only when refvalue holds
            // a "?", so a Greek "Τι;" matches an English "What?", while ";" compared with ";" is
            // left alone.
            if (c.TwoLetterISOLanguageName == "el" && refvalue.Contains("?"))
            {
                value = value.Replace(';', '?');
            }

            return value;
        }

        /// <summary>
        /// NumCnt and NumCntDistinct from StringOpsNum.getNumSplit must match on both sides. Then
        /// both NumStrs lists are sorted and compared pairwise, so word order does not matter:
        /// ["10","3"] and ["3","10"] both sort to ["10","3"] and pass.
        /// </summary>
        public bool CheckDigits(string value1, string value2)
        {
            if (value1 == null)
                return false;
            if (value2 == null)
                return false;

            if (UseASCII)
            {
                value1 = ConvertDigitsToASCII(cp.Src, value1);
                value2 = ConvertDigitsToASCII(cp.Tgt, value2);
            }
            NumSplit srcSplit = StringOpsNum.getNumSplit(value1);
            NumSplit tgtSplit = StringOpsNum.getNumSplit(value2);
            if (srcSplit.NumCnt != tgtSplit.NumCnt || srcSplit.NumCntDistinct != tgtSplit.NumCntDistinct)
                return false;
            List<string> numstrs1 = srcSplit.NumStrs;
            List<string> numstrs2 = tgtSplit.NumStrs;
            numstrs1.Sort();
            numstrs2.Sort();
            // String Equals compares ordinally, so "05" and "5" count as different numbers.
            for (int i = 0; i < numstrs1.Count; i++)
                if (!numstrs1[i].Equals(numstrs2[i]))
                    return false;
            return true;
        }

        /// <summary>
        /// Counts only the characters in Characters and ignores all others. With Characters "(" and
        /// ")", "f(x)" and "g(y)" pass, while "f(x" fails.
        /// </summary>
        public bool CheckCharacters(string value1, string value2)
        {
            if (value1 == null)
                return false;
            if (value2 == null)
                return false;

            Dictionary<char, int> srcCharCounts = new Dictionary<char, int>();
            Dictionary<char, int> tgtCharCounts = new Dictionary<char, int>();
            foreach (char c in Characters)
            {
                srcCharCounts.Add(c, 0);
                tgtCharCounts.Add(c, 0);
            }
            if (UseASCII)
            {
                value1 = ConvertCharsToASCII(cp.Src, value1, value2);
                // The call for value2 receives the already converted value1 as its reference, so
                // the Greek "?" test on the target looks at the converted source.
                value2 = ConvertCharsToASCII(cp.Tgt, value2, value1);
            }
            foreach (char c in value1)
            {
                if (srcCharCounts.ContainsKey(c))
                    srcCharCounts[c]++;
            }
            foreach (char c in value2)
            {
                if (tgtCharCounts.ContainsKey(c))
                    tgtCharCounts[c]++;
            }
            foreach (KeyValuePair<char, int> entry in srcCharCounts)
            {
                // Both dictionaries were filled from the same list, so every key found in
                // srcCharCounts also exists in tgtCharCounts.
                if (tgtCharCounts[entry.Key] != entry.Value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// For each entry in Strings, counts its occurrences in both values and fails on the first
        /// count that differs. An empty Strings list yields true.
        /// </summary>
        public bool CheckStrings(string value1, string value2)
        {
            if (value1 == null)
                return false;
            if (value2 == null)
                return false;

            int index = 0;
            if (UseASCII)
            {
                value1 = ConvertCharsToASCII(cp.Src, value1, value2);
                value2 = ConvertCharsToASCII(cp.Tgt, value2, value1);
            }
            foreach (string text in Strings)
            {
                int srcCount = 0;
                int tgtCount = 0;
                index = 0;
                while ((index = value1.IndexOf(text, index)) != -1)
                {
                    srcCount++;
                    // Moving on by one position instead of the match length counts overlapping
                    // matches, so "aa" is found twice in "aaa".
                    index++;
                }
                index = 0;
                while ((index = value2.IndexOf(text, index)) != -1)
                {
                    tgtCount++;
                    index++;
                }
                if (srcCount != tgtCount)
                    return false;
            }
            return true;
        }

    }
}
