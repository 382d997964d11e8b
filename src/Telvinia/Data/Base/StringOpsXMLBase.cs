/*
 * Provides the shared string operations for XML-based content types, where text sits inside a root
 * element and fields are child elements. Field markers bounded by fldIndStart and fldIndStop can
 * be removed, replaced or turned into numbered placeholders. Placeholders of the form __V<n>__ are
 * turned back into the XML of the n-th collected field node. transitiveTranslation reuses a
 * translated template for a new source that differs only in numbers and case. It replaces numbers
 * in text nodes outside fields, then copies field contents from the new source into the result's
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Telvinia.Component;
using System.Linq;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
	public abstract class StringOpsXMLBase : StringOpsBase
    {
        /// <summary>
        /// getTagIndexArray uses this comparer to match fields. When it is null, fields match only
        /// on identical OuterXml.
        /// </summary>
        public abstract IEqualityComparer<XmlNode> NodeComparer { get; }
        public StringOpsXMLBase(StringOpsFmtTagsBase fmts) : base(fmts)
        { }
        protected abstract string fldIndStart { get; }
        protected abstract string fldIndStop { get; }
        protected int fldIndStopLength => fldIndStop.Length;

        public override string ReplaceNum(string s, string rep) => s;

        public override string ReplaceTag(string s, string rep)
        {
            string ret = s;
            int i = ret.IndexOf(fldIndStart);
            while (i != -1)
            {
                // Removes everything from the start marker through the end of the first stop
                // marker in the string. A null rep simply deletes the field.
                ret = ret.Remove(i, ret.IndexOf(fldIndStop) + fldIndStopLength - i);
                if (rep != null) ret = ret.Insert(i, rep);
                i = ret.IndexOf(fldIndStart);
            }
            return ret;
        }
        public override string ReplaceFmt(string s, string rep) => RepFmt(s, rep);
        public override string FmtRemOrNativeToTelvinia(string s, bool remFmts)
            => remFmts ? FmtRem(s) : FmtNativeToTELVINIA(s);

        public override string FldRemOrNativeToTelvinia(string s, bool remTags)
        {
            string ret = s;
            // i numbers the placeholders 0, 1, 2 in order of appearance, so the second field
            // becomes BuildPlaceHolder(1).
            int i = 0, iLast = ret.IndexOf(fldIndStart);
            while (iLast != -1)
            {
                ret = ret.Remove(iLast, ret.IndexOf(fldIndStop) + fldIndStopLength - iLast);
                if (!remTags)
					ret = ret.Insert(iLast, StringOpsTELVINIA.BuildPlaceHolder(i++));
                iLast = ret.IndexOf(fldIndStart);
            }
            return ret;
        }

        /// <summary>
        /// Umformen der TELVINIA-Objekte in NATIVE-Objekte 
        /// nach  Rem|TELVINIA->Native (TagsNatAll)
        /// </summary>
        /// <returns></returns>
        public override TxtPair ConvertTelviniaTagsToNative(TxtPair tp, List<object> nodes)
            => new TxtPair(FmtsTelviniaToNative(tp.Src, nodes), FmtsTelviniaToNative(tp.Tgt, nodes));
        public string AllTELVINIAToNative(string s, List<XmlNode> nodes)
            => FldTelviniaToXML(FmtsTelviniaToNative(s), nodes);

        public override string FmtsTelviniaToNative(string s, List<object> nodes)
        {
			// Setting InnerText escapes markup characters in s. The wrapped element's OuterXml is
			// then converted, and its placeholders are filled from nodes.
			XmlElement XN = StringOpsXML.XMLDOC.CreateElement(text);
			XN.InnerText = s;
			return AllTELVINIAToNative(XN.OuterXml,
				    nodes.Cast<XmlNode>().ToList() );
        }
        static string FldTelviniaToXML(string s, List<XmlNode> nodes)
        {
            string ret = s;
            int i = 0;
            while ((i = ret.IndexOf("__V", i)) != -1)
            {
                int j = ret.IndexOf("__", i + 3);
                if (j == -1) { i += 3; continue; } // Not found
                // In "a__V1__b" with two nodes, the placeholder becomes the second node's
                // OuterXml. An index at or past nodes.Count, or null nodes, just removes the
                // placeholder, and a non-numeric body is skipped past its closing "__".
                if (int.TryParse(ret.Substring(i + 3, j - i - 3), out int val))
                {
                    // i is not advanced, so the search resumes at the start of the inserted XML.
                    ret = ret.Remove(i, j - i + 2);
                    if (nodes != null && val < nodes.Count)
                        ret = ret.Insert(i, nodes[val].OuterXml);
                }
                else i = j + 2;
            }
            return ret;
        }

        public override List<object> GetTags(string text)
        {
			List<XmlNode> result = new List<XmlNode>();
			XmlDocument doc = new XmlDocument();
			// Text that does not start with text1 leaves the document empty, so the result is an
			// empty list.
			try { if (text.StartsWith(text1)) doc.LoadXml(text); }
			catch (Exception) { throw; }
            processChildNodeTags(doc.ChildNodes, result, field);
            return result.Cast<object>().ToList();
        }
        static void processChildNodeTags(XmlNodeList nodes, List<XmlNode> result, string strTag)
        {
            foreach (XmlNode node in nodes)
            {
                // Matches are deep-cloned without a parent, and a matched node's children are not
                // searched further.
                if (node.LocalName.ToLowerInvariant() == strTag.ToLowerInvariant()) result.Add(node.Clone());
                else if (node.HasChildNodes)
                    processChildNodeTags(node.ChildNodes, result, strTag);
            }
        }
        public override string xferTags(string src, string tgt)
        {
            // Fields are taken from src and fill the placeholders in tgt by their number.
            List<object> nodes = GetTags(src);
            return FmtsTelviniaToNative(tgt, nodes);
        }

        public override string ConvertText(string txt)
        {
			XmlElement XN = StringOpsXML.XMLDOC.CreateElement(text);
            XN.InnerText = txt;
            return XN.OuterXml;
        }

        internal static string TagXMLToTelvinia2(string s, string ret)
        {
            XmlTextReader tr = new XmlTextReader(ret, XmlNodeType.Element, null);
            // Returns the text read from the first content node. Malformed XML returns s, and
            // reaching the end without content returns ret.
            try { while (tr.Read()) if (tr.MoveToContent() != XmlNodeType.None) return tr.ReadString(); }
            catch (XmlException) { return s; }
            return ret;
        }

        /// <summary>
        /// This is only a prefix test, so any string starting with "&lt;text", including a longer
        /// element name, counts as wrapped.
        /// </summary>
        public static bool StartWithTextTag(string s) => s.StartsWith("<text");

        public static string EncloseWithTextTag(string s) => "<text>" + s + "</text>";

        public static string EnsureTagText(string s)
            => StartWithTextTag(s) ? s : EncloseWithTextTag(s);

        public static TxtPair EnsureTagTextTarget(TxtPair tp)
            => StartWithTextTag(tp.Tgt) ? tp : new TxtPair(tp.Src, EncloseWithTextTag(tp.Tgt));

        public static bool ttlIsTransitionable(TxtPair rawTpl, string s, bool src = true)
            => ttlIsTransitionable(src ? rawTpl.Src : rawTpl.Tgt, s);
        /// <summary>
        /// Numbers are removed by RemoveNumbers, and both sides are then Unicode-normalized and
        /// lower-cased. Strings that differ only in those numbers and in case therefore compare
        /// equal.
        /// </summary>
        public static bool ttlIsTransitionable(string rawTpl, string rawS)
            => StringOpsNum.RemoveNumbers(rawTpl, true).Normalize().ToLower()
                == StringOpsNum.RemoveNumbers(rawS, true).Normalize().ToLower();

        public override string transitiveTranslation(string s1, TxtPair tpl1)
        {
            try
            {
                tpl1 = EnsureTagTextTarget(tpl1);

                string sFused = StringOpsXML2.FmtFusion(s1, CT);
                TxtPair tplFused = StringOpsXML2.FmtFusion(tpl1, CT);
                TxtPair tplDecoded = StringOpsXML.TagXMLToTelviniaTT(CT, StringOpsXML.ReplaceAll(CT, tplFused, " ", " ", " "));
                string s1Decoded = StringOpsXML.TagNatToTelviniaTT(CT, StringOpsXML.getStringOpsInstance(CT).ReplaceAll(sFused, " ", " ", " "));
                // Unless the template fits below, the fused new source is what gets returned.
                string rs = sFused;

                if (ttlIsTransitionable(tplDecoded, s1Decoded))
                {
                    NumSplitPair splOld = StringOpsNum.getNumSplit(tplDecoded);
                    NumSplit splNew = StringOpsNum.getNumSplit(s1Decoded);
                    List<int> indexArray = StringOpsNum.getIndexArray(splOld);


                    // Numbers are replaced only when the template target and the new source hold
                    // the same count. Otherwise the template target keeps its own numbers.
                    if (splOld.Tgt.NumCnt != splNew.NumCnt)
						rs = tplFused.Tgt; // no number replacement possible/wanted
                    else rs = replaceNumbers(tplFused.Tgt, splNew, indexArray);

                    // Fields are collected from the fused template source, the result so far and
                    // the fused new source. getTagIndexArray then matches each template source
                    // field to a field of the result.
                    List<XmlNode> treeOld = GetTags(tplFused.Src).Cast<XmlNode>().ToList();
                    List<XmlNode> treeTranslated = GetTags(rs).Cast<XmlNode>().ToList();
                    List<XmlNode> treeNew = GetTags(sFused).Cast<XmlNode>().ToList();
                    List<int> indexArrayFields = getTagIndexArray(treeOld, treeTranslated, NodeComparer);
                    rs = replaceFields(rs, treeNew, indexArrayFields);
                }
                return rs;
            }
            catch (Exception) { throw; }
        }

        private static List<int> getTagIndexArray(List<XmlNode> tagList, List<XmlNode> tagListTranslated, IEqualityComparer<XmlNode> belneren)
        {
            // Every entry starts at int.MinValue, meaning no match, and replaceFields leaves such
            // fields untouched.
            List<int> ret = new List<int>(tagList.Count);
            for (int i = 0; i < tagList.Count; i++) ret.Add(int.MinValue);

            for (int i = 0; i <= tagList.Count - 1; i++)
            {
                XmlNode tag1 = tagList[i];
                for (int j = 0; j <= tagListTranslated.Count - 1; j++)
                {
                    XmlNode tag2 = tagListTranslated[j];
                    // The inner loop does not stop at a match, so the last matching index wins.
                    // For lists [A, B] and [B, A], the result is [1, 0].
                    if (belneren == null ? tag1.OuterXml == tag2.OuterXml : belneren.Equals(tag1, tag2))
                        ret[i] = j;
                }
            }
            return ret;
        }
        private static string replaceNumbers(string translatedOldText, NumSplit splNew, List<int> indexArray)
        {
            // When there is nothing to replace, the text is returned without being parsed.
            if (splNew.NumCnt == 0 && indexArray.Count == 0) return translatedOldText;

            XmlDocument transitionTree = new XmlDocument { PreserveWhitespace = true };
            transitionTree.LoadXml(translatedOldText);

            // The arrays are sized by the new number count, and the caller only gets here when the
            // template target has the same count.
            XmlNode[] nodeArray = new XmlNode[splNew.NumCnt];
            int[] stringPositionArray = new int[splNew.NumCnt];
            int curArrayPosition = 0;
            for (int i = 0; i <= transitionTree.ChildNodes.Count - 1; i++)
                treatNode(transitionTree.ChildNodes[i], ref curArrayPosition, nodeArray, stringPositionArray);

            string[] newNumberArray = new string[splNew.NumCnt];
            for (int i = 0; i < newNumberArray.Length; i++)
            {
                if (i < indexArray.Count)
                { // Setup index array contains new indices for the  format tags
                    // Format tag has been deleted
                    if (indexArray[i] >= 0 && indexArray[i] < splNew.NumStrs.Count)
                        newNumberArray[i] = splNew.NumStrs[indexArray[i]];
                    else
                        newNumberArray[i] = "";
                }
                else // Not format tags included --> simple replacement
                    newNumberArray[i] = splNew.NumStrs[i];
            }
            StringOpsNum.replaceNodeNumbers(nodeArray, stringPositionArray, newNumberArray);

            // Returns the first child's OuterXml, which is the root element when the text has no
            // declaration or other leading node.
            return transitionTree.ChildNodes[0].OuterXml;
        }

        private static string replaceFields(string text, List<XmlNode> nodeList, List<int> indexArray)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(text);
            replaceFields(doc, nodeList, indexArray, 0);
            // The text must have a root element named text; otherwise SelectSingleNode returns
            // null and OuterXml throws.
            XmlNode node = doc.SelectSingleNode("/text");
            return node.OuterXml;
        }

        private static void replaceFields(XmlNode parent, List<XmlNode> nodeList, List<int> indexArray, int index)
        {
            for (int i = 0; i <= parent.ChildNodes.Count - 1; i++)
            {
                XmlNode node = parent.ChildNodes[i];
                if (node.LocalName.ToLowerInvariant() == field)
                {
                    // index counts fields in document order across the whole tree, and a negative
                    // entry leaves the field's content as it is.
                    int k = indexArray[index++];
                    if (k >= 0)
                        node.InnerXml = nodeList[k].InnerXml;
                }
                else
                    if (node.HasChildNodes)
                {
                    // index is passed by value, so after the recursive call it is advanced by the
                    // number of fields in that subtree to keep the count in step.
                    replaceFields(node, nodeList, indexArray, index);
                    index += countFields(node);
                }
            }
        }

        private static int countFields(XmlNode parent)
        {
            int n = 0;
            foreach (XmlNode c in parent.ChildNodes)
                n += c.LocalName.ToLowerInvariant() == field ? 1 : countFields(c);
            return n;
        }

        private static void treatNode(XmlNode n, ref int curArrayIndex, XmlNode[] nodeList, int[] stringPositionArray)
        {
            // Field elements and everything under them are skipped, so numbers inside fields are
            // never replaced.
            if (n.LocalName.ToLowerInvariant() != field)
            {
                if (n.NodeType == XmlNodeType.Text)
                {
                    NumSplit fillStore = StringOpsNum.getNumSplit(n.InnerText);
                    // Adds one entry per number in the text node, and i is that number's ordinal
                    // within the node.
                    for (int i = 0; i <= fillStore.NumCnt - 1; i++)
                    {
                        nodeList[curArrayIndex] = n;
                        stringPositionArray[curArrayIndex] = i;
                        curArrayIndex++;
                    }
                }

                if (n.HasChildNodes)
                {
                    for (int i = 0; i <= n.ChildNodes.Count - 1; i++)
                        treatNode(n.ChildNodes[i], ref curArrayIndex, nodeList, stringPositionArray);
                }
            }
        }

    }
}
