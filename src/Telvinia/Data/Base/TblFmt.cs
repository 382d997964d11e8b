/*
 * Describes a spreadsheet layout: rows to skip, and the columns for check, key and name, or one
 * combined column. It builds Intouch row keys from a row and converts the layout to and from JSON.
 * A negative ColComb selects separate key and name columns; otherwise the combined column is used.
 */
using Telvinia.Component;
using System;
using System.Linq;

namespace Telvinia.Data.Base
{
	public class TblFmt
	{
		public const int INVALID = -1;

		public int ColComb = -1;
		public int Header = 1;
		public int SPARSE = 1;
		public int COLCHECK = 2;
		public int COLIMGNo;
		public int COLIMGName = 1;

		/// <summary>
		/// Parameters map to fields as follows: rowIgn to SPARSE, colKey to COLIMGNo, colChk to
		/// COLCHECK, ColFrd to COLIMGName, and colComb to ColComb. Header keeps its default of 1.
		/// </summary>
		public TblFmt(int rowIgn, int colKey, int colChk, int ColFrd, int colComb)
		{
			SPARSE = rowIgn;
			COLIMGNo = colKey;
			COLCHECK = colChk;
			COLIMGName = ColFrd;
			ColComb = colComb;
		}
		public static string RowKeyJCATIA(XlxRow r) => r.getStr(2);
		public string RowToKeyIntouch(XlxRow r)
		{
			// With the combined column, the first five characters are parsed as a number and
			// padded to five digits. For example, "00042 Pump" gives 42 and then "win00042". Fewer
			// than five characters, or a non-number, throws.
			return ColComb < 0 ? getImgNoDedi(r.getStr(COLIMGNo + 1)) : getImgNoComb(r.getStr(ColComb));
		}
		string getImgNoComb(string cell) => getImgNo(int.Parse(cell.Substring(0, 5)));
		string getImgNoDedi(string cell)
		{
			// This is reached only when ColComb < 0, where SplitKey is true, so the key is the
			// trimmed cell text.
			return SplitKey ? cell.Trim() : getImgNo(int.Parse(cell));
		}

		string getImgNo(int i) => $"win{i.ToString("D5")}";

		public static JObj ToJson(TblFmt d)
		{
			JObj r = new JObj();
			r.Add("RowsIgnored", d.SPARSE);
			r.Add("ColumnCheck", d.COLCHECK);
			// A negative Header leaves RowHead out, which FromJson reads back as -1.
			if (d.Header > -1)
				r.Add("RowHead", d.Header);

			if (d.SplitKey)
			{
				r.Add("ColumnID", d.COLIMGNo);
				r.Add("ColumnFriendly", d.COLIMGName);
			}
			else
				r.Add("ColumnCombined", d.ColComb);
			return r;
		}
		public static TblFmt FromJson(J j)
		{
			JObj o = j as JObj;
			// Missing fields default to 0 for RowsIgnored and -1 for the rest. A missing
			// ColumnCombined therefore means separate key and name columns.
			TblFmt r = new TblFmt(o.getIntOrSubs("RowsIgnored", 0), o.getIntOrSubs("ColumnID", -1), o.getIntOrSubs("ColumnCheck", -1), o.getIntOrSubs("ColumnFriendly", -1), o.getIntOrSubs("ColumnCombined", -1));
			r.Header = o.getIntOrSubs("RowHead", -1);
			return r;
		}

		/// <summary>
		/// The highest column index among check, name and key; ColComb is not included.
		/// </summary>
		public int max => ExMath.Max(new int[] { COLCHECK, COLIMGName, COLIMGNo });
		public bool SplitKey => ColComb < 0;
		/// <summary>
		/// int.MinValue makes SplitKey true, so the key comes from column 0 + 1, the name from
		/// column 1 and the check from column 2.
		/// </summary>
		public static TblFmt DEFAULT = new TblFmt(0, 0, 2, 1, int.MinValue);
	}
}
