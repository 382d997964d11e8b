/*
 * A table of compression rows, where each row reaches its TrnID through the MiscInfo object stored
 * in its misc column.
 */
namespace Telvinia.Data.Base {
	using System.Collections.Generic;

	public class ComprTbl : DataTbl<ComprTbl, ComprRow> {
		public ComprTbl(IEnumerable<string> cols, IEnumerable<ComprRow> rows) : base(cols, rows) {

		}
	}

	public class ComprRow : DataRowItemArray<ComprRow, ComprTbl> {
		public ComprRow(IEnumerable<object> os) : base(os) {

		}

		protected override List<object> getOS() {
			throw new System.NotSupportedException();
		}

		public MiscInfo getMsc() {
			// This returns null when the misc cell holds no MiscInfo, and then the TrnID accessors
			// below throw.
			return this["misc"] as MiscInfo;
		}

		public object getTrnID() {
			return getMsc().TrnID;
		}

		public void setTrnID(object v) {
			getMsc().TrnID = v;
		}

		public T getTrnIDT<T>() {
			return (T)getTrnID();
		}

		public int getTrnIDInt() {
			// The unboxing works only when the stored value is a boxed int.
			return getTrnIDT<int>();
		}
	}
}
