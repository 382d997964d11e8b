/*
 * String operations for FacTalk content. StrDetectFacTalk2 splits a string into typed sections
 * (text, number, tag and others). The methods rebuild strings from those sections: they replace or
 * number tags, turn __Vn__ placeholders back into native tags, and carry tags and numbers from a
 * source string into a translated template. transitiveTranslation chains getTagMapping, setTags
 * and setNumss2. The format mappings are empty, the per-kind Replace methods throw, and the format
 * and text conversions return their input unchanged.
 */
using Telvinia.Component;
using Telvinia.Str;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ExtVT = System.ValueTuple<string, string>;

using D=Telvinia.Data.Base.StrDetectFacTalk2;

namespace Telvinia.Data.Base
{
    public class StringOpsFacTalk : StringOpsBase
    {
        /// <summary>
        /// The constructor is private, so this is the only instance. It and the static detector D
        /// are shared by all callers.
        /// </summary>
        static public readonly StringOpsFacTalk I = new StringOpsFacTalk();

        static StrDetectFacTalk2 D = StrDetectFacTalk2.I;

        private StringOpsFacTalk() : base(StringOpsFmtTagsNone.I) { }

        public override TEContentType CT => TEContentType.FacTalk;

        public override List<ValueTuple<string, string>> MappingToTELVINIA => EmptyToEmpty.Mapping;

        public override List<ValueTuple<string, string>> MappingToEmpty => EmptyToEmpty.Mapping;

        public override string ReplaceFmt(string s, string rep)
        {
            throw new NotSupportedException();
        }

        public override string ReplaceNum(string s, string rep)
        {
            throw new NotSupportedException();
        }

        public override string ReplaceTag(string s, string rep)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Number and tag sections take their replacement if one is given and keep their own text
        /// when it is null. Text, Inr and Eow sections always keep their text, and any other
        /// section type ends in an exception.
        /// </summary>
        private string repSec(TxtSec02 ts, string repTag, string repNum)
        {
            switch (ts.Typ)
            {
                case TxtSecType.Num: return repNum ?? ts.Txt;

                case TxtSecType.Tag: return repTag ?? ts.Txt;

                case TxtSecType.Txt:
                case TxtSecType.Inr:
                case TxtSecType.Eow: return ts.Txt;
                
                default: throw null;
            }
        }

        public override string ReplaceAll(string s, string repTag, string repNum, string repFmt)
        {
            // The first out value of Detect is the full section list in string order; the whole
            // string is rebuilt from it.
            D.Detect(s, out var ts, out var _, out var _, out var _, out var _, out var _, out var _);
            StringBuilder sb = new StringBuilder();
            foreach (var p in ts)
                sb.Append(repSec(p, repTag, repNum));

            return sb.ToString();
        }

        public override string FmtRemOrNativeToTelvinia(string s, bool remFmts)
        {
            return s;
        }

        /// <summary>
        /// Tags become placeholders numbered in order of appearance from 0, so the first tag turns
        /// into __V0__ and the second into __V1__. With remTags set, tags are dropped instead.
        /// Non-tag sections are copied verbatim.
        /// </summary>
        public override string FldRemOrNativeToTelvinia(string raw, bool remTags)
        {
            D.Detect(raw, out var ts, out var _, out var _, out var _, out var _, out var _, out var _);
            StringBuilder sb = new StringBuilder();
            int cur = 0;
            foreach (var p in ts)
                if (p.IsNotTag)
                    sb.Append(p.Txt);
                else
                {
                    if (!remTags)
                        sb.Append(StringOpsTELVINIA.BuildPlaceHolder(cur++));
                }

            return sb.ToString();
        }

        /// <summary>
        /// Source and target use the same node list, so __Vk__ on either side maps to nodes[k].
        /// </summary>
        public override TxtPair ConvertTelviniaTagsToNative(TxtPair tp, List<object> nodes)
            => new TxtPair(FmtsTelviniaToNative(tp.Src, nodes), FmtsTelviniaToNative(tp.Tgt, nodes));

        public string AllTELVINIAToNative(string s, List<string> newnodes) => FldTelviniaToXML(FmtsTelviniaToNative(s), newnodes);
        /// <summary>
        /// Every node must be a string; Cast throws on any other element.
        /// </summary>
        public override string FmtsTelviniaToNative(string s, List<object> nodes) => AllTELVINIAToNative(s, nodes.Cast<string>().ToList());

        public const string tagend = "*/";
        public const string tagbegin = "/*";
        public const string zzz = null;

        public static string szzz = zzz;

        /// <summary>
        /// Regex fragments: gll captures a run of uppercase letters, gno a run of digits and gsn a
        /// "#" followed by digits; bl matches one or more spaces without capturing.
        /// </summary>
        public static string gll = @"([A-Z]+)";
        public static string gno = @"([0-9]+)";
        public static string bl = @"[ ]+";
        public static string gsn = @"(#[0-9]+)";
        /// <summary>
        /// The string "**" on its own also counts, because it both starts and ends with "**".
        /// </summary>
        public static bool isRef(string s) => s.StartsWith("**") && s.EndsWith("**");

        /// <summary>
        /// Finds "__V", then the next "__" after it. If the text between parses as an integer k,
        /// the whole placeholder is removed and newnodes[k] is inserted when newnodes is present
        /// and k is below its count; otherwise the placeholder simply disappears. Example:
        /// "a__V1__b" with ["X","Y"] gives "aYb". The search resumes at the start of the inserted
        /// text. A non-numeric body is skipped past its closing "__", and an unclosed opener is
        /// skipped past "__V".
        /// </summary>
        public static string FldTelviniaToXML(string s, List<string> newnodes)
        {
            string vt = s;
            const string vtOpenText = StringOpsTELVINIA.telviniaOpen;
            int i = 0;
            while ((i = vt.IndexOf(vtOpenText, i)) != -1)
            {
                int j = vt.IndexOf(StringOpsTELVINIA.telviniaClose, i + vtOpenText.Length);
                if (j == -1)
                {
                    i += vtOpenText.Length;
                    continue;
                }
                if (int.TryParse(vt.Substring(i + vtOpenText.Length, j - i - vtOpenText.Length), out int k))
                {
                    vt = vt.Remove(i, j - i + StringOpsTELVINIA.telviniaClose.Length);
                    if (newnodes != null && k < newnodes.Count)
                        vt = vt.Insert(i, newnodes[k]);
                }
                else
                    i = j + 2;
            }

            return vt;
        }


        public override List<object> GetTags(string s)
        {
            // The third out value of Detect holds the tag sections; their texts are returned in
            // order.
            D.Detect(s, out var _, out var _, out var ts, out var _, out var _, out var _, out var _);
            return ts.Select(p => p.Txt).Cast<object>().ToList();
        }
        public override string xferTags(string src, string tgt)
        {
            D.Detect(src, out var _, out var _, out var ts1, out var _, out var _, out var _, out var _);
            // Tag k of src replaces placeholder __Vk__ in tgt, after the format conversion done by
            // AllTELVINIAToNative.
            return AllTELVINIAToNative(tgt, ts1.Select(p => p.Txt).ToList());
        }

        public override string ConvertText(string s) => s;

        /// <summary>
        /// Maps the tags from src to tgtTpl
        /// </summary>
        public List<int> getTagMapping(TxtPair tp)
        {
            // Returns null when the two sides have different tag counts, or when a source tag has
            // no unused equal tag left in the target. Otherwise entry i is the target position of
            // the tag matching source tag i, with duplicates paired in order. Example: source
            // A,B,A and target B,A,A give [1,0,2].
            D.Detect(tp.Src, out var _, out var _, out var tagPositionsSrc, out var _, out var _, out var _, out var _);
            D.Detect(tp.Tgt, out var _, out var _, out var tagPositionsTgt, out var _, out var _, out var _, out var _);

            var tagsSrc = tagPositionsSrc.Select(p => p.Txt).ToList();
            var tagsTgt = tagPositionsTgt.Select(p => p.Txt).ToList();

            var cntSrc = tagPositionsSrc.Count;
            var cntTgt = tagPositionsTgt.Count;

            if (cntSrc != cntTgt)
                return null;

            // For each target tag text, the list of its target positions in ascending order; the
            // counter dictionary only provides the keys.
            Dictionary<string, int> tagToCnt = new Dictionary<string, int>();
            Dictionary<string, List<int>> tagToList = new Dictionary<string, List<int>>();

            for (int i = 0; i < cntSrc; i++)
            {
                var t = tagsTgt[i];
                if (!tagToCnt.ContainsKey(t))
                {
                    tagToCnt.Add(t, 0);
                    tagToList.Add(t, new List<int>());
                }

                tagToList[t].Add(i);
                tagToCnt[t]++;
            }

            Dictionary<string, int> tagToCntTgtUsed = new Dictionary<string, int>();
            tagToCnt.Keys.exForEach(p => tagToCntTgtUsed.Add(p, 0));

            var pos = new List<int>();

            for (int i = 0; i < cntTgt; i++)
            {
                var tag = tagsSrc[i];

                // TryGetValue fails when the source tag is absent from the target. k reaching the
                // list length means the source has more copies of the tag than the target.
                if (!tagToCntTgtUsed.TryGetValue(tag, out var k) || k >= tagToList[tag].Count)
                    return null;

                pos.Add(tagToList[tag][k]);

                tagToCntTgtUsed[tag]++;
            }

            return pos;
        }

        /// <summary>
        /// Rebuilds tgtTpl section by section: non-tag sections are copied from the template, and
        /// the tagi-th tag section takes the source tag at tagMap[tagi]. Returns null for a null
        /// map or when src has fewer tags than the map has entries.
        /// </summary>
        public string setTags(string src, string tgtTpl, List<int> tagMap)
        {
            if (tagMap == null)
                return null;

            D.Detect(src, out var _, out var _, out var tagPositionsSrc, out var _, out var _, out var _, out var _);
            D.Detect(tgtTpl, out var  secs,out var _, out var _, out var _, out var _, out var _, out var _);

            if (tagPositionsSrc.Count < tagMap.Count)
                return null;

            StringBuilder sb = new StringBuilder();
            int tagi = 0;
            for (int i = 0; i < secs.Count; i++)
            {
                var cp = secs[i];
                if (cp.IsNotTag)
                    sb.Append(tgtTpl.exSubString(cp));
                else
                    sb.Append(src.exSubString((tagPositionsSrc[tagMap[tagi++]])));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps the tag and text sections of tgt. The numi-th number section is replaced by number
        /// section numMap[numi] of pSrc, taken from the fifth out value of Detect. Returns null
        /// when numMap or tgt is null.
        /// </summary>
        public string setNumss2(string pSrc, string tgt, List<int> numMap)
        {
            string s=tgt;

            if (numMap == null || s == null)
                return null;

            D.Detect(s, out var secsTgt, out var _, out var _, out var _, out var _, out var _, out var _);
            D.Detect(pSrc, out var _, out var _, out var _, out var _, out var secsSrc, out var _, out var _);

            var nums1 = secsSrc;

            int numi = 0;
            var sb = new StringBuilder();
            var l = secsTgt.Count;
            for (int i = 0; i < l; i++)
            {
                var cp = secsTgt[i];
                if (cp.IsTag)
                    sb.Append(cp.Txt);
                else if (cp.IsNum)
                    sb.Append(nums1[numMap[numi++]].Txt);
                else
                    sb.Append(cp.Txt);
            }
            return sb.ToString();
        }

        public override string transitiveTranslation(string s, TxtPair tpl1)
        {
            // The number mapping comes from a copy of tpl1 passed through StringOpsXML.ReplaceAll
            // for this content type with " ", null, null. The tag mapping comes from tpl1 itself.
            TxtPair tplNumsSrc = StringOpsXML.ReplaceAll(CT, tpl1, " ", null, null);

            var tagMap = getTagMapping(tpl1);

            // When the tag mapping fails this is null, and setNumss2 then returns null as well.
            string s1_new = setTags(s, tpl1.Tgt, tagMap);

            var numMap = Telvinia.Str.StringOpsNum.getIndexArray(Telvinia.Str.StringOpsNum.getNumSplit(tplNumsSrc));

            s1_new = setNumss2(s, s1_new, numMap);

            return s1_new;
        }
    }
}
