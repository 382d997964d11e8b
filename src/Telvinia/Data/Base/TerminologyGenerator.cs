/*
 * Fills a terminology with source and target terms generated from text pairs. Without splitting,
 * each pair becomes one relation holding its source and target text. With splitting,
 * GenerateTerminology first builds word lists, an allocation and associations. Its secured
 * associations are then added, and each remaining source word is matched to its best-scoring
 * target words.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Telvinia;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.Data.Base
{
	public class TerminologyGenerator
	{
		public CulPair Culs { get; private set; }
		private TCIF TC { get { return termi?.TC; } }
		private TerminologyIF termi { get; set; }
		private readonly GenerateTerminology gt = new GenerateTerminology();
		public TerminologyGenerator(CulPair cp, TerminologyIF tw) { Culs = cp; termi = tw; }
		
		private void AddTrms(PrgSinkIF ps, List<TxtPair> txts) {
			foreach (var t in txts) {
				var src = termi.AddTrm(t.Src, Culs.Src);
				termi.AddTrm(t.Tgt, Culs.Tgt, TC.TrmToRel(src));
			}
		}
		
		private void gtFill(PrgSinkIF ps, List<TxtPair> txts) {
			ps.Reset("Filling Word lists", txts.Count);
			foreach (var t in txts) { gt.fuelleWoerterlisten(t); ps.Inc(); }
			gt.fillAllocation();
			ps.Reset("Filling Asso", txts.Count);
			foreach (var t in txts) { gt.fuelleZuordnung(t); ps.Inc(); }
		}
		
		public void TrmGen(PrgSinkIF ps, bool split, List<TxtPair> tps)
		{
			if (!split) { AddTrms(ps, tps); return; }
			
			gtFill(ps, tps);
			ps.Reset("Importing Secured asscociations", gt.SichereZuordnungen.Count());
			foreach (var p in gt.SichereZuordnungen) {
				// Cancelling returns at once and keeps the terms already added.
				ps.Inc(); if (ps.CancellationPending) { return; }
				var src = termi.AddTrm(p.Key,   Culs.Src);
				termi.AddTrm  (p.Value, Culs.Tgt, TC.TrmToRel(src));
			}
			ps.Reset("Matching and Importing Words", gt.Quellwoerter.Count);
			for (int x = 0; x < gt.Quellwoerter.Count; x++)
			{
				ps.Inc(); if (ps.CancellationPending) { return; }
				double max = 0;
				bool firstStar = false;
				for (int y = 0; y < gt.Zielwoerter.Count; y++) {
					// A score of -1 anywhere in the source word's column sets firstStar, so the
					// word is skipped entirely.
					if (gt.Zuordnung[y, x] == -1) { firstStar = true; }
					if (!firstStar)
						if (gt.Zuordnung[y, x] > max)
							max = gt.Zuordnung[y, x];
				}
				if (!firstStar && max > 0)
				{
					var src = termi.AddTrm(gt.Quellwoerter[x], Culs.Src);
					for (int y = 0; y < gt.Zielwoerter.Count; y++) {
						// Ties are kept: with scores 0.2, 0.5 and 0.5, the source word joins the
						// last two target words in one relation.
						if (gt.Zuordnung[y, x] >= max) {
							termi.AddTrm(gt.Zielwoerter[y], Culs.Tgt, TC.TrmToRel(src));
						}
					}
				}
			}
		}
	}
}
