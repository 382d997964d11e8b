/*
 * For every relation in the collection, gathers source-side term matches into a RelmatchesScaled.
 * Target-side matches are searched only when the source has a normal match, and the pair is added
 * to the result.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
   public class TermMatcher100:TermMatcherAbs {
      public TermMatcher100(TCIF tc,PrioritySelectionIF pri)
         : base(tc,pri,TermOpts.ForFilter) {
      }
      public override RelMatchCollIF getAllMatches(DocSplitPair dsp) {
         var ret = new RelMatchColl(dsp);
         foreach(RelIF rel in tc.Rels) {
            var srcMatches = GetRelMatches(rel,dsp.Src,thp.Src);
            // hasNrmMatches leaves out non-word matches, so a relation matched only by non-word
            // terms gets no target search.
            if (srcMatches.hasNrmMatches) {
               RelmatchesIF tgtMatches = GetRelMatches(rel,dsp.Tgt,thp.Tgt);
               ret.Add(new RelMatchPair(rel,srcMatches,tgtMatches));
            }
         }
         return ret;
      }

      /// <summary>
      /// For each culture the relation maps the split's language to, tries every term that passes
      /// the priority test. It keeps only terms for which WordMatcher reports a calculated match.
      /// </summary>
      protected override RelmatchesIF GetRelMatches(RelIF rel,DocSplit ds,int th) {
         var ret = new RelmatchesScaled();
         IEnumerable<Cul> culitems = rel.LngToCul(ds.tc.cul);
         foreach(Cul cul in culitems) {
            IEnumerable<TrmIF> trms = rel.TrmsByLng(cul);
            foreach(TrmIF trm in trms) {
               if (pri.Test(trm.Pri)==false) continue;
               var ms = WordMatcher.SearchMatchesFilter(trm,ds);
               if (ms.hasMatchCalced) {
                  ret.Add(ms);
               }
            }
         }

         return ret;
      }
   }
}
