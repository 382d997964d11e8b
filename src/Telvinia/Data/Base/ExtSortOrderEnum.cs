using System.Windows.Forms;

namespace Telvinia.Data.Base {
	/// <summary>
	/// Converts SortOrderEnum to and from WinForms SortOrder by casting, and steps through the
	/// cycle None, Ascending, Descending, None.
	/// </summary>
	public static class ExtSortOrderEnum {
		public static SortOrder toWF(this SortOrderEnum s) {
			// The cast keeps the numeric value, so both enums must number their members the same.
			return (SortOrder)s;
		}
		public static SortOrderEnum fromWF(this SortOrder s) {
			return (SortOrderEnum)s;
		}
		public static SortOrderEnum Next(this SortOrderEnum srtdir) {
			switch (srtdir) {
				case SortOrderEnum.None: return SortOrderEnum.Ascending;
				case SortOrderEnum.Ascending: return SortOrderEnum.Descending;
				case SortOrderEnum.Descending: return SortOrderEnum.None;
			}
			// Any value outside the three cases reaches throw null, which throws a
			// NullReferenceException.
			throw null;
		}
	}
}
