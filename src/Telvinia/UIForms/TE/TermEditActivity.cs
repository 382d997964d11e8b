namespace Telvinia.UIForms.TE
{
	/// <summary>What the term editor is busy with: nothing, the filter, a term's properties, or adding a term or relation.</summary>
	public enum TermEditActivity
	{
		NONE,
		Filter,
		EditTrm,
		NewTrmSrc,
		NewTrmTgt,
		NewRel
	}
}
