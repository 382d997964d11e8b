using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Fixes the state written by the base to Question.
	/// </summary>
	public class BareEditStateQuestion : AbstractBareEditState
	{
		public BareEditStateQuestion()
			: base(EditState.Question)
		{
		}

	}
}
