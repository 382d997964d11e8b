/*
 * Pairs two MarksDoc objects built from the source and target sides of a DocSplitPair. The second
 * class also tags each side with a column index, so a side can be looked up by column number.
 */
using Telvinia.Component;

using System;

namespace Telvinia.Data.Base
{
    public class MarksDocPair : SrcTgtPair<MarksDoc>
    {
        /// <summary>
        /// The source side uses KeepPerc.min and the target side uses KeepPerc.max. Each side's
        /// word-position index type is derived from that side's own culture.
        /// </summary>
        public MarksDocPair(DocSplitPair sp) : base(
            new MarksDoc(sp.Src.SplitStr, KeepPerc.min, ExtWordPosIndexType.getWordPosIndexType(sp.Src.tc.cul))
            , new MarksDoc(sp.Tgt.SplitStr, KeepPerc.max, ExtWordPosIndexType.getWordPosIndexType(sp.Tgt.tc.cul)))
        {
        }
    }
    public class MarksDocPairWithInds : SrcTgtPair<MarksDocWithInd>
    {
        public MarksDocPairWithInds(MarksDocPair mp, IntPair ip):base(new MarksDocWithInd(ip.Src, mp.Src), new MarksDocWithInd(ip.Tgt, mp.Tgt))
        {

        }

        public bool hasCol(int i) => i == Src.Index || i == Tgt.Index;

        public MarksDoc this[int i]
        {
            get
            {
                // Returns null when i matches neither index. If Src.Index and Tgt.Index are equal,
                // the source side is returned.
                return i == Src.Index ? Src.Marks : i == Tgt.Index ? Tgt.Marks : null;
            }
        }
    }
}
