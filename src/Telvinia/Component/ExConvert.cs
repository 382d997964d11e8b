/*
 * Turns database field values into a string or nullable int, mapping DBNull to null;
 * toIntNullStrFromDB also parses text, so "" gives null and "42" gives 42.
 */
using System;
using System.Drawing.Design;


namespace Telvinia.Component
{
	using static Telvinia.Component.ExArray;
	using static ExString;

	public static class ExConvert
	{
		public static string toStrFromDB(this object v) => v != System.DBNull.Value ? (string)v : null;
		public static int? toIntNullStrFromDB(this object v) =>
			v is System.DBNull ? (int?)null
			: v is string ? !v.ToString().exIsNullOrEmpty() ? int.Parse(v.ToString()) : (int?)null
			: (int?)v;
    }

}
