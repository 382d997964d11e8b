/*
 * Two singleton converters for System.Drawing.FontStyle: one maps to and from a FontFlags of four
 * booleans, the other to and from a letter code.
 */
namespace Telvinia.Data.Base {
	using System.Drawing;
	using System.Linq;
	using Telvinia.Component;

	public class CvFontStyleFlags : CvIF<FontStyle, FontFlags> {
		public static readonly CvFontStyleFlags I = new CvFontStyleFlags();

		CvFontStyleFlags() {

		}

		public FontFlags Vice(FontStyle d) {
			// Tests the bold, italic, underline and strikeout bits one by one and passes them in
			// that order.
			return new FontFlags((d & FontStyle.Bold) == FontStyle.Bold, (d & FontStyle.Italic) == FontStyle.Italic, (d & FontStyle.Underline) == FontStyle.Underline, (d & FontStyle.Strikeout) == FontStyle.Strikeout);
		}

		public FontStyle Vers(FontFlags ff) {
			return (FontStyle)0 | (ff.b ? FontStyle.Bold : 0) | (ff.i ? FontStyle.Italic : 0) | (ff.s ? FontStyle.Strikeout : 0) | (ff.u ? FontStyle.Underline : 0);
		}
	}

	public class CvFontStyle : CvIF<FontStyle, string> {
		public static readonly CvFontStyle I = new CvFontStyle();
		public const FontStyle zero = FontStyle.Regular;

		CvFontStyle() {

		}

		public string Vice(FontStyle d) {
			// Letters always come in the order b, i, s, u, and Regular gives an empty string; for
			// example, Bold|Underline gives "bu".
			return ((d & FontStyle.Bold) == FontStyle.Bold ? "b" : "") + ((d & FontStyle.Italic) == FontStyle.Italic ? "i" : "") + ((d & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout ? "s" : "") + ((d & FontStyle.Underline) == FontStyle.Underline ? "u" : "");
		}

		public FontStyle Vers(string d) {
			// Other characters are ignored and letter order does not matter, so "ub" and "bu" both
			// give Bold|Underline.
			return (FontStyle)0 | (d.Contains('b') ? FontStyle.Bold : 0) | (d.Contains('i') ? FontStyle.Italic : 0) | (d.Contains('s') ? FontStyle.Strikeout : 0) | (d.Contains('u') ? FontStyle.Underline : 0);
		}
	}
}
