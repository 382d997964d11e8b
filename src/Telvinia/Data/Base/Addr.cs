/*
 * Represents one spreadsheet cell as a sheet-and-row key plus a separate column number, built
 * either from numbers or from a cell reference string; the comparer orders cells by key first,
 * then by column.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public class XlxAddr: XlxRngBase {
		static readonly Regex rxLets = new Regex("[A-Z]+");
		static readonly Regex rxNums = new Regex("[0-9]+");
		public XlxAddr(int sheet, int col, int row, bool colzero = false): this(new XlxKey(sheet, row), col, colzero) { }

		/// <summary>
		/// The first run of digits becomes the row and the first run of uppercase letters the
		/// column, so "AB12" gives row 12; with no digits int.Parse throws.
		/// </summary>
		public XlxAddr(int sheet, string cell, bool colzero = false) : this(new XlxKey(sheet, int.Parse(rxNums.Match(cell).Value)), rxLets.Match(cell).Value, colzero) { }
		public XlxAddr(XlxKey k, string col, bool colzero = false) : this(k, col.toColNo(), colzero) { }
		public XlxAddr(XlxKey k, int col, bool colzero = false) {
			this.k = k;
			// With colzero the column is stored one lower, so 3 becomes 2.
			this.col = colzero ? col - 1 : col;
		}
		public override List<XlxAddr> All => this.exToList();
		public XlxKey k { get; protected set; }
		public override int sheet => k.sheet;
		public int row => k.row;
		public int col { get; protected set; }
		/// <summary>
		/// Offsets are added to the stored values with colzero off, e.g. column 3, row 5 plus (1,
		/// 2) gives column 4, row 7.
		/// </summary>
		public XlxAddr Add(int col, int row) => new XlxAddr(sheet, this.col + col, this.row + row, false);
		public override string ToString() => "{{ S{0}|C{1}|R{2} }}".exFmt(sheet, col, row);
	}

	public class BelnerenXlxAddr : BelnerenAbsInvertibleCls<XlxAddr> {
		readonly BelnerenXlxKey cmpk;
		public BelnerenXlxAddr():base(true){ cmpk = new BelnerenXlxKey(); }
		public int belnerenKey(XlxAddr x, XlxAddr y) => cmpk.Compare(x.k, y.k);
		public int belnerenCol(XlxAddr x, XlxAddr y) => x.col.CompareTo(y.col);

		public override int belneren(XlxAddr x, XlxAddr y) {
			return belnerenPrp(x, y, belnerenKey, belnerenCol);
		}
	}
}
