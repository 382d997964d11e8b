using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvinia.Data.Base {
    ///<summary>For Factory Talk tags: detect and dissect</summary>
    class StrDetectFacTalk2 : StrDetectAbs {

        /// <summary>
        /// Shared instance used instead of creating new detectors.
        /// </summary>
        public static readonly StrDetectFacTalk2 I = new StrDetectFacTalk2();

        public static readonly Regex rzzzz;

        public static readonly Regex rstart = new Regex(@"^/\*");
        public static readonly Regex rend = new Regex(@"\*/$");

        public static readonly Regex r4 = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+(#[0-9]+)?(.*)$");
        public static readonly Regex r5 = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+{(#[0-9]+)(.*?)}$");
        public static readonly Regex r6 = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+{(#[0-9]+)(.*?)} ([A-Z]+) (DP:[0-9]+)");
        public static readonly Regex r8 = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+{(#[0-9]+)(.*?)} NOFILL (DP:[0-9]+)");
        public static readonly Regex r9 = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+{(#[0-9]+)(.*?)} ([A-Z]+)? NOFILL (DP:[0-9]+)");

        public static readonly Regex testallnobr = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+(#[0-9]+)?(.*?)( [A-Z]+)?( NOFILL)?( DP:[0-9]+)?");
        public static readonly Regex testallbr = new Regex(@"^([A-Z]{1,2}):([0-9]+)[ ]+{(#[0-9]+)?(.*?)}( [A-Z]+)?( NOFILL)?( DP:[0-9]+)?");
        public static readonly List<Regex> rxs = new List<Regex>();

        protected override List<(int pos, int len)> detectSecsTag(string s) {
            string secTxt = "";
            List<(int pos, int len)> ret = new List<(int pos, int len)>();
            void addSec(int pos, TxtSecType t, string d) { int p = pos - d.Length; if (t == TxtSecType.tag) ret.Add((p, d.Length)); }
            bool inTag = false;
            if (s.Contains("/*"))
                for (int i = 0; i < s.Count(); i++) {
                    if (inTag) {
                        if (i < s.Length - 1 && s.Substring(i, 2) == "/*" || i >= s.Length - 1) 
                            throw new Exception(S.exFmt("illegal Factory Talk Tag:\r\n\"{0}\"", s));
                        else if (s.Substring(i, 2) == "*/") {
                            secTxt += s[i].ToString();
                            secTxt += s[i + 1].ToString();
                            addSec(i + 2/*pos*/, TxtSecType.tag, secTxt);
                            inTag = false;
                            secTxt = "";
                            i++;
                        } else {
                            secTxt += s[i].ToString();
                        }
                    } else if (i < s.Length - 1 && s.Substring(i, 2) == "/*") {
                        if (secTxt != "") addSec(i/*pos*/, TxtSecType.normal, secTxt);
                        secTxt = "";
                        secTxt += s[i].ToString();
                        secTxt += s[i + 1].ToString();
                        inTag = true;
                        i++;
                    } else {
                        secTxt += s[i].ToString();
                        if (i == s.Length - 1) addSec(i + 1/*pos*/, TxtSecType.normal, secTxt);
                    }
                }
            ret.Select(p => s.exSubString(p)).ToList();
            return ret;
        }

        public static (bool s, string str, TagFTPRops tfr) match(string s) {
            if (!rstart.IsMatch(s) || !rend.IsMatch(s)) throw null;
            string sx = s.exSubStringFrontRear(2, 2);
            // The inner text between the delimiters is what gets matched, and the first matching
            // regex wins.
            for (int i = 0; i < rxs.Count; i++) if (rxs[i].IsMatch(sx)) return match(rxs[i], sx, false);
            // When no regex matches, the result is false, the unchanged input, and a TagFTPRops
            // that carries only the raw text.
            return (false, s, new TagFTPRops(s, null, 0, 0, false, null, false));
        }

        private static (bool s, string str, TagFTPRops tfr) match(Regex r, string s, bool b) {
            Match m = r.Match(s);
            // Group 4 is the text after the optional #number; a leading backslash is trimmed and
            // the rest is split on backslashes, e.g. "\a\b" gives a and b.
            var match = m.Groups.Count > 4 ? m.Groups[4].Value.TrimStart('\\').exSplit('\\') : null;
            var val = m.Groups.Cast<Group>().Select(p => p.Value).ToList();
            string name = val[1];
            // Group 1 is the one- or two-letter prefix and group 2 the number after the colon.
            // Group 3 is the optional #number, parsed without its '#', and int.MinValue marks its
            // absence. E.g. groups N, 7 and #3 give name N, id 7 and len 3.
            int id = int.Parse(val[2]), len = val[3].Length > 0 ? int.Parse(val[3].Substring(1)) : int.MinValue;
            string tr = val[4], fm = val[5], functr = val[6], crv = val[7];
            bool vj = functr.exIsNotNullOrEmpty();
            crv.exIsNotNullOrEmpty();
            bool nf = s.Contains("NOFILL");
            return (true, $"/*{s}*/", new TagFTPRops(s, name, id, len, b, match, functr.exIsNotNullOrWS()));
        }
    }
}
