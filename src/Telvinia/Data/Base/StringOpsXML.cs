/*
 * Dispatches text operations by content type. Each of the four supported types maps to a singleton
 * string-ops implementation and a detector, and the extension methods forward tag, format and
 * conversion work to them. TagXMLToTelvinia is the central converter used by the DataRow text
 * getters; XML-based types get a second pass after the common step. It also provides helpers for
 * wrapping in text tags, comparing tag sets of a pair, and finding non-ASCII field handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Telvinia.Component;

namespace Telvinia.Data.Base
{
    #region general

    public static class StringOpsXML
    {
        internal static readonly XmlDocument XMLDOC = new XmlDocument();

        public static StringOpsIF getStringOpsInstance(this TEContentType ct) {
            // Only Text, FacTalk, TIAV11 and WinCCFlex are handled; any other value falls through
            // to a plain Exception. The same holds for getStrDetect.
            switch (ct) {
                case TEContentType.Text:    return StringOpsText.I;
                case TEContentType.FacTalk: return StringOpsFacTalk.I;
                case TEContentType.TIAV11:  return StringOpsXMLTIA.I;
                case TEContentType.WinCCFlex: return StringOpsXMLWCF.I;
            }
            throw new Exception();
        }

        public static StrDetectIF getStrDetect(this TEContentType ct) {
            switch (ct) {
                case TEContentType.Text:    return StrDetectPlain.I;
                case TEContentType.FacTalk: return StrDetectFacTalk2.I;
                // Both XML content types share a single detector.
                case TEContentType.TIAV11:
                case TEContentType.WinCCFlex: return StrDetectXML.I;
            }
            throw new Exception();
        }

        public static string FmtsTelviniaToXML(this TEContentType ct, string s, List<object> nodes) {
            return ct.getStringOpsInstance().FmtsTelviniaToNative(s, nodes);
        }

        public static string ConvertText(this TEContentType ct, string txt) {
            return ct.getStringOpsInstance().ConvertText(txt);
        }

        public static string XFerTags(this TEContentType ct, string src, string tgt) {
            return ct.getStringOpsInstance().xferTags(src, tgt);
        }

        public static bool exXMLFormatsMatch(this TxtPair tp) {
            // Counts TELVINIA format markers in source and target, and the pair matches when
            // BelnerenFormatCounts judges the two counts equal.
            StringOpsFmtCount sSrc = StringOpsBase.fmtTELVINIA.Count(tp.Src);
            StringOpsFmtCount sTgt = StringOpsBase.fmtTELVINIA.Count(tp.Tgt);

            return BelnerenFormatCounts.I.Equals(sSrc, sTgt);
        }

        public static bool exTagsMatch(this TEContentType ct, TxtPair tp) {
            var hdl_s = ct.GetTags(tp.Src).ExExpandValsSrtWithDupl(p=>p.ToString());
            var hdl_t = ct.GetTags(tp.Tgt).ExExpandValsSrtWithDupl(p=>p.ToString());

            // Different numbers of tag groups mean a mismatch at once.
            if (hdl_s.Count != hdl_t.Count)
                return false;

            var hdl_s_fl = hdl_s.Values.Select(p => (p.First(), p.Count)).ToList();
            var hdl_t_fl = hdl_t.Values.Select(p => (p.First(), p.Count)).ToList();

            // Groups are compared by position. Each pair must agree on the first tag's string and
            // on the group size, so both sides must be ordered the same way.
            for (int i = 0; i < hdl_s_fl.Count; i++) {
                if (hdl_s_fl[i].Item1.ToString() != hdl_t_fl[i].Item1.ToString()
                    || hdl_s_fl[i].Item2 != hdl_t_fl[i].Item2)
                    return  false;
            }
            return true;
        }

        public static List<object> GetTags(this TEContentType ct, string s) {
            return ct.getStringOpsInstance().GetTags(s);
        }

        public static TxtPair ConvertTelviniaTagsToNative(this TEContentType ct, TxtPair tp, List<object> nodes) {
            return ct.getStringOpsInstance().ConvertTelviniaTagsToNative(tp, nodes);
        }

        public static string exWrapInTextTag(this string s) {
            // Wraps the string between StringOpsBase.text1 and text2, the same markers the two
            // Starts checks look for.
            return StringOpsBase.text1 + s + StringOpsBase.text2;
        }

        public static bool StartsWithTextTag(this string s) {
            return s.StartsWith(StringOpsBase.text1);
        }

        public static bool StartsEndsWithTextTag(this string s) {
            return s.StartsWith(StringOpsBase.text1) && s.EndsWith(StringOpsBase.text2);
        }

        public static bool FldTELVINIAIs(this string s, int charPos) {
            // True when the character at charPos is preceded by "__V" and followed by "__". The
            // bounds keep both Substring calls in range. For example, "x__V3__" at position 4
            // gives "__V" and "__", and 4 < 7 - 2.
            return  charPos > 2 && charPos < s.Length - 2
            && s.Substring(charPos - 3, 3) == "__V" && s.Substring(charPos + 1, 2) == "__";
        }

        public static TxtCulPair TagXMLToTelvinia(this TEContentType ct, TxtCulPair tp, bool remtags, bool remfmts)
            { return new TxtCulPair(ct.TagXMLToTelvinia(tp.txts, remtags, remfmts), tp.culs); }

        public static TxtPair ReplaceAll(this TEContentType ct, TxtPair tp, string repTag, string repNum, string repFmt) {

            StringOpsIF ops = ct.getStringOpsInstance();
            // One ops instance is applied to source and target with the same replacement strings.
            return new TxtPair(ops.ReplaceAll(tp.Src, repTag, repNum, repFmt), ops.ReplaceAll(tp.Tgt, repTag, repNum, repFmt));
        }

        #region CulPair spec.
        public static TxtPair TagXMLToTelviniaFT(this TEContentType ct, TxtPair s) { return ct.TagXMLToTelvinia(s, false, true); }

        public static TxtPair TagXMLToTelviniaTT(this TEContentType ct, TxtPair s) { return ct.TagXMLToTelvinia(s, true, true); }

        public static TxtPair TagXMLToTelvinia(this TEContentType ct, TxtPair tp, bool remtags, bool remfmts) {
            return new TxtPair(ct.TagXMLToTelvinia(tp.Src, remtags, remfmts),  ct.TagXMLToTelvinia(tp.Tgt, remtags, remfmts));
        }
        #endregion

        #region CultureEntry spec.
        public static string TagNatToTelviniaTT(this TEContentType ct, string s) { return ct.TagXMLToTelvinia(s, true, true); } // required by Editor

        public static string TagXMLToTelviniaFT(this TEContentType ct, string s) { return ct.TagXMLToTelvinia(s, false, true); }

        public static string TagXMLToTelviniaFF(this TEContentType ct, string s) { return ct.TagXMLToTelvinia(s, false, false); }

        public static string TagXMLToTelvinia(this TEContentType ct, string s, bool remTags, bool remFmts) {
            // Every type first goes through AllRemOrNativeToTELVINIA. The XML types then need
            // TagXMLToTelvinia2, which receives both the original and the first-pass result.
            string s1 = ct.getStringOpsInstance().AllRemOrNativeToTELVINIA(s, remTags, remFmts); // in the xmlops: replace([]) with text tags
            switch (ct) {
                case TEContentType.Text:
                case TEContentType.FacTalk:
                    return s1;
                case TEContentType.WinCCFlex:
                case TEContentType.TIAV11:
                    return StringOpsXMLBase.TagXMLToTelvinia2(s, s1);
            }
            // Reached only for content types outside the four listed.
            throw new Exception(); // don't write else {} (ReSharper)
        }
        #endregion

        // do not call for test methods connoting
        //  stronger culture stuff (regression)
        public static (bool, string) CheckForNonASCIITags(this string p) {
            // Only strings starting with the text tag are parsed, and invalid XML yields (false,
            // null) instead of an exception.
            if (p.StartsWithTextTag() == false)
                return (false, null);
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external resources that the input refers
            // to.
            xmlDoc.XmlResolver = null;
            try {
                xmlDoc.LoadXml(p);
            } catch (XmlException) {
                return (false, null);
            }
            //non ASCII syntax

            foreach (XmlNode node in xmlDoc.SelectNodes("/text/field/handle")) {
                // Checks handle elements under /text/field and returns the first one that contains
                // a character code above 127, along with its text.
                var handle = node.InnerText;
                for (int i = 0; i < handle.Length; i++) {
                    if (handle[i] > 127)
                        return (true, node.InnerText);
                }
            }

            return (false, null);
        }

    }

    #endregion
}
