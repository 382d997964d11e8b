/*
 * Radio group that chooses whole texts or single words; no option is set here, so Complete and
 * Split can both be false.
 */
namespace Telvinia.UIForms.TE;

public class ucRadioTermCopySplit : ucRadioGrp {
	public ucRadioTermCopySplit() {
		Opts = new() { "Vollst. Texte", "Einzelne Wörter" };
	}
	public bool Complete => Opt == Opts[0];
	public bool Split => Opt == Opts[1];
}
