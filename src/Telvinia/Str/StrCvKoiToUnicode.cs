/*
 * Gathers string helpers, starting with a table-driven conversion between single-byte codes and
 * Unicode chars. Three word splitters return WordEntry offsets into their input, and number
 * helpers split, mask, match and replace digit runs in source and target texts. An edit distance
 * that also counts adjacent swaps and an escape-based character mask follow, and WordEntryEx
 * carries a word together with its surrounding whitespace, punctuation and position. The Step
 * classes at the end drive file conversions in three stages. A source file is read with one
 * converter's Vice, and the result is optionally remapped with a FileMapperIF. It is then written
 * with another converter's Vers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;


using System.Reflection.Emit;
using Telvinia.Resources;
using Telvinia.Component;
using Telvinia.Data.Base;



namespace Telvinia.Str
{
    public class StrCvKoiToUnicode : CvStrIF
    {
        /// <summary>
        /// Each pair is (code, Unicode value). The list holds identity pairs for codes 0 to 126,
        /// then one pair for each code from 128 to 255. Both directions scan this list from the
        /// start and use the first match, so a lookup takes up to about 255 comparisons.
        /// </summary>
        private static List<(int a, int b)> GetKoi8List()
        {

            var list = new List<(int, int)>();

            for (int i = 0; i < 127; i++)
            {
                list.Add((i, i));
            }
            list.AddRange(new List<(int, int)>() {
            (128,  9472),
            (129,  9474),
            (130,  9484),
            (131,  9488),
            (132,  9492),
            (133,  9496),
            (134,  9500),
            (135,  9508),
            (136,  9516),
            (137,  9524),
            (138,  9532),
            (139,  9600),
            (140,  9604),
            (141,  9608),
            (142,  9612),
            (143,  9616),
            (144,  9617),
            (145,  9618),
            (146,  9619),
            (147,  8992),
            (148,  9632),
            (149,  8729),
            (150,  8730),
            (151,  8776),
            (152,  8804),
            (153,  8805),
            (154,   160),
            (155,  8993),
            (156,   176),
            (157,   178),
            (158,   183),
            (159,   247),
            (160,  9552),
            (161,  9553),
            (162,  9554),
            (163,  1105),
            (164,  9555),
            (165,  9556),
            (166,  9557),
            (167,  9558),
            (168,  9559),
            (169,  9560),
            (170,  9561),
            (171,  9562),
            (172,  9563),
            (173,  9564),
            (174,  9565),
            (175,  9566),
            (176,  9567),
            (177,  9568),
            (178,  9569),
            (179,  1025),
            (180,  9570),
            (181,  9571),
            (182,  9572),
            (183,  9573),
            (184,  9574),
            (185,  9575),
            (186,  9576),
            (187,  9577),
            (188,  9578),
            (189,  9579),
            (190,  9580),
            (191,   169),
            (192,  1102),
            (193,  1072),
            (194,  1073),
            (195,  1094),
            (196,  1076),
            (197,  1077),
            (198,  1092),
            (199,  1075),
            (200,  1093),
            (201,  1080),
            (202,  1081),
            (203,  1082),
            (204,  1083),
            (205,  1084),
            (206,  1085),
            (207,  1086),
            (208,  1087),
            (209,  1103),
            (210,  1088),
            (211,  1089),
            (212,  1090),
            (213,  1091),
            (214,  1078),
            (215,  1074),
            (216,  1100),
            (217,  1099),
            (218,  1079),
            (219,  1096),
            (220,  1101),
            (221,  1097),
            (222,  1095),
            (223,  1098),
            (224,  1070),
            (225,  1040),
            (226,  1041),
            (227,  1062),
            (228,  1044),
            (229,  1045),
            (230,  1060),
            (231,  1043),
            (232,  1061),
            (233,  1048),
            (234,  1049),
            (235,  1050),
            (236,  1051),
            (237,  1052),
            (238,  1053),
            (239,  1054),
            (240,  1055),
            (241,  1071),
            (242,  1056),
            (243,  1057),
            (244,  1058),
            (245,  1059),
            (246,  1046),
            (247,  1042),
            (248,  1068),
            (249,  1067),
            (250,  1047),
            (251,  1064),
            (252,  1069),
            (253,  1065),
            (254,  1063),
            (255,  1066)});

            return list;

        }

        /// <summary>
        /// Built once when the type is initialised and shared, read-only in practice, by Vers and
        /// Vice.
        /// </summary>
        static List<(int, int)> koi8list { get; } = GetKoi8List();

        /// <summary>
        /// Unicode to codes: a char above 127 becomes the first value of the first pair whose
        /// second value equals it. A char above 127 with no such pair becomes '?', and chars up to
        /// 127 are copied unchanged. Each code is output as a char with that numeric value.
        /// </summary>
        public string Vers(string s)
        {
            var strb = new StringBuilder();
            foreach (var c in s)
            {
                bool inp = false;
                if (c > 127)
                {
                    foreach (var nc in koi8list)
                    {
                        var (n, k) = nc;
                        if (k == c)
                        {
                            strb = strb.Append(Convert.ToString(Convert.ToChar(n)));
                            inp = true;
                            break;
                        }
                    }
                }
                if (!inp)
                {
                    strb = strb.Append(c <= 127 ? c : '?');
                }
            }
            return strb.ToString();
        }

        /// <summary>
        /// Codes to Unicode: each char is cast to byte, which keeps only its low 8 bits, and then
        /// looked up by code. A char 0x141 is thus looked up as 0x41 and comes out as 'A' through
        /// the identity pairs. Chars whose low byte is 32 or less, and chars with no matching code,
        /// are copied unchanged.
        /// </summary>
        public string Vice(string s)
        {
            var strb = new StringBuilder();

            foreach (var c in s)
            {
                bool inp = false;
                if ((byte)c > 32)
                {
                    foreach (var nc in koi8list)
                    {
                        var (n, k) = nc;
                        if (n == (byte)c)
                        {
                            strb = strb.Append(Convert.ToString(Convert.ToChar(k)));
                            inp = true;
                            break;
                        }
                    }
                }
                if (!inp)
                {
                    strb = strb.Append(c);
                }
            }
            return strb.ToString();
        }
    }

}
namespace Telvinia.Str
{

    public static class StringOpsDta
    {
        /// <summary>
        /// Splits at every single char that is not a word char, '+' or the backspace that \b means
        /// inside a character class. Each separator counts as one position, which keeps offsets in
        /// step with the input. For example, "ab, cd" splits into "ab", "" and "cd", giving entries
        /// (0, ab) and (4, cd).
        /// </summary>
        public static List<WordEntry> SplitWordsExact(this string text)
        {
            var suffixPunct = new char[] { '.', ':', ';', ',', '!', '?', ')', ']', '}' };
            var prefixPunct = new char[] { '(', '[', '{' };

            int prevoffset = 0;
            var wordList = new List<WordEntry>();

            foreach (var token in Regex.Split(text, @"[^\b\w+]", RegexOptions.Compiled))
            {
                if (token.Length == 0)
                {
                    prevoffset += 1;
                    continue;
                }

                var len0 = token.Length;

                var tokenNoPrefix = token.TrimStart(prefixPunct);
                prevoffset += len0 - tokenNoPrefix.Length;

                var word = tokenNoPrefix.TrimEnd(suffixPunct);
                len0 = tokenNoPrefix.Length - word.Length;

                var we = new WordEntry(prevoffset, len0 > 1 ? tokenNoPrefix : word);
                wordList.Add(we);

                if (len0 == 1) { prevoffset += 1; }  // non-letter non-space symbol
                prevoffset += we.word.Length + 1; // number/text + whitespace
            }
            return wordList;
        }

        /// <summary>
        /// Words are runs of letters or digits, and anything before the first one is skipped. With
        /// include set, the separators after a word become part of its text; otherwise they are
        /// skipped after the entry is added. For example, "  ab, cd" gives (2, "ab, ") and (6,
        /// "cd") with include, and (2, "ab") and (6, "cd") without it. Empty text gives an empty
        /// list.
        /// </summary>
        public static List<WordEntry> SplitWordsIncludeTrailingWhitespace(this string text, bool include=true)
        {
            var wordList = new List<WordEntry>();

            int len = 0;
            int offset = 0;

            for (; offset < text.Length && !char.IsLetterOrDigit(text[offset]); offset++) { }

            for (; offset + len < text.Length;)
            {
                while (offset + len < text.Length && char.IsLetterOrDigit(text[offset + len]))
                {
                    len++;
                }

                if (include)
                {
                    for (; offset + len < text.Length && !char.IsLetterOrDigit(text[offset + len]); len++) ;
                }

                if (len > 0)
                {
                    wordList.Add(new WordEntry(offset, text.Substring(offset, len)));
                }

                if (!include)
                {
                    for (; offset + len < text.Length && !char.IsLetterOrDigit(text[offset + len]); len++) ;
                }

                offset += len;
                len = 0;
            }

            return wordList;
        }
    }

    public static class StringOpsSplit
    {
        /// <summary>
        /// Words are runs of char.IsLetter, so digits and punctuation end a word, and only runs of
        /// two or more letters are kept. offset is added to each position, so "a b2cd" with offset
        /// 10 yields only (14, "cd").
        /// </summary>
        public static List<WordEntry> SplitWordsForSpellcheck(this string text, int offset = 0)
        {
            var wordList = new List<WordEntry>();
            int len = 0;
            int startoffset = 0;

            for (int i = 0; i < text.Length; i++)
            {               
                if (char.IsLetter(text[i]))
                {
                    if (len == 0)
                    {
                        startoffset = i; //^^startoffset ... first letter of word
                    }
                    len++;
                }
                else if (len > 0)
                {
                    // ^^ quite verbose, but avoids interpunction and orders optionally, reduces false positives
                    if (len > 1)
                    {
                        wordList.Add(new WordEntry(startoffset + offset, text.Substring(startoffset, len)));
                    }                    
                    len = 0;
                }
            }

            // A word that reaches the end of the text never meets a non-letter inside the loop, so
            // it is added here.
            if (len > 1) { wordList.Add(new WordEntry(startoffset + offset, text.Substring(startoffset, len))); }
            
            return wordList;
        }
    }


    public static class StringOpsNum
    {
        public static bool exIsNumZh(this char c)
        {
            return (c >= CharConstants.zhZero && c < 65306);
        }

        /// <summary>
        /// Each full-width digit listed in C.chineseDigits becomes ASCII '0', so the length stays
        /// the same while the value is lost; getNumSplit chains this with exNumArtoZero to build
        /// its masked text.
        /// </summary>
        public static string exNumZhtoZero(this string s)
        {
            var ss = s;
            for (int i = 0; i < 10; ++i)
            {
                ss = ss.Replace(C.chineseDigits[i], '0');
            }
            return ss;
        }

        /// <summary>
        /// '0' is left as it is, so every ASCII digit ends up as '0': "v12.5" becomes "v00.0".
        /// </summary>
        public static string exNumArtoZero(this string s)
        {
            var ss = s;
            return ss.Replace('1', '0').Replace('2', '0').Replace('3', '0').Replace('4', '0').Replace('5', '0').Replace('6', '0').Replace('7', '0').Replace('8', '0').Replace('9', '0');
        }


        /// <summary>
        /// Shifts the char by the distance between CharConstants.zhZero and '0'. The string
        /// overloads below shift every char of the input, while ExParse shifts only the chars for
        /// which exIsNumZh is true.
        /// </summary>
        public static char exNumZhtoAr(this char c)
        {
            var ss = c - (char)CharConstants.zhZero + '0';
            return (char)(ss);
        }

        public static char exNumArtoZh(this char c)
        {
            var ss = c - '0' + (char)CharConstants.zhZero;
            return (char)(ss);
        }

        public static string exNumZhtoAr(this string s)
        {
            return new string(s.Select(p => p.exNumZhtoAr()).ToArray());
        }

        public static string exNumArtoZh(this string s)
        {
            return new string(s.Select(p => p.exNumArtoZh()).ToArray());
        }

        /// <summary>
        /// Full-width digits are turned into ASCII first, so a mix of full-width and ASCII digits
        /// parses as one number. long.Parse throws FormatException for other non-numeric content
        /// and OverflowException beyond the long range.
        /// </summary>
        public static long ExParse(this string s)
        {
            return long.Parse(new string(s.Select(p => p.exIsNumZh() ? p.exNumZhtoAr() : p).ToArray()));
        }

        /// <summary>
        /// For each source number, returns the index of its match in the target: first by numeric
        /// value, then by text when no value matches, and -1 when neither matches. Source [5, 7]
        /// against target [7, 5] gives [1, 0]. Matches are not used up, so two equal source numbers
        /// get the same target index.
        /// </summary>
        public static List<int> getIndexArray(this NumSplitPair nsp)
        {

            var retlist = new List<int>(nsp.Src.NumCnt);
            for (int i = 0; i < nsp.Src.NumCnt; i++)
            {
                retlist.Add(nsp.findNumSplitSrcIndNumeric(i));

                if (retlist[i] < 0)
                {
                    retlist[i] = nsp.findNumSplitSrcIndTextual(i);
                }
            }

            return retlist;
        }

        /// <summary>
        /// Returns the first target index with an equal value, so duplicate target values always
        /// resolve to the earliest one.
        /// </summary>
        public static int findNumSplitSrcIndNumeric(this NumSplitPair nsp, int srci)
        {
            for (int mati = 0; mati < nsp.Tgt.NumCnt; mati++)
            {
                if (nsp.Src.Nums[srci] == nsp.Tgt.Nums[mati])
                {
                    return mati;
                }
            }
            return -1;
        }

        public static int findNumSplitSrcIndTextual(this NumSplitPair nsp, int srci)
        {
            for (int mati = 0; mati < nsp.Tgt.NumCnt; mati++)
            {
                if (nsp.Src.NumStrs[srci] == nsp.Tgt.NumStrs[mati])
                {
                    return mati;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reverse lookup by text: the first source index whose number text equals that of target
        /// number tgti, or -1.
        /// </summary>
        public static int getNumSplitTgtIndTextual(this NumSplitPair nsp, int tgti)
        {
            for (int spi = 0; spi <= nsp.Src.NumCnt - 1; spi++)
            {
                if (nsp.Src.NumStrs[spi] == nsp.Tgt.NumStrs[tgti])
                {
                    return spi;
                }
            }

            return -1;
        }

        /// <summary>
        /// Pairs the numbers of s1 and s2 by position and returns true as soon as one s1 value is
        /// paired with two different s2 values. For example, s1 [3, 3] with s2 [4, 5] gives true,
        /// and with s2 [4, 4] it gives false. s2 needs at least s1.NumCnt numbers, or the index
        /// goes out of range.
        /// </summary>
        public static bool HasAmbiguousSubstitution(NumSplit s1, NumSplit s2)
        {
            Dictionary<long, long> dic = new Dictionary<long, long>();

            try
            {
                for (int i = 0; i < s1.NumCnt; i++)
                {
                    long key = s1.Nums[i];
                    long value = s2.Nums[i];

                    if (!dic.ContainsKey(key))
                    {
                        dic.Add(key, value);
                    }
                    else if (dic[key] != value)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch(Exception)
            {
                throw;
            }
        }

        public static string RemoveDigits(this string s)
        {
            return new SCVRemDig().Vice(s);
        }

        public static string RemoveNumbers(this string s, bool ignoreplaceholders)
        {
            return new SCVRemNum(ignoreplaceholders).Vice(s);
        }

        /// <summary>
        /// The three arrays are read in parallel by position. Processing stops at the first null
        /// node, so that node and every later one are left unchanged.
        /// </summary>
        public static void replaceNodeNumbers(XmlNode[] nodeArray, int[] stringPositionArray, string[] replaceNumberArray)
        {

            for (int i = 0; i <= nodeArray.Length - 1; i++)
            {
                if (nodeArray[i] == null)
                {
                    return;
                }

                nodeArray[i].InnerText = repNum(nodeArray[i].InnerText, stringPositionArray[i], replaceNumberArray[i]);
            }
        }

        /// <summary>
        /// Replaces the n-th digit run (0-based) with num, where char.IsDigit also accepts
        /// full-width digits. If str has n or fewer runs it is returned unchanged. For example,
        /// repNum("a12b345", 1, "9") finds the run 345 at positions 4 to 6 and returns "a12b9".
        /// </summary>
        public static string repNum(string str, int n, string num)
        {
            var ncnt = 0;
            int startnum, endnum;
            bool gotnum = false;
            endnum = -1;
            startnum = -1;

            for (int i = 0; i < str.Length; i++)
            {
                if (char.IsDigit(str[i]))
                {
                    if (!gotnum)
                    {
                        gotnum = true;
                        if (ncnt == n) { startnum = i; }
                    }
                }
                else
                {
                    if (gotnum)
                    {
                        if (ncnt == n)
                        {
                            endnum = i - 1;
                            break;
                        }

                        ncnt++;
                    }

                    gotnum = false;
                }
            }

            // A run that reaches the end of the string never hits the non-digit branch, so its end
            // is set to the last index here.
            if (endnum == -1) { endnum = str.Length - 1; }


            if (startnum >= 0)
            {
                char firstDigit = str[startnum];
                str = str.Remove(startnum, endnum - startnum + 1);


                if (firstDigit.exIsNumZh())
                {
                    str = str.Insert(startnum, num);
                }
                else
                {
                    str = str.Insert(startnum, num);
                }
            }

            return str;
        }

        public static NumSplitPair getNumSplit(this TxtPair tp)
        {
            return new NumSplitPair(tp.Src.getNumSplit(), tp.Tgt.getNumSplit());
        }

        /// <summary>
        /// Walks s once, skipping spaces. A digit at the current position hands reading to
        /// ReadUntilDigits, and any other char hands it to ReadUntilNonDigits; both advance i. The
        /// NumSplit gets the original text, a copy with every digit masked to '0', both run lists
        /// and a count of distinct values among the runs that int.TryParse accepts.
        /// </summary>
        public static NumSplit getNumSplit(this string s)
        {
            var nonber = s.exNumZhtoZero().exNumArtoZero();
            var i = 0;
            var slen = s.Length;



            var others = new List<string>();
            var numbs = new List<string>();

            while (i < slen)
            {
                var ch = s[i];
                // Only ' ' is skipped here; other whitespace goes to ReadUntilNonDigits like any
                // non-digit.
                if (ch == ' ') // quality assurance: no blanks
                {
                    i++;
                    continue;
                }
                else if (char.IsDigit(ch))
                {
                    numbs.Add(s.ReadUntilDigits(ref i));
                }
                else
                {
                    others.Add(s.ReadUntilNonDigits(ref i));
                }
            }

            // Runs with the same int value count once, so "10", "010" and "7" count 2. Runs that
            // do not parse as int are not counted.
            var numuniqued = new Dictionary<int, object>();

            foreach (var n in numbs)
            {
                int nn;
                if (int.TryParse(n, out nn))
                {
                    if (!numuniqued.ContainsKey(nn))
                    {
                        numuniqued.Add(nn, null);
                    }
                }
            }

            return new NumSplit(s, nonber, numbs, others, numuniqued.Count);
        }
    }
}
namespace Telvinia.Str
{
    /// <summary>
    /// Edit distance where inserting, deleting, substituting and swapping two adjacent chars each
    /// cost 1, and a substring is never edited twice. "ab" against "ba" gives 1, and "kitten"
    /// against "sitting" gives 3. The table has (n+1) × (m+1) cells, so memory grows with the
    /// product of both lengths.
    /// </summary>
    public class StrMetricDamerauLevenshtein : StrMetricIF
    {

        #region StrMetricIF Members

        /// <summary>
        /// The same integer distance as DistInt, only converted to float; it is not scaled by
        /// string length.
        /// </summary>
        public float DistFlt(string s1a, string s2a)
        {
            return (DistInt(s1a, s2a));
        }

        public int DistInt(string s1a, string s2a)
        {
            char[] s1 = s1a.ToCharArray();
            char[] s2 = s2a.ToCharArray();

            var d = new int[s1.Length + 1, s2.Length + 1];
            int cost;

            // The first column and row hold the distance from a prefix to the empty string, which
            // equals the prefix length.
            for (int s1inx = 0; s1inx <= s1.Length; s1inx++)
            {
                d[s1inx, 0] = s1inx;
            }
            for (int y = 0; y <= s2.Length; y++)
            {
                d[0, y] = y;
            }

            for (int x = 1; x <= s1.Length; x++)
            {
                for (int y = 1; y <= s2.Length; y++)
                {
                    if (s1[x - 1] == s2[y - 1])
                    {
                        cost = 0;
                    }
                    else
                    {
                        cost = 1;
                    }
                    d[x, y] = Math.Min(d[x - 1, y] + 1, Math.Min(d[x, y - 1] + 1, d[x - 1, y - 1] + cost));
                    // The swap case looks two chars back. It adds cost, which is 1 when the two
                    // current chars differ, to the distance before both pairs.
                    if (x > 1 && y > 1 && s1[x - 1] == s2[y - 2] && s1[x - 2] == s2[y - 1])
                    {
                        d[x, y] = Math.Min(d[x, y], d[x - 2, y - 2] + cost);
                    }
                }
            }
            return d[s1.Length, s2.Length];
        }

        #endregion
    }

    public abstract class CvStrAbs : CvStrIF
    {

        #region ICvIF Members
        public abstract string Vice(string d);
        public abstract string Vers(string d);
        #endregion
    }

    /// <summary>
    /// Escape-based encoding: Vice replaces each char that is a key of enc with esc followed by its
    /// mapped char, and Vers reverses this through the inverse map dec. For example, with esc '~'
    /// and enc {'~'→'t', ';'→'s'}, "a;b~" becomes "a~sb~t" and decodes back to "a;b~". esc must be
    /// a key, so a literal esc is always escaped. It must not be a value, so an encoded char never
    /// reads as a new escape.
    /// </summary>
    public abstract class CvStrMask : CvStrAbs
    {

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="esc">escape character</param>
        public CvStrMask(char esc, Dictionary<char, char> enc)
        {
            this.esc = esc;
            this.enc = enc;

            if (!enc.ContainsKey(esc)) { throw new ArgumentException("[esc] is NOT in [enc]"); }
            if (enc.ContainsValue(esc)) { throw new ArgumentException("[esc] is in [enc], i.e. encoded!"); }

            // dec is enc inverted. Two keys with the same value make dec.Add throw
            // ArgumentException, so enc must map one-to-one.
            dec = new Dictionary<char, char>();

            foreach (var ss in this.enc)
            {
                dec.Add(ss.Value, ss.Key);
            }
        }

        readonly Dictionary<char, char> enc;
        readonly Dictionary<char, char> dec;

        /// <summary>
        /// Decoder state held by the instance and reset at the start of each Vers, so one instance
        /// must not decode two strings at once.
        /// </summary>
        bool inesc;

        public char esc { get; protected set; }

        /// <summary>
        /// Throws KeyNotFoundException when c is not a value of enc, which happens when the char
        /// after esc was never produced by Vice.
        /// </summary>
        public char DecodeChr(char c)
        {
            var ret = dec[c];
            inesc = false;
            return ret;
        }

        public string EncodeChr(char c)
        {
            return esc.ToString() + enc[c].ToString();
        }

        #region StrCvIF Members

        /// <summary>
        /// An esc followed by another esc throws FormatException. A trailing esc with nothing after
        /// it produces no output char.
        /// </summary>
        public override string Vers(string s)
        {
            StringBuilder ret = new StringBuilder();
            inesc = false;

            foreach (char _c in s)
            {
                if (inesc)
                {
                    if (_c == esc)
                    {
                        throw new FormatException("Two [esc] found");
                    }
                    ret.Append(DecodeChr(_c));
                }
                else
                {
                    if (_c == esc)
                    {
                        inesc = true;
                    }
                    else
                    {
                        ret.Append(_c);
                    }
                }
            }
            return ret.ToString();
        }

        public override string Vice(string s)
        {
            StringBuilder ret = new StringBuilder();

            foreach (char _c in s)
            {
                if (enc.ContainsKey(_c))
                {
                    ret.Append(EncodeChr(_c));
                }
                else
                {
                    ret.Append(_c);
                }
            }
            return ret.ToString();
        }

        #endregion
    }

    public class WordEntry
    {

        public WordEntry(int offset, string word)
        {
            this.offset = offset;
            this.word = word;
        }

        public int offset { get; private set; }
        public string word { get; private set; }

        public override string ToString()
        {
            return ExString.exFmt("{0}: {1}", offset, word);
        }
    }

    public class WordEntryEx : WordEntry
    {

        public WordEntryEx(int offset, string word,
            string leadws, string trailws, string prefix, string suffix,
            int lineno, int wordindexline, int lineoffset, int wordindexDoc) : base(offset, word)
        {
            this.leadingWS = leadws;
            this.trailingWS = trailws;
            this.prefix = prefix;
            this.suffix = suffix;

            this.leadingWS = leadws;
            this.LineNumber = lineno;
            this.WordIndexLine = wordindexline;
            this.LineOffset = lineoffset;
            this.wordIndexDoc = wordindexDoc;
        }

        public override string ToString()
        {
            return ExString.exFmt("{0}, {1}", LineNumber, base.ToString());
        }

        /// <summary>
        /// The trailing whitespace is the only part of a WordEntryEx that can change after
        /// construction.
        /// </summary>
        public void SetTrailWS(string s)
        {
            this.trailingWS = s;
        }

        public string leadingWS { get; private set; }
        public string trailingWS { get; private set; }

        public string prefix { get; private set; }
        public string suffix { get; private set; }
        public int LineOffset { get; private set; }
        public int LineNumber { get; private set; }
        public int WordIndexLine { get; private set; }
        public int wordIndexDoc { get; private set; }

        /// <summary>
        /// Rebuilds the word's text with its context: the starting flag drops leading whitespace
        /// and prefix, and the terminating flag drops suffix and trailing whitespace. For example,
        /// with lead " ", prefix "(", word "ab", suffix ").", trail " ", the default gives " (ab).
        /// ", starting gives "ab). " and terminating gives " (ab".
        /// </summary>
        public string getAsString(bool isStartingExpression = false, bool isTerminatingExpression = false)
        {
            return (isStartingExpression ? "" : leadingWS + prefix) + word + (isTerminatingExpression ? "" : (suffix + trailingWS));
        }

        /// <summary>
        /// Like getAsString, but a terminating word keeps a single '.' when its suffix starts with
        /// one. A suffix ".)" therefore ends the term as "ab.".
        /// </summary>
        public string getForTerm(bool isStartingExpression = false, bool isTerminatingExpression = false)
        {
            string sufpf = suffix.StartsWith(".") ? @"." : "";
            return (isStartingExpression ? "" : leadingWS + prefix) + word + (isTerminatingExpression ? sufpf : (suffix + trailingWS));
        }
    }
}
namespace Telvinia.Component
{
    /// <summary>
    /// Base for test steps whose data files sit under the datendateien root; getPathDatenS and
    /// getPathDaten build paths below it through PathBase.
    /// </summary>
    public abstract class Step : StepBaseCv
    {

        public const string datendateien = @"I:\testdateien";
        public static string getPathDatenS(params string[] frgs)
        {
            return PathBase.getPathS(datendateien, frgs);
        }
        public string getPathDaten(params string[] frgs)
        {
            return getPath(datendateien, frgs);
        }

        /// <summary>
        /// Copies only the top-level files matching pat, or all files when pat is null, and
        /// overwrites existing targets. Subfolders are not copied, and the target folder must
        /// already exist.
        /// </summary>
        void copydir(string srcdir, string tgtdir, string pat = null)
        {
            var s = Directory.GetFiles(srcdir, pat ?? "*.*", SearchOption.TopDirectoryOnly);

            foreach (var f in s)
            {
                var fi = new FileInfo(f);
                fi.CopyTo(Path.Combine(tgtdir, Path.GetFileName(f)), true);
            }
        }

        void copydirFromFiles(string srcf, string tgtf, string pat = null)
        {
            var srcd = ExString.getPartDir(srcf);
            var tgtd = ExString.getPartDir(tgtf);
            copydir(srcd, tgtd, pat);
        }

        /// <summary>
        /// copyAP copies the folder of apofull into the folder of apifull, and copyTE copies
        /// teifull onto teofull. cpAll does both, and any other value does nothing.
        /// </summary>
        protected void Copy(ProjektFilesVV tf, TestCopyEnum copy)
        {
            switch (copy)
            {
                case TestCopyEnum.copyAP: copydirFromFiles(tf.apofull, tf.apifull); break;
                case TestCopyEnum.copyTE: File.Copy(tf.teifull, tf.teofull, true); break;
                case TestCopyEnum.cpAll:
                    copydirFromFiles(tf.apofull, tf.apifull);
                    File.Copy(tf.teifull, tf.teofull, true);
                    break;
                default:
                    break;
            }
        }

        protected void Comp(ProjektFilesVV tf, TestCompEnum comp)
        {
            switch (comp)
            {
                case TestCompEnum.MeldFlatFolder: FileCompExtern.saveCompareFld(tf.ap); break;
                case TestCompEnum.MeldFile: FileCompExtern.runMeld(tf.ap); break;
                default:
                    break;
            }
        }

        protected FileMapperIF getFM2(ProjektFilesVV tf)
        {
            return getFM(tf.teopart, tf.apipart);
        }

        protected FileMapperIF getFM1(ProjektFilesVV tf)
        {
            return getFM(tf.apopart, tf.teipart);
        }

        /// <summary>
        /// Equal parts give no mapper, so frToChars and frToStreams skip ConvFile; otherwise a
        /// FileMapperSingle from s1 to s2 is returned.
        /// </summary>
        protected FileMapperIF getFM(string s1, string s2)
        {
            return s1.Equals(s2) ? null : new FileMapperSingle(s1, s2);
        }
    }
    public abstract class StepBase : PathBase
    {
    }
    public abstract class StepBaseCv : StepBase
    {
        public static readonly CvCsToComIF tecsv = CvCsToComCsvTE.I;
        public static readonly CvCsToComIF texlx = CvCsToComXlxTE.FilterNO;
        /// <summary>
        /// Declared after texlx: static fields initialise in text order, so te already receives the
        /// set texlx.
        /// </summary>
        public static readonly CvCsToComIF te = texlx;

        public abstract void go(PrgSinkIF ps);

        /// <summary>
        /// Reads fp.Src with vice's agg into a CommonDoc, applies fm through ConvFile when one is
        /// given, converts the document with vers and writes the result as UTF-8 text to fp.Tgt.
        /// Both using blocks close their files even when a step throws.
        /// </summary>
        protected void frToChars(
            CvCsToComIF vice, CvCsToComIF vers, FilePairIO fp, PrgSinkIF ps,
            DocHook<StreamSourceIF, CommonDoc> afterload = null, FileMapperIF fm = null)
        {
            using (var src = new StreamSourceFile(fp.Src, vice.agg))
            {
                var noexDoc = vice.Vice(src, ps, afterload);

                if (fm != null) noexDoc.ConvFile(fm);

                var strm = vers.Vers(noexDoc, ps); // agg changes here, maybe from TE to CSV

                using (var csv = new CharSinkFileUTF8(fp.Tgt.FullName, vers.agg))
                {
                    csv.Write(strm, FileMapperDummy.I, ps);
                }
            }
        }

        /// <summary>
        /// Same pipeline as frToChars, except that the stream from vers is copied into the target
        /// file through exResetAndCopyTo instead of being written as UTF-8 text.
        /// </summary>
        protected void frToStreams(
            CvCsToComIF vice, CvCsToComIF vers, FilePairIO fp, PrgSinkIF ps,
            DocHook<StreamSourceIF, CommonDoc> afterload = null, FileMapperIF fm = null)
        {
            using (var src = new StreamSourceFile(fp.Src, vice.agg))
            {
                var noexDoc = vice.Vice(src, ps, afterload);

                if (fm != null) noexDoc.ConvFile(fm);

                var strm = vers.Vers(noexDoc, ps);  // agg changes here, maybe from TE to CSV

                using (var ss = new StreamSinkFile(fp.Tgt, vers.agg))
                {
                    strm.stream.exResetAndCopyTo(ss.stream);
                }
            }
        }

        /// <summary>
        /// Runs the step with PrgSinkDummy.I as its sink.
        /// </summary>
        public void go()
        {
            go(PrgSinkDummy.I);
        }
    }
}
