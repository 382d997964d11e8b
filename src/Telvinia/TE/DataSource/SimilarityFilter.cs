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
        private readonly CulPair cp;

        public SimilarityFilter(CulPair cp, bool useascii, List<char> chars, List<string> strings)
        {
            this.cp = cp.ToNeutralCulture;
            UseASCII = useascii;
            Characters = chars;
            Strings = strings;
        }

        public List<char> Characters { get; set; }

        public List<string> Strings { get; set; }

        public bool UseASCII { get; set; }

        private string ConvertDigitsToASCII(Cul culture, string value)
        {
            for (int i = 0; i < 10; i++)
            {
                value = value.Replace(culture.NumberFormat.NativeDigits[i], i.ToString());
            }
            return value;
        }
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
            if (ns.Length > 0)
            {
                double d;
                if (double.TryParse(ns, out d))
                    res.Add(d);

                ns = "";
            }
            return res;
        }

        private string ConvertCharsToASCII(Cul c, string value, string refvalue)
        {
            if (c.IsArabicCulture)
                return value;

            if (c.IsCJK)
            {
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
            if (c.Name.StartsWith("es-") || c.Name == "es")
            {
                value = value.Replace('¡', '!');
                value = value.Replace('¿', '?');
            }
            if (c.TwoLetterISOLanguageName == "el" && refvalue.Contains("?"))
            {
                value = value.Replace(';', '?');
            }

            return value;
        }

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
            NumSplit split1 = StringOpsNum.getNumSplit(value1);
            NumSplit split2 = StringOpsNum.getNumSplit(value2);
            if (split1.NumCnt != split2.NumCnt || split1.NumCntDistinct != split2.NumCntDistinct)
                return false;
            List<string> numstrs1 = split1.NumStrs;
            List<string> numstrs2 = split2.NumStrs;
            numstrs1.Sort();
            numstrs2.Sort();
            for (int i = 0; i < numstrs1.Count; i++)
                if (!numstrs1[i].Equals(numstrs2[i]))
                    return false;
            return true;
        }

        public bool CheckCharacters(string value1, string value2)
        {
            if (value1 == null)
                return false;
            if (value2 == null)
                return false;

            Dictionary<char, int> list1 = new Dictionary<char, int>();
            Dictionary<char, int> list2 = new Dictionary<char, int>();
            foreach (char c in Characters)
            {
                list1.Add(c, 0);
                list2.Add(c, 0);
            }
            if (UseASCII)
            {
                value1 = ConvertCharsToASCII(cp.Src, value1, value2);
                value2 = ConvertCharsToASCII(cp.Tgt, value2, value1);
            }
            foreach (char c in value1)
            {
                if (list1.ContainsKey(c))
                    list1[c]++;
            }
            foreach (char c in value2)
            {
                if (list2.ContainsKey(c))
                    list2[c]++;
            }
            foreach (KeyValuePair<char, int> entry in list1)
            {
                if (list2[entry.Key] != entry.Value)
                    return false;
            }
            return true;
        }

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
                int count1 = 0;
                int count2 = 0;
                index = 0;
                while ((index = value1.IndexOf(text, index)) != -1)
                {
                    count1++;
                    index++;
                }
                index = 0;
                while ((index = value2.IndexOf(text, index)) != -1)
                {
                    count2++;
                    index++;
                }
                if (count1 != count2)
                    return false;
            }
            return true;
        }

    }
}
