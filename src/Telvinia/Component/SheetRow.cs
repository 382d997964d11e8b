/*
 * Sheet and row position that sorts by sheet first, then by row, and prints as "sheet:row".
 */
using System;

namespace Telvinia.Component
{
	public class SheetRow : IComparable<SheetRow>
	{

		public SheetRow() {}

		public SheetRow(int sheet, int row)
		{
			this.sheet = sheet;
			this.row = row;
		}

		public override string ToString()
		{
			return ExString.exFmt("{0}:{1}", sheet, row);
		}

		public int CompareTo(SheetRow other)
		{
			// Null sorts before any instance. For example, (1,9) precedes (2,0) because the sheets
			// differ.
			if (other == null) return 1;
			var c = sheet.CompareTo(other.sheet);
			return c != 0 ? c : row.CompareTo(other.row);
		}

		public int row { get; protected set; }

		public int sheet { get; protected set; }
	}
}
