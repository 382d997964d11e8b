/*
 * Selects priorities with small predicates on an integer. A group passes a value only when every
 * member passes it, so an empty group passes everything. The All singleton passes every value, and
 * the threshold classes compare inclusively against a stored bound.
 */
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public class PrioritySelectionGrp : PrioritySelectionIF
	{
		public PrioritySelectionGrp(params PrioritySelectionIF[] ps) { pris = ps; }
		public PrioritySelectionIF[] pris { get; private set; }
		/// <summary>
		/// Example: a group of GTE(2) and LTE(5) passes 2 through 5 and rejects 1 and 6.
		/// </summary>
		public bool Test(int v) { return pris.All(p=>p.Test(v)); }
	}
	
	public class PrioritySelectionAll : PrioritySelectionIF {
		private PrioritySelectionAll() {}	
		public bool Test(int p) { return true; }
		public static readonly PrioritySelectionAll I = new PrioritySelectionAll();
	}
	
	public abstract class PrioritySelectionTreshhold : PrioritySelectionIF {
		public abstract bool Test(int p); 
		public int Pri { get; private set; }
		public PrioritySelectionTreshhold(int th) { Pri = th; }
	}
	
	public class PrioritySelectionLTE : PrioritySelectionTreshhold {
		public override string ToString() {
			return ExString.exFmt("Priority lte {0} ", Pri);
		}
		public PrioritySelectionLTE(int th) : base(th) {}
		public override bool Test(int p) { return p <= Pri; }
	}
	
	public class PrioritySelectionGTE : PrioritySelectionTreshhold {
		public override string ToString() {
			return ExString.exFmt("Priority gte {0} ", Pri);
		}
		public PrioritySelectionGTE(int th) : base(th) {}
		public override bool Test(int p) { return p >= Pri; }
	}
}
