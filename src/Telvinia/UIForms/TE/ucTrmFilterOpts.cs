/*
 * Stacks terminology filter options in a wrap panel: optional term type checks, a priority
 * spinner, target culture checks seeded from culs, and a ucBtnsOKCancel row. Each property reads
 * its control anew on every call.
 */
using System.Collections.Generic;

using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
	using Ctrl = System.Windows.Forms.Control;
	public class ucTrmFilterOpts : ucWrapPanel
	{
		private readonly TermiCuls culs;
		private readonly ucSpinnerIntPrc nmThrshhld;
		private readonly ucChkGrpTrmPckCuls ucCuls;
		private readonly ucChkGrpTrmTyp ucTyps;
		public ucTrmFilterOpts(TermiCuls culs, bool opts = false)
			: base(false)
		{
			this.culs = culs;
			var cList = new List<Ctrl>();
			// ucTyps exists only when opts is true, so Typs, revNons and revNorms need opts.
			if (opts) { cList.AddRange(new Ctrl[] { new ucLabelSecHead("Termtypen:") { Name = "lblTypes" }, ucTyps = new ucChkGrpTrmTyp { Name = nameof(ucTyps) } }); }
			cList.AddRange(new Ctrl[]
			{
				new ucLabelSecHead("Optionen:") { Name = "lblOptions" },
				nmThrshhld = new ucSpinnerIntPrc("Minimale Priorität", false, true) { Name = nameof(nmThrshhld) },
				new ucLabelSecHead("Verwendete Sprachen:") { Name = "lblUsedCuls" },
				ucCuls = new ucChkGrpTrmPckCuls(false) {Name = "ckCaseSens", Items = culs.allTgts, Selection = culs.selTgts},
				new ucBtnsOKCancel() });
			lo.Wrap(cList.ToArray());
		}
		public List<TermType> Typs => ucTyps.Selection;
		public bool revNons => Typs.Contains(TermType.NotTerm);
		public bool revNorms => Typs.Contains(TermType.Term) || Typs.Contains(TermType.Abbreviation);
		public PrioritySelectionIF MinPri => new PrioritySelectionGTE(nmThrshhld.ValInt);
		public List<Cul> TgtCuls => ucCuls.Selection;
	}
}
