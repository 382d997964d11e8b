using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
	/// <summary>Duplicates of a raw TM: units with the same source text and content type.</summary>
	public static class ExTMRawCache {
		/// <summary>The units grouped by source text and content type, only groups of more than one unit.</summary>
		public static Dictionary<string, Dictionary<TEContentType, List<TUIF>>> getDupsGrouped(TMRawCacheIF tm, Cul src) {
			var r = new Dictionary<string, Dictionary<TEContentType, List<TUIF>>>();
			foreach (var g in tm.Rows.Where(p => p.hasCul(src)).GroupBy(p => (p[src].txt, p.ct)).Where(g => g.Count() > 1)) {
				if (!r.ContainsKey(g.Key.txt))
					r.Add(g.Key.txt, new Dictionary<TEContentType, List<TUIF>>());
				r[g.Key.txt].Add(g.Key.ct, g.ToList());
			}
			return r;
		}

		public static List<TUIF> getDupsList(TMRawCacheIF tm, Cul src) =>
			getDupsGrouped(tm, src).Values.SelectMany(p => p.Values).SelectMany(p => p).ToList();

		/// <summary>Each source text and content type once: the unit changed last.</summary>
		public static List<TUIF> FilterRows(TMRawCacheIF tm) {
			var l = tm.Rows.ToList();
			l.Sort(BelnerenTUIFBySrctxtascChddsc.I);
			return l.GroupBy(p => (p.TxtPair.Src, p.ct)).Select(g => g.First()).ToList();
		}
	}
}
