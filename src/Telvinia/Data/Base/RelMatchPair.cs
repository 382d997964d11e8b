/*
 * Pairs the source-side and target-side matches of one relation. It derives whether source matches
 * exist while the target has no normal matches despite holding target-language terms.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{

    public class RelMatchPair : SrcTgtPair<RelmatchesIF>
    {
        public RelMatchPair(RelIF rel, RelmatchesIF src, RelmatchesIF tgt) : base(src, tgt)
        {
            Rel = rel;
        }
        public RelIF Rel { get; private set; }

        public bool hasSrcMatches { get { return Src.hasNrmMatches; } }
        public bool hasTgtNrmNonEmptyMatches(CulPair cp)
        {
            // This is true when the target side has no normal matches while the relation still has
            // at least one term in the target culture.
            return !Tgt.hasNrmMatches && Rel.TrmsByLng(cp.Tgt).Count() > 0;
        }

        public bool hasNrmNonEmptyUnMatched(CulPair cp)
        {
            return Src.hasNrmMatches && hasTgtNrmNonEmptyMatches(cp);
        }
        public int HighestTgtMatch { get { return Tgt.PrcMaxNrm; } }
        public List<TermMatchColl2IF> SrcAlpha
        {
            get
            {
                return Src.BestSrcRels;
            }
        }


        public DicList<string, TrmIF> MainTermsForDisplay(Cul c)
        {
            DicList<string, TrmIF> mts = new DicList<string, TrmIF>();

            // Terms are keyed by their text, so terms sharing a text end up under one key.
            Rel.TrmsByLng(c).exForEach((p) => { mts.Add(p.Txt, p); });
            return mts;
        }

        /// <summary>
        /// Only the source side is filtered, and the target matches are left unchanged.
        /// </summary>
        public void Filter(TrmFilterIF f)
        {
            Src.Filter(f);
        }


    }
}
