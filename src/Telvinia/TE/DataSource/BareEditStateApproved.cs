using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Fixes the state written by the base to Approved.
	/// </summary>
	public class BareEditStateApproved : AbstractBareEditState
	{
		public BareEditStateApproved()
			: base(EditState.Approved)
		{
		}

	}
}
