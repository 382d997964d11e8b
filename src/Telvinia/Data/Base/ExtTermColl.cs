/*
 * Extension methods that turn a TCIF's relations into per-culture tables of term text. buildCell
 * gathers the Txt of one relation's terms in one culture, and buildCell2 and
 * getCultureGroupedString join such lists with CRLF. getCultureGroupedList builds one row per
 * relation: the source column first, then the target columns in the order given, with rows sorted
 * by the first source text. The getPermutatedMatches methods pair each source term with each
 * target term inside a relation, keyed by RelID. getData3dic builds a similar table keyed by the
 * RelID string.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Telvinia.Data.Base
{
	public static class ExtTermColl
	{	
		public static List<string> buildCell(this TCIF tc, Guid relid, Cul c)
		{
			RelIF rif = tc.idToRel(relid);
			List<string> list = new List<string>();
			// When the relation has no term in culture c, the list comes back empty rather than
			// null.
			if (rif.ContainsCul(c))
			{
				foreach (TrmIF item in rif.TrmsByCul(c))
				{
					list.Add(item.Txt);
				}
				return list;
			}
			return list;
		}
		public static string buildCell2(this TCIF tc, Guid relid, Cul c)
		{
			return ExString.exJoin("\r\n", tc.buildCell(relid, c));
		}
		public static IEnumerable<KeyValuePair<Guid, List<List<string>>>> getCultureGroupedList(this TCIF tc, Cul src, List<Cul> tgts)
		{
			List<KeyValuePair<Guid, List<List<string>>>> tvals = new List<KeyValuePair<Guid, List<List<string>>>>();
			foreach (RelIF rif in tc.Rels)
			{
				tvals.Add(new KeyValuePair<Guid, List<List<string>>>(rif.RelID, new List<List<string>>()));
				// KeyValuePair is a struct, but Value holds a reference to the list, so adding
				// through Last() fills the row already stored in tvals.
				tvals.Last<KeyValuePair<Guid, List<List<string>>>>().Value.Add(tc.buildCell(rif.RelID, src));
				foreach (Cul c in tgts)
				{
					tvals.Last<KeyValuePair<Guid, List<List<string>>>>().Value.Add(tc.buildCell(rif.RelID, c));
				}
			}
			// An empty source cell sorts as null, and string.Compare puts null before any string,
			// so relations with no source term come first.
			tvals.Sort(new ExtTermColl.TermSorterByFirstTxt());
			return tvals;
		}
		public static IEnumerable<KeyValuePair<Guid, List<string>>> getCultureGroupedString(this TCIF tc, Cul src, List<Cul> tgts)
		{
			return (from p in tc.getCultureGroupedList(src, tgts)
				   select new KeyValuePair<Guid, List<string>>(p.Key, (from p2 in p.Value
																	   select ExString.exJoin("\r\n", p2)).ToList<string>())).ToList<KeyValuePair<Guid, List<string>>>();
		}
		public static SortedDictionary<Guid, List<KeyValuePair<string, string>>> getPermutatedMatchesByRel(this TCIF tc, Cul src, Cul tgt, Action a)
		{
			// SortedDictionary orders relations by Guid, so getPermutatedMatches flattens them in
			// Guid order, not in Rels order.
			SortedDictionary<Guid, List<KeyValuePair<string, string>>> pairsByRel = new SortedDictionary<Guid, List<KeyValuePair<string, string>>>();
			foreach (RelIF rif in tc.Rels)
			{
				pairsByRel.Add(rif.RelID, new List<KeyValuePair<string, string>>());
				List<TrmIF> tgtTrms = new List<TrmIF>();
				List<TrmIF> srcTrms = new List<TrmIF>();
				foreach (TrmIF trmIF in rif.Trms)
				{
					// Only terms with isAbbOrTerm set become candidates for pairing.
					if (trmIF.isAbbOrTerm)
					{
						// The target check runs first. If src equals tgt, every term goes to
						// tgtTrms, srcTrms stays empty, and the relation gets no pairs.
						if (trmIF.Cul.Equals(tgt))
						{
							tgtTrms.Add(trmIF);
						}
						else if (trmIF.Cul.Equals(src))
						{
							srcTrms.Add(trmIF);
						}
					}
				}
				// This is a cross product: 2 source and 3 target terms give 6 pairs, while a
				// relation with no source or no target terms keeps an empty list.
				foreach (TrmIF srcTrm in srcTrms)
				{
					foreach (TrmIF tgtTrm in tgtTrms)
					{
						if (!srcTrm.Cul.Equals(tgtTrm.Cul))
						{
							pairsByRel[rif.RelID].Add(new KeyValuePair<string, string>(srcTrm.Txt, tgtTrm.Txt));
						}
					}
				}
			}
			return pairsByRel;
		}
		public static SortedDictionary<Guid, List<TrmPair>> getPermutatedMatchesByRelv2(this TCIF tc, Cul src, Cul tgt, Action a)
		{
			SortedDictionary<Guid, List<TrmPair>> pairsByRel = new SortedDictionary<Guid, List<TrmPair>>();
			foreach (RelIF rif in tc.Rels)
			{
				pairsByRel.Add(rif.RelID, new List<TrmPair>());
				List<TrmIF> tgtTrms = new List<TrmIF>();
				List<TrmIF> srcTrms = new List<TrmIF>();
				foreach (TrmIF trmIF in rif.Trms)
				{
					if (trmIF.isAbbOrTerm)
					{
						if (trmIF.Cul.Equals(tgt))
						{
							tgtTrms.Add(trmIF);
						}
						else if (trmIF.Cul.Equals(src))
						{
							srcTrms.Add(trmIF);
						}
					}
				}
				foreach (TrmIF srcTrm in srcTrms)
				{
					foreach (TrmIF tgtTrm in tgtTrms)
					{
						if (!srcTrm.Cul.Equals(tgtTrm.Cul))
						{
							// This does the same work as getPermutatedMatchesByRel but keeps the
							// TrmIF objects instead of only their text.
							pairsByRel[rif.RelID].Add(new TrmPair(srcTrm, tgtTrm));
						}
					}
				}
			}
			return pairsByRel;
		}
		public static List<KeyValuePair<string, string>> getPermutatedMatches(this TCIF tc, Cul src, Cul tgt, Action a)
		{
			SortedDictionary<Guid, List<KeyValuePair<string, string>>> permutatedMatchesByRel = tc.getPermutatedMatchesByRel(src, tgt, a);
			List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
			foreach (Guid key in permutatedMatchesByRel.Keys)
			{
				foreach (KeyValuePair<string, string> item in permutatedMatchesByRel[key])
				{
					pairs.Add(item);
				}
			}
			return pairs;
		}
		private static Dictionary<string, List<List<List<string>>>> getData3dic(this TCIF tc, Cul src, List<Cul> tgts)
		{
			Dictionary<string, List<List<List<string>>>> dictionary = new Dictionary<string, List<List<List<string>>>>();
			foreach (RelIF rif in tc.Rels)
			{
				List<List<List<string>>> list = new List<List<List<string>>>();
				bool noTgtTrms = true;
				foreach (Cul cul in tgts)
				{
					if (rif.ContainsCul(cul))
					{
						list.Add((from p in rif.TrmsByCul(cul)
								  select p.Txt.exToList<string>()).ToList<List<string>>());
						noTgtTrms = false;
					}
					else
					{
						list.Add(new List<List<string>>());
					}
				}
				// A relation is kept only if at least one target culture has terms, so relations
				// that only have source terms are dropped.
				if (!noTgtTrms)
				{
					dictionary.Add(rif.RelID.ToString(), list);
					// The source column goes in at index 0 after the Add. Because it is the same
					// list reference, the stored entry becomes [src, tgt1, tgt2…].
					list.Insert(0, (from p in rif.TrmsByCul(src)
									select p.Txt.exToList<string>()).ToList<List<string>>());
				}
			}
			return dictionary;
		}
		public class TermSorterByFirstTxt : IComparer<KeyValuePair<Guid, List<List<string>>>>
		{
			public int Compare(KeyValuePair<Guid, List<List<string>>> x, KeyValuePair<Guid, List<List<string>>> y)
			{
				// An empty first column yields null, which the comparison then places first.
				string a = x.Value[0].Count > 0 ? x.Value[0][0] : null;
				string b = y.Value[0].Count > 0 ? y.Value[0][0] : null;
				return string.Compare(a, b);
			}
		}
		public class TermSorterByFirstTxt2 : IComparer<KeyValuePair<Guid, List<string>>>
		{
			public int Compare(KeyValuePair<Guid, List<string>> x, KeyValuePair<Guid, List<string>> y)
			{
				// This uses a culture-sensitive CompareTo on the first joined cell and needs
				// Value[0] to be non-null.
				return x.Value[0].CompareTo(y.Value[0]);
			}
		}
	}
}
