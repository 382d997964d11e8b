/*
 * Indexes terms by UID and, in parallel, by term type, then culture, then UID. AddTrm2 files a
 * term under each type in ExtTermType.tts that ExCovering reports as covering the term's own type,
 * so the All and matchable views are read from the same nested map. Lookups by culture or language
 * return an empty result for a culture with no terms rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Telvinia.Data.Base
{
	public class TrmAggBase
	{
		readonly SortedDictionary<Guid, TrmIF> keyToTrm =
			new SortedDictionary<Guid, TrmIF>();
		public TrmAggBase()
		{
			// Each type in ExtTermType.tts gets an empty culture map up front, so lookups by those
			// types can index the outer dictionary directly.
			typToCulToIdToTerms = new SortedDictionary<TermType, SortedDictionary<Cul, SortedDictionary<Guid, TrmIF>>>();
			foreach (var t in ExtTermType.tts)
				typToCulToIdToTerms.Add(t, new SortedDictionary<Cul, SortedDictionary<Guid, TrmIF>>());
		}
		private SortedDictionary<TermType, SortedDictionary<Cul, SortedDictionary<Guid, TrmIF>>> typToCulToIdToTerms { get; set; }

		protected SortedDictionary<Cul, SortedDictionary<Guid, TrmIF>> allCulToIdToTerms =>
			typToCulToIdToTerms[TermType.All];
		protected SortedDictionary<Cul, SortedDictionary<Guid, TrmIF>> matchableCulToIdToTerms =>
			typToCulToIdToTerms[TermType.matchable];

		public int CntTrm => keyToTrm.Count;
		public IEnumerable<TrmIF> Trms => keyToTrm.Values;
		/// <summary>
		/// Throws KeyNotFoundException for an unknown UID; use ContainsTrmID first when that is
		/// possible.
		/// </summary>
		public TrmIF getTrm(Guid uid) => keyToTrm[uid];
        public bool ContainsTrm(TrmIF trm) => ContainsTrmID(trm.UID);
        public bool ContainsTrmID(Guid uid) => keyToTrm.ContainsKey(uid);
		/// <summary>
		/// A UID that is already present makes the first Add throw before the type index is
		/// touched.
		/// </summary>
		protected void AddTrm2(TrmIF trm)
		{
			keyToTrm.Add(trm.UID,trm);
			foreach (var e in ExtTermType.tts)
			{
				if (ExtTermType.ExCovering(e, trm.Typ))
				{
					var ctc = typToCulToIdToTerms[e];
					// The per-culture map is created the first time a term of that culture is
					// filed under this type.
					if(!ctc.ContainsKey(trm.Cul))
						ctc.Add(trm.Cul, new SortedDictionary<Guid, TrmIF>());
					ctc[trm.Cul].Add(trm.UID, trm);
				}
			}
		}
		/// <summary>
		/// Removal tolerates a term that is not indexed under a type. An emptied culture map is
		/// left in place, so Culs can still list a culture whose terms were all removed.
		/// </summary>
		protected void RemTrm2(TrmIF trm)
		{
			keyToTrm.Remove(trm.UID);
			foreach (var e in ExtTermType.tts)
			{
				if (typToCulToIdToTerms[e].ContainsKey(trm.Cul) &&
				    typToCulToIdToTerms[e][trm.Cul].ContainsKey(trm.UID))
					typToCulToIdToTerms[e][trm.Cul].Remove(trm.UID);
			}
		}

        public IEnumerable<TrmIF> TrmsByCulTyp(Cul c, TermType tt) => !typToCulToIdToTerms[tt].ContainsKey(c)
            ? new List<TrmIF>()
            : typToCulToIdToTerms[tt][c].Values;

		/// <summary>
		/// Matches by LngID, so it yields every stored culture with the same LngID as c, including
		/// c itself if it is stored.
		/// </summary>
		public List<Cul> LngToCul(Cul c) => Culs.Where(p => p.LngID == c.LngID).ToList();

		public IEnumerable<TrmIF> TrmsByLngTyp(Cul c, TermType tt) => TrmsByCulTyp(LngToCul(c), tt);

		public List<TrmIF> TrmsByCulTyp(List<Cul> cs, TermType tt)
		{
			var l = new List<TrmIF>();
			foreach (var c in cs)
				if (typToCulToIdToTerms[tt].ContainsKey(c))
					l.AddRange(typToCulToIdToTerms[tt][c].Values);
			return l;
		}
		public IEnumerable<Cul> Culs => typToCulToIdToTerms[TermType.All].Keys;

		public IEnumerable<TrmIF> TrmsByCul(Cul cul) => TrmsByCulTyp(cul, TermType.All);

		public IEnumerable<TrmIF> TrmsByLng(Cul cul) => TrmsByLngTyp(cul, TermType.All);
		public IEnumerable<TrmIF> TrmsByCul(List<Cul> cul) => TrmsByCulTyp(cul, TermType.All);
	}
}
