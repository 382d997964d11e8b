/*
 * Part-of-speech flag checkbox set with one box per key of posToFrd, labelled by toFrdly, combined
 * with bitwise OR and tested with Covers.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE;

public class ucCheckFlagsPOS : ucCheckFlagsEnumFlagSet<PartOfSpeech> {
	public override List<PartOfSpeech> SingleFlags => ExtPartOfSpeech.posToFrd.Keys.ToList();
	public ucCheckFlagsPOS() : base(ExtPartOfSpeech.toFrdly, (all, b) => all | b, ExtPartOfSpeech.Covers) { }
}
