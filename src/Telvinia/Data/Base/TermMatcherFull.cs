/*
 * Collects term match pairs for one segment pair: each relation in tc is searched in the source
 * segment, and only if that finds matches is the target searched too, both through GetRelMatches.
 */
namespace Telvinia.Data.Base
{
	public class TermMatcherFull : TermMatcherAbs
	{
		/// <summary>
		///     TrmObjeでのマッチの利用のコンストラクタ。
		/// </summary>
		public TermMatcherFull(TCIF tc, ThreshholdPair thp) : this(tc, PrioritySelectionAll.I, thp)
		{
		}

		/// <summary>
		/// TermOpts.ForFilter serves as the threshold pair for both sides.
		/// </summary>
		public TermMatcherFull(TCIF tc, PrioritySelectionIF pri) : this(tc, pri, TermOpts.ForFilter)
		{
		}

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		/// <param name="tc">TCIF</param>
		/// <param name="pri">使用する優先度</param>
		/// <param name="thp">類似度として使う値のしきい値</param>
		public TermMatcherFull(TCIF tc, PrioritySelectionIF pri, ThreshholdPair thp) : base(tc, pri, thp)
		{
		}

		public override RelMatchCollIF getAllMatches(DocSplitPair dsp)
		{
			RelMatchCollIF ret = new RelMatchColl(dsp);
			foreach (RelIF prl in tc.Rels)
			{
				RelmatchesIF xs = GetRelMatches(prl, dsp.Src, thp.Src);
				// Relations with no source matches are skipped, so no target search is run for
				// them.
				if (xs.hasNrmMatches)
				{
					ret.Add(new RelMatchPair(prl, xs, GetRelMatches(prl, dsp.Tgt, thp.Tgt)));
				}
			}
			return ret;
		}

		/// <summary>
		///     relの各TrmListからTrmFullの検索を実行する。thによってフィルターされる。
		///     thにdefault値を使うならthp.Srcかthp.Tgtを使用する。
		/// </summary>
		protected override RelmatchesIF GetRelMatches(RelIF rel, DocSplit ds, int th)
		{
			RelmatchesIF xs = new RelmatchesScaled();
			// Matches from every culture mapped from the segment's language go into one
			// collection.
			foreach (Cul cl in rel.LngToCul(ds.tc.cul))
			{
				foreach (TrmIF trm in rel.TrmsByLng(cl))
				{
					if (pri.Test(trm.Pri))
					{
						TermMatchColl2IF match = WordMatcher.SearchMatches(trm, ds, th);
						// Terms whose search yields no result are dropped, so an empty collection
						// means nothing passed priority and threshold.
						if (match.hasMatchCalced)
						{
							xs.Add(match);
						}
					}
				}
			}
			return xs;
		}
	}
}
