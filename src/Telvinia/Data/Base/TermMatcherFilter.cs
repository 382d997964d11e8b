/*
 * Walks the caller's source terms in the given order and groups their source matches by relation.
 * A relation's target matches are searched once, on its first source hit. The optional callback
 * runs after each hit, and returning true stops the walk with the partial result.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using Telvinia.Data.Base;

namespace Telvinia.Data.Base {

	public class TermMatcherFilter:TermMatcherIF {

		private readonly List<TrmIF> sortedsrcTerms;
		private readonly Func<RelMatchPair,bool> f;
		public PrioritySelectionIF pri { get; private set; }
		public TermMatcherFilter(List<TrmIF> sortedsrcTerms,PrioritySelectionIF pri,Func<RelMatchPair,bool> f = null) {
			this.f=f;
			this.pri=pri;
			this.sortedsrcTerms=sortedsrcTerms;
		}
		public RelMatchCollIF getAllMatches(DocSplitPair dsp) {
			var ret = new RelMatchColl(dsp);
			foreach(TrmIF trm in sortedsrcTerms) {
				if (pri.Test(trm.Pri)==false) continue;
				var ms = WordMatcher.SearchMatchesFilter(trm,dsp.Src);
				if (ms.hasMatchCalced) {
					bool containsit = ret.Contains(trm.rel);
					// On the first hit for a relation, an empty Relmatches100 is created for the
					// source and the target is searched at once. Later hits reuse the pair already
					// in ret.
					var relMatch = containsit ? ret[trm.rel] : new RelMatchPair(trm.rel,new Relmatches100(),GetRelMatches(trm.rel,dsp.Tgt,th: 100));

					// Relmatches100.Add throws ArgumentException for a term that is neither
					// non-word, abbreviation nor term.
					relMatch.Src.Add(ms);
					if (containsit == false)
						ret.Add(relMatch);
					if (f!=null) {
						var stop = f(relMatch);
						if (stop) return ret;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// Same search as TermMatcher100.GetRelMatches, but the results go into Relmatches100,
		/// which keeps only the kinds of match found.
		/// </summary>
		protected RelmatchesIF GetRelMatches(RelIF rel,DocSplit ds,int th) {
			RelmatchesIF ret = new Relmatches100();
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
