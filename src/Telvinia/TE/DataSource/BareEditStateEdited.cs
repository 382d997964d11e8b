using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Fixes the state written by the base to Edited.
	/// </summary>
	public class BareEditStateEdited : AbstractBareEditState
	{

		public BareEditStateEdited()
			: base(EditState.Edited)
		{
		}

	}
}
