/*
 * Term-type flag checkbox set with one box per flag in ttsSingle, labelled by getFrdly, combined
 * with bitwise OR and tested with ExCovering.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE;

public class ucCheckFlagsTermType : ucCheckFlagsEnumFlagSet<TermType> {
	public override List<TermType> SingleFlags => ExtTermType.ttsSingle.ToList();
	public ucCheckFlagsTermType() : base(t => t.getFrdly(), (all, b) => all | b, (all, b) => all.ExCovering(b)) { }
}
