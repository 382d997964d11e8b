using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Fixes the state written by the base to Translated.
	/// </summary>
	public class BareEditStateTranslated : AbstractBareEditState
	{
		public BareEditStateTranslated()
			: base(EditState.Translated)
		{
		}

	}
}
