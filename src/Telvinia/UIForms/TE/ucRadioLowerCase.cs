/*
 * Two-option radio group with Default preselected; LowerCase is true only when Lower is chosen.
 */
namespace Telvinia.UIForms.TE;

public class ucRadioLowerCase : ucRadioGrp {
	public ucRadioLowerCase() {
		Opts = new() { "Default", "Lower" };
		Opt = "Default";
	}
	public bool LowerCase => Opt == "Lower";
}
