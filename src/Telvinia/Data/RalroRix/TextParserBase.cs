/*
 * Abstract base for parsers that turn a raw string into a document and back. It holds parse state
 * for subclasses: the position, collected formats, the current segment and format, a style queue
 * and a depth counter. Defaults are black on white with the system font.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Data;
using System.Drawing;
using Telvinia.Component;

namespace Telvinia.Data.RalroRix {
	public abstract class TextParserBase : TextParserIF {
		public TEContentType ct { get; private set; }
		protected Dictionary<GeneralSelection, FormatInformation> formats_ { get; private set; } = new Dictionary<GeneralSelection, FormatInformation>();
		protected Queue<FontStyle> formatqueue_ = new Queue<FontStyle>();
		protected DocPosAbs pos_;
		protected GeneralSelection curSeg;
		protected FormatInformation curFmt;
		protected int fmtdepth_;
		public abstract DocumentIF RawToDoc(string data);
		public abstract string DocToRaw(DocumentIF content);

		/// <summary>
		/// Resets the position, the formats and the current segment and format, but leaves the
		/// style queue and depth unchanged.
		/// </summary>
		protected virtual void clear() {
			pos_ = null;
			formats_.Clear();
			curFmt = null;
			curSeg = null;
		}
		public TextParserBase(TEContentType ct) {
			this.ct = ct;
			DefaultBackColor = Color.White;
			DefaultForeColor = Color.Black;
			DefaultFont = SystemFonts.DefaultFont;
		}
		public Font DefaultFont { get; set; }
		public Color DefaultForeColor { get; set; }
		public Color DefaultBackColor { get; set; }
		public static readonly Color FLASHCOLOR = Color.Yellow;
	}
}
