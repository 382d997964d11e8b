using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Fixes the state written by the base to NotEdited.
	/// </summary>
	public class BareEditStateNotEdited : AbstractBareEditState
	{
		public BareEditStateNotEdited()
			: base(EditState.NotEdited)
		{
		}

	}
}
