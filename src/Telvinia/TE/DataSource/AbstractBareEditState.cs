/*
 * Puts one row's target edit state to the value fixed by the subclass constructor. States are
 * compared by their string form, and the row is written only when they differ.
 */
using System.Data;


using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Set the assigned editstate
	/// </summary>
	public abstract class AbstractBareEditState : AbsBareOpDelegate
	{
		public EditState EditState { get; protected set; }

		public AbstractBareEditState(EditState editstate)
		{
			this.EditState = editstate;
		}

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			string current = row.getES(paraCB.Callback.Session.DS.EffCuls.Tgt).ToString();
			if (current.Equals(EditState.ToString()))
			{
				// no changes
			}
			else
			{
				row.setES(paraCB.Callback.Session.DS.EffCuls.Tgt, EditState);
			}
		}
	}
}
