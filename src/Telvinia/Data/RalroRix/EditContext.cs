/*
 * Holds editor status numbers for the caret, columns, lines, character counts and selection, and
 * turns them into short labelled strings. Every int field uses -1 to mean unknown. Each formatter
 * returns NOT_AVAILABLE or an empty string when its value is unknown, so callers can join the
 * results without checking. A Caret of EmptyPosition.Instance marks the cursor as unknown for all
 * cursor strings.
 */
using System.ComponentModel;
using System.Reflection;
using Telvinia.Data.Base;
using Telvinia.Data;

namespace Telvinia.Data.RalroRix {
	public class EditContext {
		public const string NOT_AVAILABLE = "";
		public const string CHAR_DESC = "Zchn";
		public const string AKTUELL = "Akt";
		public const string MAXIMUM = "Max";
		public const string CURSOR = "Cursor";
		public const string SELECT = "Sel";
		public const string PER_LINE = "/line";
		public const string PER_TOTAL = "/tot.";
		public DocPosAbs Caret { get; set; }
		public int CurCols = -1;
		public int CurLins = -1;
		public int MaxCols = -1;
		public int MaxLins = -1;
		public int MaxChars = -1;
		public int CurChars = -1;
		public int CaretChars = -1;
		public int MarkLen = -1;
		public int MarkStart = -1;
		public int MarkStop = -1;
		public bool Narrowed = false;
		public EditContext()
		 {
			setDefaults();
		}

		public void setDefaults() {
			Caret = EmptyPosition.Instance;
			// Reflection resets every public int instance field to -1, so new int fields are
			// covered without edits here; Caret is a property and Narrowed a bool, so neither is
			// touched by the loop.
			foreach (FieldInfo pr in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (pr.FieldType == typeof(int)) {
					pr.SetValue(this, -1);
				}
			}
		}
		
		public void setDefaultsCaret() {
			Caret = EmptyPosition.Instance;
			CurCols = -1;
			CaretChars = -1;
		}
		
		public string getLimitString(string preceed = MAXIMUM, string charDesc = "", string succeedLine = PER_LINE, string succeedTotal = PER_TOTAL) {
			// A total character limit wins over a per-line limit: MaxChars 200 gives
			// "Max200/tot.", otherwise MaxCols 80 gives "Max80/line".
			if (MaxChars < 0) {
				if (MaxCols < 0) {
					return NOT_AVAILABLE;
				} else {
					return preceed + MaxCols.ToString() + charDesc + succeedLine;
				}
			}
			else {
				return string.Format("{0}{1}{2}{3}", preceed, MaxChars, charDesc, succeedTotal);
			}
		}

		public string getCurrentString(string preceed = AKTUELL, string charDesc = "") {
			if (CurChars >= 0) {
				return string.Format("{0}{1}{2}", preceed, CurChars, charDesc);
			}
			else {
				return NOT_AVAILABLE;
			}
		}

		public string getCursorStringPart1(string charDesc) {
			return Caret == EmptyPosition.Instance ? NOT_AVAILABLE : string.Format(" {0}{1}[", CaretChars, charDesc);
		}

		public string getCursorStringPart2(string charDesc) {
			return Caret == EmptyPosition.Instance ? NOT_AVAILABLE : string.Format(" {0,2}{1}|", (Caret.Line + 1).ToString(), charDesc);
		}

		public string getCursorStringPart3(string charDesc) {
			return Caret == EmptyPosition.Instance ? NOT_AVAILABLE : string.Format(" {0}{1}]", Caret.Column.ToString(), charDesc);
		}

		public string getCompleteCursorString(string preceed = CURSOR, string charDesc = "") {
			if (Caret == EmptyPosition.Instance) return NOT_AVAILABLE;
			else {
				return string.Format("{0}{1} {2}[{3}|{4}]", preceed,
					charDesc, CaretChars, Caret.Line + 1, Caret.Column);
			}
		}

		public string getSelectString(string preceed = SELECT, string charDesc = "") {
			// A length of zero or less, including the -1 default, yields an empty string.
			if (MarkLen <= 0)
				return "";
			return string.Format("{0}{1}{2}", preceed, MarkLen, charDesc);
		}


	}
}
