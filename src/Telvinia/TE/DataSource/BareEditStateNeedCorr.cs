using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Fixes the state written by the base to NeedsCorrection.
	/// </summary>
	public class BareEditStateNeedCorr : AbstractBareEditState
	{
		public BareEditStateNeedCorr()
			: base(EditState.NeedsCorrection)
		{
		}

	}
}
