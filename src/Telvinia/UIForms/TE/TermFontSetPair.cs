/*
 * Pairs a source and a target TermFontSet with their CulPair, and picks one side's fonts by a
 * bool. Each TermFontSet derives from one font a regular font for words and an italic one for
 * comments.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Drawing;

namespace Telvinia.UIForms.TE
{
	public class TermFontSetPair : SrcTgtPair<TermFontSet>
	{
		/// <summary>
		/// Cultures and both sets are null here, so getFont needs a pair built with real font sets.
		/// </summary>
		public TermFontSetPair() : this(null, null, null)
		{
		}
		public CulPair Culs { get; private set; }

        public TermFontSetPair(CulPair cp, TermFontSet s, TermFontSet t) : base(s, t)
		{
			Culs = cp;
		}
		public Font getFont(bool isSrc)
		{
			return getFontSet(isSrc).Word;
		}
		public TermFontSet getFontSet(bool isSrc)
		{
			return isSrc ? Src : Tgt;
		}
	}

	public class TermFontSet
	{
		public TermFontSet(Font f)
		{
			// Both are new Font objects made from f, so f itself is not stored.
			Word = new Font(f, FontStyle.Regular);
			Comm = new Font(f, FontStyle.Italic);
		}
		public Font Word { get; private set; }
		public Font Comm { get; private set; }
	}
}
