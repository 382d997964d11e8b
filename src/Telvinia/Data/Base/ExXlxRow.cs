/*
 * Copies the rows and drops the trailing run whose column coli is empty; empty rows before a
 * filled row stay.
 */
using System.Linq;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public static class ExXlxRow {
		public static List<XlxRow> ExFilterRowsPendingEmpty(this List<XlxRow> raw, int coli) {

			var rows = new List<XlxRow>(raw);
			rows.Reverse();

			var c = 0;
			while (c < rows.Count && rows[c].isColEmpty(coli)) c++;

			rows.RemoveRange(0, c); rows.Reverse();
			return rows;
		}
	}
}
