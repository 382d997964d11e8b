/*
 * Helpers on CommonRow that read the original row number and drop trailing rows for which
 * isFirstEmpty is true.
 */
namespace Telvinia.Data.Base {
	using System.Collections.Generic;
	using System.Linq;
	using Telvinia.Component;

	public static class ExCommonRow {
		public static int exOriRow(this CommonRow row) {
			string v = row.prps[RowPrpEnum.oriRowNo];
			// int.Parse throws when the property is not a whole number.
			return int.Parse(v);
		}

		public static List<CommonRow> ExFilterRowsPendingEmpty(List<CommonRow> rows) {
			List<CommonRow> revcl = new List<CommonRow>(rows);
			revcl.Reverse();
			int c = 0;

			while (c < revcl.Count && revcl[c].isFirstEmpty()) {
				c++;
			}

			rows.GetRange(0, c);
			revcl.RemoveRange(0, c);
			revcl.Reverse();
			// Works on a reversed copy, so the input list is left as it was; for example, [A,
			// empty, empty] gives [A].
			return revcl;
		}
	}
}
