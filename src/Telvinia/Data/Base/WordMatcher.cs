using System;
using System.Linq;
using System.Text.RegularExpressions;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// matches terms against the words of a segment, with or without word bounds depending on the culture.
    /// </summary>
    public static class WordMatcher
    {
        private static TermMatchColl2IF SearchMatchesWordBounds(this TrmIF tb, DocSplit sp, int th)
        {
            TermMatchColl2IF coll = new TermMatchColl2V1(tb);
            foreach (DocSplitSecCombo frag in sp.SplitComboTCs)
            {
                var tm = ExtTermBase.CreMatchWV1(tb, frag.TxtCul);
                if (tm.CommPrc >= th)
                {
                    coll.Add(frag.Start, frag.Last, tm.CommPrc, WordMatchPosType.word);
                }
            }
            return coll;
        }

        internal static TermMatchColl2IF SearchMatchesNoBounds(this TrmIF tb, DocSplit sp)
        {
            TermMatchColl2IF coll = new TermMatchColl2V1(tb);
            TextMatch tm = tb.CreMatchWV2(sp.tc);
                try
                {
                    foreach (Match found in Regex.Matches(tm.DocWord, Regex.Escape(tm.SearchText)))
                    {
                        string upUntilHere = tm.DocWord.Substring(0, found.Index);
                        int newLineCount = 0;
                        foreach (char ch in upUntilHere)
                        {
                            if (ch == '\r' || ch == '\n')
                            {
                                newLineCount++;
                            }
                        }

                        coll.Add(found.Index - newLineCount, found.Length + found.Index - newLineCount - 1, 100, WordMatchPosType.letter);
                    }

                }
                catch (Exception)
                {
                    throw;
                }


            return coll;
        }

        /// <summary>
        /// The whole term is of one word (words implies maybe more than one ) This returns matches for terms that are one word
        /// </summary>
        /// <param name="tb">the one word term</param>
        /// <param name="sp">used to get the segment of the same length of words, for checking matches efficiently</param>
        /// <returns></returns>
        private static TermMatchColl2IF SearchMatchesWordBounds(this TrmIF tb, DocSplit sp)
        {

            TermMatchColl2IF coll = new TermMatchColl2V2(tb);
            if (tb.Flags.WordCount > 0) //empty always creates errors, never match it
            {

                foreach (DocSplitSecCombo item in sp[tb.Flags.WordCount])
                {
                    if (item.TxtCul.flags.Hash == tb.Flags.Hash)
                    {
                        TxtCul cur = item.TxtCul;
                        TextMatchWDistance trm = tb.CreMatchWV2(cur);

                        if (trm.CommPrc > 0)
                        {
                            coll.Add(item.Start, item.Last, trm.CommPrc, WordMatchPosType.word);
                        }

                    }

                } 
            }


            return coll;
        }

        public static TermMatchColl2IF SearchMatches(this TrmIF tb, DocSplit sp, int th)
        {
            if (sp.tc.cul.IsCJK)
            {
                return SearchMatchesNoBounds(tb, sp);
            }
            else
            {
                return SearchMatchesWordBounds(tb, sp, th);
            }

        }

        public static TermMatchColl2IF SearchMatchesFilter(this TrmIF tb, DocSplit sp)
        {
            if (sp.tc.cul.IsCJK)
            {
                return SearchMatchesNoBounds(tb, sp);
            }
            else
            {
                return SearchMatchesWordBounds(tb, sp);
            }

        }
    }
}
