/*
 * Holds the culture sets of a terminology: the technical source culture, every available source
 * and target culture, the currently selected subsets and the active pair. The constructor fixes
 * the available lists and turns null into empty lists. setCuls later replaces the selection and
 * the pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public class TermiCuls
	{
		public Cul src { get; private set; }
		public Cul tgt { get; private set; }
		public CulPair culs { get { return new CulPair(src, tgt); } }

		public Cul SrcTech { get; private set; }

		public TermiCuls(Cul tecsrc, List<Cul> asrc, List<Cul> atgt)
		{
			SrcTech = tecsrc;
			allSrcs = asrc ?? new List<Cul>();
			allTgts = atgt ?? new List<Cul>();
			AllAll = new List<Cul>();
			AllAll.AddRange(allSrcs); AllAll.AddRange(allTgts);
		}
		public void setCuls(CulPair dsCul) { setCuls(dsCul, dsCul.Src.exToList(), dsCul.Tgt.exToList()); }
		public void setCuls(CulPair dsCul, List<Cul> ss, List<Cul> st)
		{
			src = dsCul?.Src;
			tgt = dsCul?.Tgt;
			selSrcs = ss;
			selTgts = st;
			// selAll and the selected lists stay null until setCuls runs.
			selAll = selSrcs.Concat(selTgts).ToList();
		}

		public List<Cul> ByLngTgt(Cul c) { return allTgts.Where(p => p.LngID == c.LngID).ToList(); }
		public List<Cul> ByLngSrc(Cul c) { return allSrcs.Where(p => p.LngID == c.LngID).ToList(); }

		public List<Cul> selAll { get; private set; }
		public List<Cul> selSrcs { get; private set; }
		public List<Cul> selTgts { get; private set; }

		public List<Cul> allSrcs { get; private set; }
		public List<Cul> allTgts { get; private set; }
		public List<Cul> AllAll { get; private set; }

		/// <summary>
		/// True only for a single-source, single-target selection equal to the pair; a selection
		/// with two sources never counts as selected.
		/// </summary>
		public bool isSelected(CulPair cp)
		{
			return
				selSrcs != null && selTgts != null &&
				selSrcs.Count == 1 && selTgts.Count == 1 &&
				selSrcs[0].Equals(cp.Src) && selTgts[0].Equals(cp.Tgt);
		}
	}
}
