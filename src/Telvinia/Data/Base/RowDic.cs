/*
 * Row property dictionary kept in key order, with helpers that parse a property as an int. A
 * missing key or a non-numeric value makes them throw.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public static class exRowDic
	{
		public static int getInt(this RowDic dic, RowPrpEnum e) => int.Parse(dic[e]);
		public static int getInt(this CommonRow row, RowPrpEnum e) => int.Parse(row.prps[e]);
	}

	public class RowDic : SortedDictionary<RowPrpEnum, string>
	{
		public static RowDic FromRowID(string id)
		{
			// The new dictionary holds only the rowid entry.
			return new RowDic(new Dictionary<RowPrpEnum, string>() { { RowPrpEnum.rowid, id } });
		}

		public RowDic() :base()
		{
		}

		public RowDic(IEnumerable<(RowPrpEnum, string)> kvps)
		{
			// Add rejects a key given twice.
			kvps.exForEach(p => Add(p.Item1, p.Item2));
		}
		public RowDic(IDictionary<RowPrpEnum, string> dic) : base(dic)
		{
		}
	}
}
