/*
 * Gets plain text from a clipboard or drag-and-drop data object, taking the first present of
 * Unicode text, string format and ANSI text, or null when none is there. When the offered formats
 * match the set Excel puts on the clipboard and the text is wrapped in quotes with a trailing
 * quote and CRLF, exGetText drops that wrapper.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Linq.Expressions;

namespace Telvinia.Component
{
    using static StringOps2;

	using System.Windows.Forms;
	using Telvinia.Resources;

	public static class ExDataObject
	{
		public static bool exIsExcelCell(this string s) =>
			s.StartsWith("\"") && s.EndsWith("\"\r\n");
		/// <summary>
		/// Substring(1, Length - 4) drops the first character and the last three, so "\"ab\"\r\n"
		/// (length 6) becomes "ab".
		/// </summary>
		public static string exFromExcelCell(this string s) =>
			s = s.Substring(1, s.Length - 4);

		public static bool exIsFromExcel(this IDataObject data) => data.GetFormats().fromExcel();
		public static bool fromExcel(this string[] fmts) => fmts.Contains("XML Spreadsheet") && fmts.Contains("Biff8") && fmts.Contains("Biff8") && fmts.Contains("Biff8") && fmts.Contains("DataInterchangeFormat");

        public static string exGetText(this IDataObject data)
		{
			var s = StringOps2.useLF_RN(data.exGetText2());

			return data.exIsFromExcel() && s.exIsExcelCell()
				? s.exFromExcelCell() : s;
		}
		public static string exGetText2(this IDataObject data)
		{
			return
				data.GetDataPresent(DataFormats.UnicodeText) ? ((string)data.GetData(DataFormats.UnicodeText)) :
				data.GetDataPresent(DataFormats.StringFormat) ? ((string)data.GetData(DataFormats.StringFormat)) :
				data.GetDataPresent(DataFormats.Text) ? ((string)data.GetData(DataFormats.Text)) :
				null;
		}
	}
}
