/*
 * Accepts a term when the priority selection's Test passes on its Pri value.
 */
namespace Telvinia.Data.Base
{
	public class TrmFilterPri : TrmFilterIF
	{
		public PrioritySelectionIF pri { get; private set; }

		public TrmFilterPri(PrioritySelectionIF pri)
		{
			this.pri = pri;
		}

		public bool TestSrc(TrmIF t) => pri.Test(t.Pri);
	}
}
