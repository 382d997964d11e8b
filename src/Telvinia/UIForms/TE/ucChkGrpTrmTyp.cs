/*
 * Term-type flag checkbox set whose boxes are the keys of ExtTermType.posToFrd, labelled by
 * getFrdly, combined with bitwise OR and tested with ExCovering.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE;

public class ucChkGrpTrmTyp : ucCheckFlagsEnumFlagSet<TermType> {
	public override List<TermType> SingleFlags => ExtTermType.posToFrd.Keys.ToList();
	public ucChkGrpTrmTyp() : base(t => t.getFrdly(), (all, b) => all | b, (all, b) => all.ExCovering(b)) { }
}
