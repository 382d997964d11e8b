using System.Linq;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public static class ExXlxRow {
		public static List<XlxRow> ExFilterRowsPendingEmpty(this List<XlxRow> raw, int coli) {

			var dc2 = new List<XlxRow>(raw);
			dc2.Reverse();

			var c = 0;
			while (c < dc2.Count && dc2[c].isColEmpty(coli)) c++;

			dc2.RemoveRange(0, c); dc2.Reverse();
			return dc2;
		}
	}
}
