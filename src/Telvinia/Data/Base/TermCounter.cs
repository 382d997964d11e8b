/*
 * Counts how often each term of the chosen cultures appears in a data source's texts. It reports
 * per-term counts keyed by term id, a grand total, and how many terms were found at least once.
 * Texts are split into word lists first and can be lowercased together with the terms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia;
using Telvinia.Component;


namespace Telvinia.Data.Base
{
	public class TermCountResult
	{
		public SortedDictionary<Guid, int> Individual  { get; private set; }
		public int TotalCounts  { get; private set; }
		public int FoundTerms  { get; private set; }
		public TermCountResult(SortedDictionary<Guid, int> i = null, int counts = 0, int found = 0)
		{
			Individual = i ?? new SortedDictionary<Guid, int>();
			TotalCounts = counts;
			FoundTerms = found;
		}
	}

	public class TermCounter
	{
		private bool lower { get; }
		public TermCounter(bool lower)
		{
			this.lower = lower;
		}
		public TermCountResult Count(PrgSinkIF ps, DSIF ds, TCIF tc, List<Cul> srcCuls)
		{
			SortedDictionary<Guid, int> Individual = new SortedDictionary<Guid, int>(); int TotalCounts = 0;
			List<List<string>> txto = ds.toRawTxtsSplit(ps);
			txto = lower ? txto.Select(p => new List<string>(p.Select(p2 => p2.ToLower()))).ToList() : txto;
			var trms = tc.TrmsByCul(srcCuls);
			ps.Reset("", trms.Count());
			foreach (var t in trms)
			{
				// The entry is added before the cancellation and language checks, so cancelled or
				// other-language terms still appear with zero. A repeated UID would make Add
				// throw.
				Individual.Add(t.UID, 0);
				if (ps.CancellationPending) break;
				ps.Inc();
				if (!Cul.IsSameLng(t.Cul, ds.CulCol.Src.Eff)) { continue; }
				foreach (var txt in txto)
				{
					// List Contains matches whole elements, and each text adds at most one per
					// term: a text split into pump, valve, pump counts pump once.
					if (txt.Contains(lower ? t.Txt.ToLower() : t.Txt))
					{
						Individual[t.UID]++;
						TotalCounts++;
					}
				}
			}
			int found = Individual.Aggregate(0, (i, p) => p.Value == 0 ? i : i + 1);
			return new TermCountResult(Individual, TotalCounts, found);
		}
	}
}
