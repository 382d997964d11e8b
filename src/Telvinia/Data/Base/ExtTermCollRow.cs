/*
 * Matches a term collection against a source and target text pair. GetRowContext returns all
 * matches wrapped in TermContextData. GetRowMarks turns the highest matches into marks over the
 * split words of both sides.
 */
using System.Linq;

namespace Telvinia.Data.Base
{
    public static class ExtTermCollRow
    {
        public static TermContextData GetRowContext(this TCIF tc, TxtCulPair tcp)
        {
            DocSplitPair dsp = new DocSplitPair(tcp);

            return new TermContextData(new TermMatcherFull(tc, PrioritySelectionAll.I, TermOpts.ForViewer).getAllMatches(dsp));
        }

 
        public static MarksDocPair GetRowMarks(this TCIF tc, TxtCulPair tcp)
        {
            DocSplitPair dsp = new DocSplitPair(tcp);

            // With no collection or an empty source text, the marks are returned without any
            // matching.
            if (tc == null || string.IsNullOrEmpty(tcp.txts.Src))
            {
                return new MarksDocPair(dsp);
            }
            //limiting matches, for performance
            if (dsp.Tgt.SplitStr.Count > 500)
            {
                // Only the first 500 target words are kept, so a term beyond word 500 gets no
                // mark.
                dsp.Tgt.SplitStr.RemoveRange(500, dsp.Tgt.SplitStr.Count - 500);
            }
            RelMatchCollIF rels = new TermMatcherFull(tc, PrioritySelectionAll.I, TermOpts.ForMarks).getAllMatches(dsp);
            MarksDocPair res = new MarksDocPair(dsp);

            foreach (var rel in rels.All)
            {
                foreach (var Srctrm in rel.Src.HighestMatch)
                {
                    res.Src.Update(Srctrm, rel.HighestTgtMatch);
                    // Target marks are added only when the relation has normal target matches;
                    // source marks carry the highest target match either way.
                    if (rel.Tgt.hasNrmMatches)
                    {
                        foreach (var Tgttrm in rel.Tgt.HighestMatch)
                        {
                            res.Tgt.Update(Tgttrm.MatchMax);
                        }
                    }

                }
            }
            return res;
        }

    }
}
