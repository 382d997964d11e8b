/*
 * Match collection that keeps only totals: each Add counts the match, marks it traced and raises
 * PrcMax to the highest percent seen. Index, length and type are discarded, and the per-percent
 * queries throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
	class TermMatchColl2V2:TermMatchColl2Base {
		public TermMatchColl2V2(TrmIF tb)
			: base(tb) {
		}
		public override void Add(int ind,int len,int prc,WordMatchPosType wpit) {
			MatchCnt++;
			hasMatchTraced=true;
         if (prc>PrcMax) PrcMax=prc;
		}

		public override int PrcCnt { get { throw new NotSupportedException(); } }
		public override IEnumerable<int> Prcs { get { throw new NotSupportedException(); } }
		public override IEnumerable<TermMatchColl1IF> Matchs { get { throw new NotSupportedException(); } }
	}
}
