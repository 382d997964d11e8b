/*
 * Ties fonts and colours to character ranges and keeps those ranges in step with text edits.
 * FormattingManager maps GeneralSelection keys to FormatInformation values. Its edit methods
 * change Start and Length of the key objects in place. They collect removals and additions in side
 * lists and apply them after the loop over Keys, since a Dictionary cannot change while it is
 * being enumerated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Telvinia.Component;
using Telvinia.Data;
using Telvinia.Resources;

namespace Telvinia.Data.RalroRix {
	#region DocFmtEvtArgs
	/// <summary>
	/// Carries an offset and a Multiple flag, both set once in the constructor.
	/// </summary>
	public class DocFmtEvArgs : EventArgs {
		public DocFmtEvArgs(int offset, bool multiple) {
			this.Multiple = multiple;
			this.Offset = offset;
		}

		public int Offset { get; private set; }

		public bool Multiple { get; private set; }
	}
	#endregion

	#region FormatInformation
	[Serializable]
	public class FormatInf1 {
		/// <summary>
		/// A null font is replaced by the system default font.
		/// </summary>
		public FormatInf1(Font font, Color fgcolor, Color bgcolor) {
			Font = font ?? SystemFonts.DefaultFont;
			FgColor = fgcolor;
			BgColor = bgcolor;
		}

		public Font Font { get; set; }
		public Color FgColor { get; set; }
		public Color BgColor { get; set; }
	}

	[Serializable]
	public class FormatInformation : IComparable {
		private FormatInformation() : this(new FormatInf1(SystemFonts.DefaultFont, Color.Empty, Color.Empty)) { }

		public FormatInformation(FormatInf1 fi) {
			Format = fi;
		}

		public FormatInformation(Font font, Color fgcolor, Color bgcolor) :
			this(new FormatInf1(font ?? SystemFonts.DefaultFont, fgcolor, bgcolor))
		{ }

		public FormatInf1 Format { get; private set; }

		public Font Font { get { return Format != null ? Format.Font : null; } }
		public Color FgColor { get { return Format.FgColor; } }
		public Color BgColor { get { return Format.BgColor; } }
		public int Start { get; set; }
		public int StartPLen { get { return this.Start + this.Length; } }
		public int Length { get; set; }

		/// <summary>
		/// Orders by Start, then by Length when starts are equal; GetFormats sorts its results in
		/// this order.
		/// </summary>
		public int CompareTo(object obj) {
			var b = obj as FormatInformation;
			if (this.Start < b.Start) return -1;
			if (this.Start == b.Start) {
				if (this.Length < b.Length) return -1;
				if (this.Length > b.Length) return 1;
			}
			else if (this.Start > b.Start) return 1;
			return 0;
		}

		public virtual FormatInformation Clone() {
			// The font is cloned when present, and Start and Length are copied as well.
			var fmtinf = new FormatInformation((Font)Format.Font?.Clone(), Format.FgColor, Format.BgColor);
			fmtinf.Start = Start;
			fmtinf.Length = Length;
			return fmtinf;
		}
	}

	#endregion

	#region FormattingManager
	/// <summary>
	/// Manages formats
	/// </summary>
	[Serializable()]
	public class FormattingManager : IFormatCollection, ICloneable {
		public Dictionary<GeneralSelection, FormatInformation> Segments { get; private set; } =
			new Dictionary<GeneralSelection, FormatInformation>();

		public FormattingManager() {
		}

		/// <summary>
		/// Returns format informations of formats reaching from given offset to given end.
		/// </summary>
		public FormatInformation[] GetFormats(int offset, int length) {
			var end = offset + length;
			var t = new List<FormatInformation>();

			foreach (var s in Segments.Keys) {
				// A segment matches if it starts inside [offset, end) or if offset lies strictly
				// inside it: with offset 10 and length 5, [12,20) and [5,12) match but [15,18)
				// does not.
				if (offset <= s.Start && end > s.Start ||
					offset > s.Start && offset < s.Stop) {
					var fmt = Segments[s];
					// The stored FormatInformation objects themselves get the segment's Start and
					// Length and are returned, not copies.
					fmt.Start = s.Start; fmt.Length = s.Length;
					t.Add(fmt);
				}
			}

			t.Sort();
			return t.ToArray();
		}

		public GeneralSelection[] GetFormatSegments(int offset, int length) {
			var end = offset + length;
			var t = new List<GeneralSelection>();

			foreach (var s in Segments.Keys) {
				if (offset <= s.Start && end > s.Start ||
					offset > s.Start && offset < s.Stop) {
					t.Add(s);
				}
			}

			t.Sort();
			return t.ToArray();
		}

		public void Insert(GeneralSelection segment, FormatInformation format) {
			// A clone of the key is stored, so later changes to the caller's selection leave the
			// stored range alone; Replace uses the given key as it is.
			Segments.Add(segment.Clone(), format);
			return;
		}

		public void Replace(GeneralSelection segment, FormatInformation format) {
			Segments[segment] = format;
		}


		public void Remove(GeneralSelection segment) {
			GeneralSelection remove = null;

			foreach (var s in Segments.Keys) {
				// Matches on ID, Start and Length rather than on the key object, so an equal
				// selection made elsewhere finds the stored one.
				if (s.ID == segment.ID &&
					s.Start == segment.Start &&
					s.Length == segment.Length) {
					remove = s;
					break;
				}
			}

			if (remove != null)
				Segments.Remove(remove);
		}

		public void Remove(int offset, int length) {
			int end = offset + length;
			var t = new List<GeneralSelection>();

			foreach (var s in Segments.Keys) {
				/* segment in removed area */
				if (s.Start >= offset && s.Stop <= end) {
					t.Add(s);
				}

				/* segment starts before area and & ends in it */
				else if (s.Start < offset &&
					s.Stop > offset && s.Stop <= end) {
					s.Length -= (s.Stop - offset);
				}

				/* segment starts in area, but ends after area end*/
				else if (s.Start >= offset &&
					s.Start < end && s.Stop > end) {
					// Length is computed from the old Stop before Start is reassigned.
					s.Length = s.Stop - end;
					s.Start = offset;
				}

				/* area is between */
				else if (s.Start < offset && s.Stop > end) {
					s.Length -= length;
				}

				/* move after areas */
				else if (s.Start >= end) {
					s.Start -= length;
				}
			}

			foreach (var s in t) {
				Segments.Remove(s);
			}
		}

		public void ClearFormats(int offset, int length) {
			int end = offset + length;
			var t = new List<GeneralSelection>();
			var dict = new Dictionary<GeneralSelection, FormatInformation>();

			foreach (var s in Segments.Keys) {
				/* segment in removed area */
				if (s.Start >= offset && s.Stop <= end) {
					t.Add(s);
				}

				/* segment starts before area and & ends in it */
				else if (s.Start < offset &&
					s.Stop > offset && s.Stop <= end) {
					s.Length -= (s.Stop - offset);
				}

				/* segment starts in area, but ends after area end*/
				else if (s.Start >= offset &&
					s.Start < end && s.Stop > end) {
					s.Length = s.Stop - end;
					// The remaining tail starts at end, since the text here is not removed.
					s.Start = end;
				}

				/* area is between */
				else if (s.Start < offset && s.Stop > end) {
					// A range spanning the whole area keeps its part before offset; a new
					// selection from end to the old stop gets a cloned format and is added after
					// the loop.
					var origEnd = s.Stop;
					s.Length = offset - s.Start;
					dict.Add(
						SelectionFactory.CreateFromOffsetAndLength(end, origEnd - end),
						Segments[s].Clone()
					);
				}
			}

			foreach (var s in t) {
				Segments.Remove(s);
			}

			foreach (var s in dict.Keys) {
				Segments.Add(s, dict[s]);
			}
		}

		public void MoveFormats(int offset, int length) {
			foreach (var s in Segments.Keys) {
				// Ranges starting at or after offset shift right by length; a range spanning
				// offset neither moves nor grows.
				if (s.Start >= offset)
					s.Start += length;
			}
		}

		public List<GeneralSelection[]> SplitFormats(int offset, int length) {
			var result = new List<GeneralSelection[]>();
			var fmtToAdd = new Dictionary<GeneralSelection, FormatInformation>();
			int end = offset + length;
			foreach (var s in this.Segments.Keys) {
				if (s.Start < offset && s.Stop > offset) {
					// For [5,15) split at offset 10 with length 3, the clone starts at 13 with
					// length 5, the original shrinks to [5,10), and the returned pair is [5,10)
					// with [10,15); only the first two are stored.
					var additional = SelectionFactory.CreateFromOffsetAndLength(end, s.Stop - offset, s.ID);

					fmtToAdd.Add(additional, Segments[s].Clone());

					s.Length = offset - s.Start;
					result.Add(new[]{
						s,
						SelectionFactory.CreateFromOffsetAndLength(offset, additional.Length, s.ID)
					});
				}
			}

			foreach (var k in fmtToAdd.Keys) {
				Segments.Add(k, fmtToAdd[k]);
			}

			return result;
		}

		public void MergeFormats(GeneralSelection first, GeneralSelection second) {
			foreach (var s in Segments.Keys) {
				if (first.ID == s.ID && first.Length == s.Length && first.Start == s.Start) {
					// Finds first by ID, Start and Length, extends it by the length of second,
					// then removes second by the same kind of match.
					s.Length += second.Length;
					break;
				}
			}
			this.Remove(second);
		}

		public object Clone() {
			// Both keys and formats are cloned rather than shared.
			var fmgr = new FormattingManager();
			foreach (var s in this.Segments.Keys) {
				fmgr.Segments.Add(s.Clone(), this.Segments[s].Clone());
			}
			return fmgr;
		}
	}
	#endregion
}
