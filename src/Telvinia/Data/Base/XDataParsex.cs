/*
 * Groups one cell per culture into a row; RowAbs carries no members.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public abstract class RowAbs {
		protected RowAbs() { }
	}
	public class XBraberixRow {
		public XBraberixRow() {
			Clls = new Dictionary<Cul, XBraberixCellData>();
		}

		public bool ContainsCul(Cul cul) => Clls.ContainsKey(cul);
		/// <summary>
		/// Adding a culture that is already present throws, so check with ContainsCul first.
		/// </summary>
		public void Add(Cul cul, XBraberixCellData cll) => Clls.Add(cul, cll);
		public XBraberixCellData this[Cul cul] => Clls[cul];


		private Dictionary<Cul, XBraberixCellData> Clls { get; set; }
	}
}
