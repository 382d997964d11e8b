using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using Telvinia;
using Telvinia.Data;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.Data.RalroRix.Undo;
using D = Telvinia.Data;
using R = Telvinia.Resources;

namespace Telvinia.Data.RalroRix
{
	[Serializable]
	public class Document : DocumentIF
	{
		/// <summary>
		/// Character representing a tabulator.
		/// </summary>
		public const string CHAR_TAB = "→";

		/// <summary>
		/// Character representing a right-to-left embedding
		/// </summary>
		public const string CHAR_RLE = "⌫";

		public const string RTL_MARK_STRING = "\u200F";
		public const string LTR_MARK_STRING = "\u200E";
		public const string RTL_REPLACEMENT = RTL_MARK_STRING + "⇦" + RTL_MARK_STRING;
		public const string LTR_REPLACEMENT = LTR_MARK_STRING + "⇨" + LTR_MARK_STRING;
		public const string LTR_ISOLATE_STRING = LTR_MARK_STRING;
		public const string LTR_ISOLATE_TERMINATE = LTR_MARK_STRING;

		/// <summary>
		/// A <see cref="T:System.EventHandler"/> delegate that handles the
		/// <see cref="TextChanged"/> event.
		/// </summary>
		public event Action TextChanged;

		public event Action<DocEvArgs> evDocChg;

		/// <summary>
		/// A <see cref="T:System.EventHandler"/> delegate that handles the
		/// <see cref="SelectionChanged"/> event.
		/// </summary>
		public event Action SelectionChanged;

		public event Action<DocFmtEvArgs> evFmtChg;

		/// <summary>
		/// A <see cref="T:System.EventHandler"/> delegate that handles the
		/// <see cref="Cleared"/> event.
		/// </summary>
		public event Action Cleared;

		/// <summary>
		/// The text buffer and accompanying information.
		/// </summary>
		/// <remarks>
		/// <para>Each time <see cref="D.Document.Insert"/> or <see cref="D.Document.Remove"/> are
		/// called the text buffaer has to be moved to make room for the new text
		/// or to fill up where the text was removed.</para>
		/// <para>The text buffer uses a default size of 4096 characters. When data
		/// is written beyond this point the data from the buffer is moved into a
		/// <see cref="D.StringStream"/>. Every additional move is done in the stream
		/// untill the written data is removed again.</para>
		/// </remarks>
		public TextBufferIF TxtBuffer { get; } = new TextBuffer();

		public ImageCollIF ImgColl { get; } = new D.Base.ImageColl();

		public FormattingManager FormatMng { get; } = new FormattingManager();

		/// <summary>
		/// Stores the current selection.
		/// </summary>
		/// <remarks>
		/// There should only be one instance of ISelection per Document.
		/// </remarks>
		[NonSerialized]
		private readonly IDocSegment sel = SelectionFactory.Create();

		private DocPosAbs selStart = DocPosFac.Create(0, 0);

		private DocPosAbs selEnd = DocPosFac.Create(0, 0);

		public LineManagerIF Lines { get; } = new LineManager(null);

		/// <summary>
		/// Constructor
		/// </summary>
		protected Document()
		{
		}

		public Document(TEContentType ct, FormatInformation fmt = null) : this(ct, fmt?.Format.Font, fmt?.Format.BgColor, fmt?.Format.FgColor) { }

		public Document(TEContentType ct, Font f, Color? bg, Color? fg)
		  : this()
		{
			DefaultFormat = new FormatInformation(f, fg.GetValueOrDefault(), bg.GetValueOrDefault());

			// See comment in TextEditControl (ErrorProvider requires each line to have an own
			// object associated). In Document.Clear is also a call to LineData().
			// LineManager has to be initialized after formats
			Lines.Add(0);

			// Set the formats and register the selection-changed event
			sel.Changed += hSelectionChanged;

			UndoStack = new UndoStack(this);

			ContentType = ct;
		}

		public Document(Document doc)
			: this(doc.ContentType, (FormatInformation)null)
		{
			Lines = doc.Lines.Clone();
			if (doc.DefaultFormat != null)
				DefaultFormat = doc.DefaultFormat.Clone();
			if (doc.DrawDelegate != null)
				DrawDelegate = (DocumentDrawDelegate)doc.DrawDelegate.Clone();
			FormatMng = (FormattingManager)doc.FormatMng.Clone();
			ImgColl = doc.ImgColl.Clone();
			TxtBuffer = doc.TxtBuffer.Clone();
			selStart = DocPosFac.Create(doc.selStart);
			selEnd = DocPosFac.Create(doc.selEnd);
		}

		public IDocumentCallbacks SessionDocumentFormat { get; set; }

		/// <summary>
		/// Gets the document size, that is the number of characters
		/// in the document without linebreak characters.
		/// </summary>
		public int Size
		{
			get { return TxtBuffer.Length + ImgColl.Count; }
		}

		/// <summary>
		/// Get the number of lines in the document.
		/// </summary>
		public int LineCount
		{
			get { return Lines.LineCount; }
		}

		/// <summary>
		/// Gets the document type.
		/// </summary>
		public TEContentType ContentType { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		public bool ReadOnly { get; set; }

		public FormatInformation DefaultFormat { get; set; }

		/// <summary>
		/// Delegate for drawing the upper layer.
		/// </summary>
		public DocumentDrawDelegate DrawDelegate { get; set; }

		/// <summary>
		/// Get the length of the current selection in character length.
		/// </summary>
		public int SelectionLength
		{
			get
			{
				return sel.Length + ExDocumentIFImg.GetImages(this).Where(p => p.Selected).Count();
			}
		}

		public DocPosAbs SelectionStart
		{
			get { return DocPosFac.Create(selStart.Line, selStart.Column); }
		}

		public DocPosAbs SelectionEnd
		{
			get { return DocPosFac.Create(selEnd.Line, selEnd.Column); }
		}

		public int SelectionEndOffset
		{
			get { return ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, this.SelectionEnd); }
		}

		public bool HasSelected
		{
			get { return selEnd > selStart; }
		}

		public bool SelectionHasImage
		{
			get
			{
				if (!HasSelected)
					return false;
				return getSelectedImages().Length != 0;
			}
		}

		/// <summary>
		/// Gets the undo stack.
		/// </summary>
		public UndoStack UndoStack { get; }

		/// <summary>
		/// Inserts the specified text at the given position.
		/// </summary>
		/// <param name="pos">The position to insert the text.</param>
		/// <param name="text">The text to be inserted.</param>
		/// <param name="queued">Specifies whether to queue this action for the undo manager.</param>
		/// <returns>The position of the last character inserted by this methode (unless the document is read only).</returns>
		/// <exception cref="System.ArgumentNullException">text;Must not be null.</exception>
		public DocPosAbs Insert(DocPosAbs pos, string text, bool queued)
		{
			if (text == null)
				throw new ArgumentNullException("text", "must not be null");
			if (ReadOnly)
				return EmptyPosition.Instance;

			DocPosAbs txtpos = GetTextPosition(pos);

			int offset;
			if (text.IndexOf(S.ENL) != -1)
			{
				// Handle <c>Environment.NewLine</c> characters
				if (text == S.ENL)
				{
					this.InsertNL(pos.Line, pos.Column);
					return DocPosFac.Create(pos.Line + 1, 0);
				}
				else
				{
					offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);
					DocPosAbs p = insertRawText(DocPosFac.Create(pos), offset, text);
					onDocumentChanged(offset, EnumDocEvent.Insert);
					return p;
				}
			}
			else
			{
				// No line break chars in text.
				offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);
				TxtBuffer.Insert(offset, text);
				Lines.Insert(txtpos.Line, text.Length);
				foreach (GeneralSelection p in FormatMng.GetFormatSegments(offset, 0))
					p.Length += text.Length;

				// Move the formats and the images
				FormatMng.MoveFormats(offset, text.Length);
				ImgColl.MoveImages(pos.Line, pos.Column, text.Length);

				DocPosAbs p1 = DocPosFac.Create(txtpos.Line, txtpos.Column + text.Length);

				// push the operation on the undo stack (at document positions, as undo removes there)
				this.UndoStack.Push(new UndoInsertText(pos, DocPosFac.Create(pos.Line, pos.Column + text.Length), text, queued));

				OnTextChanged();
				onDocumentChanged(offset, text.Length, EnumDocEvent.Insert);

				return p1;
			}
		}

		public void Insert(DocPosAbs pos, FieldImageIF image)
		{
			if (ReadOnly)
				return;

			DocPosAbs to = DocPosFac.Create(pos.Line, pos.Column);
			if (pos.Line >= Lines.LineCount)
			{
				if (pos.Column > 0)
					throw new ArgumentException("Position does not exist", "pos");

				for (int i = Lines.LineCount - 1; i < pos.Line; i++)
				{
					Lines.InsertNewLine(i, Lines.GetLengthWONLCR(i));
				}
			}

			ImgColl.Insert(pos, image);
			to.Column++;

			this.UndoStack.Push(new UndoInsertImage(pos, to, image, false));

			OnDocumentChanged(new DocEvArgs(this, EnumDocEvent.Insert, pos, to));
		}

		public void Replace(DocPosAbs pos, string text)
		{
			if (ReadOnly || text.exIsNullOrEmpty()) return;

			DocPosAbs txtpos = GetTextPosition(pos);

			int startOffset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);
			int startCol = ExDocumentIFLine.GetLineLength(this, txtpos.Line) - ExDocumentIFImg.GetImages(this, txtpos.Line).Count;
			int cNum = text.Length;
			if (pos.Column + cNum > startCol)
			{
				TxtBuffer.Insert(startOffset, text);
				Lines.Insert(txtpos.Line, text.Length);
			}
			else
			{
				for (int i = 0; i < cNum; i++)
				{
					TxtBuffer.Replace(startOffset + i, text[i]);
				}
			}

			startCol -= startOffset;
			onDocumentChanged(startOffset, (cNum > startCol) ? cNum : startCol,
				Telvinia.Data.Base.EnumDocEvent.Replace);
		}

		/// <summary>
		/// Concats the specified lines.
		/// </summary>
		/// <param name="first">The first.</param>
		/// <param name="second">The second.</param>
		/// <exception cref="System.ArgumentException">First line cannot be greater than the second line;first</exception>
		public void ConcatLines(int first, int second)
		{
			if (ReadOnly)
				return;

			if (first > second)
				throw new ArgumentException("First line must not be greater than the second");
			int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, DocPosFac.Create(first, 0));

			// store the current length of line <c>first</c>
			int firstLineLength = Lines.GetLengthWONLCR(first);

			// store the current position for the undo operation
			// add the number of images within the line to the column length
			int pos = firstLineLength + ExDocumentIFImg.GetImages(this, first).Count;

			// merge the line
			// 1. remove the line break character
			// 2. merge the line buffer
			// 3. merge the image data
			Lines.ConcatLines(first, second);

			ImgColl.ConcatLines(first, firstLineLength + ExDocumentIFImg.GetImages(this, first).Count, second);

			// store the concat operation on the undo stack
			this.UndoStack.Push(new UndoConcatLine(first, pos, false));
			onDocumentChanged(offset, EnumDocEvent.Remove);
		}

		/// <summary>
		/// Inserts a linebreak at the specified position
		/// </summary>
		/// <param name="line">The line.</param>
		/// <param name="column">The column.</param>
		public void InsertNL(int line, int column)
		{
			DocPosAbs pos = DocPosFac.Create(line, 0);
			if (ReadOnly)
				return;
			if (line == LineCount && column == 0)
			{
				// Insert at the end
				this.Lines.InsertNewLine(line, 0);
				this.ImgColl.InsertNewLine(line, 0);
				this.UndoStack.Push(new UndoInsertNewLine(line, column, false));

				// notify listener
				OnDocumentChanged(new DocEvArgs(this, Telvinia.Data.Base.EnumDocEvent.Insert, pos, pos));
			}
			else
			{
				// get the current line length
				int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, pos);
				int colOffset = ExDocumentIFImg.GetImages(this, line, 0, column).Count;

				this.Lines.InsertNewLine(line, column - colOffset);
				this.ImgColl.InsertNewLine(line, column);

				// store the inserted line break on the undo stack
				this.UndoStack.Push(new UndoInsertNewLine(line, column, false));

				// notify listener
				onDocumentChanged(offset, EnumDocEvent.Insert);
			}
		}

		public void Remove(DocPosAbs posStart, DocPosAbs posEnd)
		{
			if (ReadOnly) return;

			DocumentIF rmDoc = GetSelection(posStart, posEnd);

			// Count the number of characters (Size would not count line breaks and images)
			int size = posEnd.Column - posStart.Column;

			bool accept = UndoStack.AcceptChanges;
			// unregister undo stack to avoid removing line feed characters
			UndoStack.AcceptChanges = false;
			for (int i = posStart.Line; i < posEnd.Line; i++)
				size += ExDocumentIFLine.GetLineLength(this, i);
			for (int i = posStart.Line; i < posEnd.Line; i++)
			{
				ConcatLines(posStart.Line, posStart.Line + 1);
			}
			UndoStack.AcceptChanges = accept;

			// subtract the images from the number of text characters
			int txtSize = size - ExDocumentIFImg.GetImages(this, posStart, size).Count;

			ImgColl.Remove(posStart.Line, posStart.Column, size);
			// Remove the characters
			DocPosAbs txtpos = GetTextPosition(posStart);
			// Determine the start offset
			int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);

			// Remove text from the buffer
			TxtBuffer.Remove(offset, txtSize);
			Lines.Remove(txtpos.Line, txtSize);

			FormatMng.Remove(offset, txtSize);

			this.UndoStack.Push(new UndoRemove(posStart, posEnd, rmDoc, false));

			if (posStart.Line == posEnd.Line)
			{
				if (posStart.Line < this.LineCount && ExDocumentIFLine.GetLineLength(this, posStart.Line) > 0)
					OnDocumentChanged(new DocEvArgs(this, EnumDocEvent.Remove, posStart, posEnd));
				else
					OnDocumentChanged(new DocEvArgs(this, EnumDocEvent.Remove, posStart, posStart));
			}
			else
				onDocumentChanged(offset, EnumDocEvent.Remove);
		}

		/// <summary>
		/// Gets the text from the specified start to the end.
		/// </summary>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <returns>The string between the two given positions.</returns>
		public string GetText(DocPosAbs start, DocPosAbs end)
		{
			DocPosAbs txtStart = GetTextPosition(start);
			DocPosAbs txtEnd = GetTextPosition(end);

			StringBuilder sb = new StringBuilder();
			if (start.Line == end.Line)
			{
				sb.Append(ExDocumentIFTxt.GetLine(this, txtStart.Line).Substring(
					txtStart.Column, txtEnd.Column - txtStart.Column));
			}
			else
			{
				sb.Append(ExDocumentIFTxt.GetLine(this, txtStart.Line).Substring(txtStart.Column));
				sb.Append(S.ENL);

				for (int i = start.Line + 1; i < end.Line; i++)
				{
					sb.Append(ExDocumentIFTxt.GetLine(this, i));
					sb.Append(S.ENL);
				}
				sb.Append(ExDocumentIFTxt.GetLine(this, end.Line).Substring(0, txtEnd.Column));
			}

			return sb.ToString();
		}

		public bool FindTextReverse(string search, bool caseinsensitive, Cul culture, bool startbeforeselection,
			out DocPosAbs start, out DocPosAbs end)
		{
			search = search.Replace("\r", "");
			search = search.Replace("\n", "");
			// Start at the beginning of the selection or at the end of the document if
			// no text is currently selected.
			int startindex = TxtBuffer.Text.Length;
			if (startbeforeselection)
			{
				startindex = HasSelected ? ExDocumentIFTxt.GetTextOffsetWONLCR(this, SelectionStart) : TxtBuffer.Text.Length;
			}

			string text = TxtBuffer.Text;
			if (caseinsensitive)
			{
				text = text.ToLower();
				search = search.ToLower();
			}

			text = text.Substring(0, startindex);
			int index = text.LastIndexOf(search);

			if (index != -1)
			{
				start = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, index);
				// Add the number of images within the current line before the start position
				int imgOffset = 0;
				foreach (DocPosAbs pos in ExDocumentIFImg.GetImagePositions(this, start.Line))
					if (pos.Column <= start.Column)
						imgOffset++;
				start.Column += imgOffset;

				end = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, index + search.Length);
				// Add the number of images within the current line before the end position
				imgOffset = 0;
				foreach (DocPosAbs pos in ExDocumentIFImg.GetImagePositions(this, end.Line))
					if (pos.Column < end.Column)
						imgOffset++;
				end.Column += imgOffset;

				return true;
			}
			start = DocPosFac.Create(0, 0);
			end = DocPosFac.Create(0, 0);
			return false;
		}

		public bool FindText(string search, bool caseinsensitive, Cul culture, int startindex, out DocPosAbs start, out DocPosAbs end)
		{
			search = search.Replace("\r", "");
			search = search.Replace("\n", "");

			// Start at the beginning of the current match (if set) or start at the end of the
			// current selection (either of each if given) or select the start of the document.
			int offset = startindex;

			string text = TxtBuffer.Text;
			if (caseinsensitive)
			{
				text = text.ToLower(culture);
				search = search.ToLower(culture);
			}
			int index = text.IndexOf(search, offset);

			if (index != -1)
			{
				start = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, index);
				// Add the number of images within the current line before the start position
				int imgOffset = 0;
				foreach (DocPosAbs pos in ExDocumentIFImg.GetImagePositions(this, start.Line))
					if (pos.Column <= start.Column)
						imgOffset++;
				start.Column += imgOffset;

				end = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, index + search.Length);
				// Add the number of images within the current line before the end position
				imgOffset = 0;
				foreach (DocPosAbs pos in ExDocumentIFImg.GetImagePositions(this, end.Line))
					if (pos.Column < end.Column)
						imgOffset++;
				end.Column += imgOffset;

				return true;
			}
			start = DocPosFac.Create(0, 0);
			end = DocPosFac.Create(0, 0);
			return false;
		}

		public bool ReplaceText(string search, string replace, int offset, bool caseinsensitive, Cul culture, ref int index)
		{
			if (caseinsensitive)
				search = search.ToLower(culture);

			string text = ExDocumentIFTxt.GetText(this);
			if (caseinsensitive)
				text = text.ToLower(culture);

			index = text.IndexOf(search, offset);

			if (index != -1)
			{
				DocPosAbs start = ExDocumentIFTxt.OffsetToTextPositionW_NLCR(this, index);
				if (start != null && ExDocumentIFImg.GetImagePositions(this, start.Line).Count != 0)
				{
					int count = 0;
					foreach (DocPosAbs pos in ExDocumentIFImg.GetImagePositions(this, start.Line))
						if (pos.Column <= start.Column)
							count++;
					start.Column += count;
				}

				DocPosAbs end = ExDocumentIFTxt.OffsetToTextPositionW_NLCR(this, index + search.Length);
				if (end != null && ExDocumentIFImg.GetImagePositions(this, end.Line).Count != 0)
				{
					int count = 0;
					foreach (DocPosAbs pos in ExDocumentIFImg.GetImagePositions(this, end.Line))
						if (pos.Column < end.Column)
							count++;
					end.Column += count;
				}

				this.Remove(start, end);
				ExDocumentIFTxt.Insert(this, start, replace);

				return true;
			}
			return false;
		}

		public FormatInformation[] GetFormatAt(DocPosAbs pos)
		{
			DocPosAbs txtpos = GetTextPosition(pos);
			int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);
			FormatInformation[] keys = FormatMng.GetFormats(offset, 0);
			foreach (FormatInformation key in keys)
				key.Start -= offset;
			return keys;
		}

		/// <summary>
		/// Gets the font at the given position.
		/// </summary>
		/// <param name="pos">The position to look at.</param>
		/// <returns></returns>
		public Font getFontAt(DocPosAbs pos)
		{
			int offset = ExDocumentIFTxt.GetTextOffsetWONLCR(this, pos);

			FormatInformation formatInformation = this.GetFormatAt(pos)
				.Where(p => p.Start <= 0)
				.OrderBy(p => p.Start).Reverse().FirstOrDefault();
			return formatInformation == null ? DefaultFormat.Format.Font : formatInformation.Format.Font;
		}

		/// <summary>
		/// Returns the information about the formats used in the given line.
		/// </summary>
		/// <param name="line">The line number for which to return the information.</param>
		/// <returns>An array of <see cref="FormatInformation"/> objects.</returns>
		public FormatInformation[] GetFormats(int line)
		{
			int start = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, DocPosFac.Create(line, 0));
			FormatInformation[] infos = FormatMng.GetFormats(start, ExDocumentIFTxt.GetLine(this, line).Length);

			// Fix the Start value for each info entry
			foreach (FormatInformation info in infos)
			{
				int s = info.Start - start;
				info.Start = Math.Max(s, 0);
				if (s < 0)
					info.Length += s;
			}
			return infos;
		}

		/// <summary>
		/// Gets the formats within the specified selection.
		/// </summary>
		/// <param name="start">The start position.</param>
		/// <param name="end">The end position.</param>
		/// <returns>
		/// An array of selections (ordered by the <see cref="T:Selection.Start"/> value) with the
		/// associated formatting.
		/// </returns>
		public FormatInformation[] GetFormats(DocPosAbs start, DocPosAbs end)
		{
			int s = ExDocumentIFTxt.GetTextOffsetWONLCR(this, start);
			int e = ExDocumentIFTxt.GetTextOffsetWONLCR(this, end);

			FormatInformation[] infos = FormatMng.GetFormats(s, e - s);

			// Fix the Start value for each info entry
			foreach (FormatInformation info in infos)
			{
				int d = info.Start - s;
				info.Start = Math.Max(d, 0);
				if (d < 0)
					info.Length += d;
			}
			return infos;
		}

		public FormatInformation[] RawFormats
		{
			get
			{
				// Make a copy of all segments, add the length of each selection to the Format instance, then
				// sort the segments
				Dictionary<GeneralSelection, FormatInformation> dict = FormatMng.Segments;
				List<FormatInformation> list = new List<FormatInformation>(dict.Count);
				foreach (GeneralSelection pair in dict.Keys)
				{
					FormatInformation info = dict[pair];
					info.Start = pair.Start;
					info.Length = pair.Length;
					list.Add(info);
				}
				list.Sort();
				return list.ToArray();
			}
		}

		/// <summary>
		/// Determine the position within the text buffer for the given position.
		/// </summary>
		/// <param name="pos">The <see cref="Telvinia.Data.DocPos"/> instance.</param>
		/// <returns>A new position instande with the values from the <c>pos</c> parameter corrected according to the document image data.</returns>
		public DocPosAbs GetTextPosition(DocPosAbs pos)
		{
			return GetTextPosition(pos.Line, pos.Column);
		}

		/// <summary>
		/// Determine the position within the text buffer for the given position.
		/// </summary>
		/// <param name="line">The line.</param>
		/// <param name="column">The column.</param>
		/// <returns>A new position instande with the values from the <c>pos</c> parameter corrected according to the document image data.</returns>
		public DocPosAbs GetTextPosition(int line, int column)
		{
			DocPosAbs txtpos = DocPosFac.Create(line, column);

			txtpos.Column -= ExDocumentIFImg.GetImages(this, txtpos.Line, 0, txtpos.Column).Count;
			txtpos.Column = Math.Max(txtpos.Column, 0);
			return txtpos;
		}

		public int GetTextOffset(int line, int column)
		{
			return ExDocumentIFTxt.GetTextOffsetWONLCR(this, DocPosFac.Create(line, column));
		}

		/// <summary>
		/// Gets the length of the line up to the linebreak plus the two characters for
		/// the linebreak (CRLF) added to the specified offset.
		/// </summary>
		public int includeNLCRtoOffset(int offset)
		{
			int remainder = offset;
			int add = 0;
			for (int i = 0; i < this.LineCount; ++i)
			{
				int linelength = this.Lines.GetLengthWONLCR(i);
				if (remainder <= linelength)
					break;
				remainder -= linelength;
				add += 2;
			}
			return add + offset;
		}

		/// <summary>
		/// Gets the length of the line up to the linebreak plus the two characters for
		/// the linebreak (CRLF) removed from the specified offset.
		/// </summary>
		public int removeNLCRfromOffset(int offset)
		{
			int remainder = offset;
			int i = 0;
			for ( ; i < this.LineCount; ++i)
			{
				if (remainder <= this.Lines.GetLengthWONLCR(i))
					break;
				remainder -= this.Lines.GetLengthWONLCR(i) + 2;
			}
			return offset - i * 2;
		}

		/// <summary>
		/// Gets the real position (accounts for inserted images) within the document for the given position.
		/// </summary>
		/// <param name="pos">The position from within the textbuffer.</param>
		/// <returns>The position accounted for image data.</returns>
		public DocPosAbs GetRealPosition(DocPosAbs pos)
		{
			return GetRealPosition(pos.Line, pos.Column);
		}

		/// <summary>
		/// Gets the real position (accounts for inserted images) within the document for the given position.
		/// </summary>
		/// <param name="offset">The character offset from with in the textbuffer.</param>
		/// <returns>The position accounted for image data.</returns>
		public DocPosAbs GetRealPosition(int offset)
		{
			DocPosAbs pos = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, offset);
			return GetRealPosition(pos.Line, pos.Column);
		}

		/// <summary>
		/// Gets the real position (accounts for inserted images) within the document for the given position.
		/// </summary>
		/// <param name="line">The line within the textbuffer.</param>
		/// <param name="column">The column within the textbuffer.</param>
		/// <returns>The position accounted for image data.</returns>
		public DocPosAbs GetRealPosition(int line, int column)
		{
			DocPosAbs txtpos = DocPosFac.Create(line, column);

			txtpos.Column += ExDocumentIFImg.GetImages(this, txtpos.Line, 0, txtpos.Column).Count;

			return txtpos;
		}

		public void Insert(DocPosAbs pos, int length, FormatInformation format)
		{
			if (ReadOnly) return;

			// Convert the position to a position within the buffer
			DocPosAbs txtpos = GetTextPosition(pos);

			// Determine the start offset
			int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);

			// Add a new format segment with the given format and length
			GeneralSelection segment = SelectionFactory.CreateFromOffsetAndLength(offset, length, -1);
			FormatMng.Insert(segment, format);

			// Let the undo stack keep track on the modification
			this.UndoStack.Push(new UndoInsertFormat(segment, format, false));

			// Let all registered event handlers know of the modifications
			OnFormatChanged(new DocFmtEvArgs(offset, false));
		}

		public void Insert(GeneralSelection segment, FormatInformation format)
		{
			if (ReadOnly) return;

			// Add a new format segment with the given format and length
			FormatMng.Insert(segment, format);

			// Let the undo stack keep track on the modification
			this.UndoStack.Push(new UndoInsertFormat(segment, format, false));

			// Let all registered event handlers know of the modifications
			OnFormatChanged(new DocFmtEvArgs(segment.Start, false));
		}

		public void RemoveFormat(GeneralSelection segment)
		{
			if (ReadOnly) return;

			FormatMng.Remove(segment);

			// Let all registered event handlers know of the modifications
			OnFormatChanged(new DocFmtEvArgs(segment.Start, false));
		}

		public void ClearFormat(DocPosAbs pos, int length)
		{
			if (ReadOnly)
				return;

			// Convert the position to a position within the buffer
			DocPosAbs txtpos = GetTextPosition(pos);

			// Determine the start offset
			int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);

			FormatMng.ClearFormats(offset, length);

			// Let all registered event handlers know of the modifications
			OnFormatChanged(new DocFmtEvArgs(offset, true));
		}

		public void ClearFormats()
		{
			FormatMng.Segments.Clear();
			OnFormatChanged(new DocFmtEvArgs(0, true));
		}

		public void Draw(Graphics g, Rectangle clip)
		{
			if (DrawDelegate != null) DrawDelegate(this, g, clip);
		}

		public void ResetSelection()
		{
			foreach (ImageEntryIF image in ExDocumentIFImg.GetImages(this))
				image.Selected = false;
			// Selection
			selStart = DocPosFac.Create(0, 0);
			selEnd = DocPosFac.Create(0, 0);
			sel.Reset();
		}

		/// <summary>
		/// Sets the selection start and end to the two given character offsets without taking the
		/// line-break characters (CRLF) into consideration. The offsets per se are treated likewise.
		/// </summary>
		/// <param name="Start">The Start character-offset.</param>
		/// <param name="End">The End character-offset.</param>
		public void SelectWONLCR(int Start, int End)
		{
			Select(ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, Start),
				ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, End));
		}

		/// <summary>
		/// Sets the selection start and end to the two given character offsets with taking the
		/// line-break characters (CRLF) into consideration. The offsets per se are treated likewise.
		/// </summary>
		/// <param name="Start">The Start character-offset.</param>
		/// <param name="End">The End character-offset.</param>
		public void SelectW_NLCR(int Start, int End)
		{
			Select(ExDocumentIFTxt.OffsetToTextPositionW_NLCR(this, Start),
				ExDocumentIFTxt.OffsetToTextPositionW_NLCR(this, End));
		}

		/// <summary>
		/// Adjusts the selection start and end.
		/// </summary>
		/// <param name="start">The position of the selection start.</param>
		/// <param name="end">The position of the selection end.</param>
		public void Select(DocPosAbs start, DocPosAbs end)
		{
			// Swap the instances if start is greater than end
			if (start.CompareTo(end) > 0)
			{
				DocPosAbs temp = end;
				end = start;
				start = temp;
			}

			// Validate the start position within range. A given line value less than 0 will
			// set start to zero, a line value greater than the bounds will set the line value,
			// to the last line. Should the column value be out of bounds the end of the line
			// will be used.
			// Do the same for the end position
			start.Line = Math.Min(Math.Max(0, start.Line), this.LineCount - 1);
			start.Column = Math.Max(0, start.Column);
			start.Column = Math.Min(ExDocumentIFLine.GetLineLength(this, start.Line), start.Column);

			end.Line = Math.Min(this.LineCount - 1, Math.Max(end.Line, 0));
			end.Column = Math.Max(0, end.Column);
			end.Column = Math.Min(ExDocumentIFLine.GetLineLength(this, end.Line), end.Column);

			// Copy the values
			this.selStart = DocPosFac.Create(start.Line, start.Column);
			this.selEnd = DocPosFac.Create(end.Line, end.Column);

			DocPosAbs txtStart = this.GetTextPosition(start);
			DocPosAbs txtEnd = this.GetTextPosition(end);

			int selLength = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtEnd) -
							ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtStart);
			foreach (DocPosAbs p in ExDocumentIFImg.GetImagePositions(this))
			{
				var img = this.ImgColl[p];
				if (p.Line == start.Line)
					img.Selected = start.Line == end.Line ?
						(p.Column >= start.Column && p.Column < end.Column) :
						p.Column >= start.Column;
				else if (p.Line == end.Line)
					img.Selected = p.Column < end.Column;
				else
					img.Selected = p.Line > start.Line && p.Line < end.Line;
			}
			this.sel.Select(ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtStart), selLength);
		}

		/// <summary>
		/// Returns the currently selected text within a new document.
		/// </summary>
		/// <returns>The new selected document.</returns>
		public DocumentIF GetCurrentSelection()
		{
			return !HasSelected ? GetSelection(DocPosFac.Create(0, 0), DocPosFac.Create(0, 0)) :
				GetSelection(SelectionStart, SelectionEnd);
		}

		/// <summary>
		/// Returns the selected text within the new document.
		/// </summary>
		/// <param name="start">The position of the start of the selection.</param>
		/// <param name="end">The position of the end of the selection.</param>
		/// <returns>The new document containing the selected text. Also copies any mapped images within the selection.</returns>
		public DocumentIF GetSelection(DocPosAbs start, DocPosAbs end)
		{
			DocPosAbs txtStart = GetTextPosition(start);
			DocPosAbs txtEnd = GetTextPosition(end);

			int offset = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtStart);
			int length = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtEnd) - offset;

			// Create a new document with the same content type:
			// Needed to differentiate between TextElement and WordProcesor
			DocumentIF doc = new Document(this.ContentType, this.DefaultFormat);
			if (DefaultFormat != null && DefaultFormat != null)
				doc.DefaultFormat = DefaultFormat.Clone();
			doc.DrawDelegate = this.DrawDelegate;

			if (start.Line == end.Line)
			{
				string line = this.GetText(start, end);
				ExDocumentIFTxt.Insert(doc, 0, 0, line);

                this.copyToFormats(doc, offset, length);
                this.copyToImages(doc, start.Line, start.Column, end.Column, 0);
            }
			else
			{
				int lineNumber = 1;
				string line;

				line = ExDocumentIFTxt.GetLine(this, txtStart.Line).Substring(txtStart.Column);
				if (line == "")
					doc.InsertNL(0, 0);
				else
					ExDocumentIFTxt.Insert(doc, 0, 0, line);
				this.copyToImages(doc, start.Line, start.Column, -1, 0);

				for (int i = start.Line + 1; i < end.Line; i++)
				{
					line = ExDocumentIFTxt.GetLine(this, i);
					if (line == "")
						doc.InsertNL(lineNumber, 0);
					else
						ExDocumentIFTxt.Insert(doc, lineNumber, 0, line);
					this.copyToImages(doc, i, 0, -1, lineNumber);
					lineNumber++;
				}

				line = ExDocumentIFTxt.GetLine(this, txtEnd.Line).Substring(0, txtEnd.Column);
				if (line == "")
					doc.InsertNL(end.Line - start.Line, 0);
				else
					ExDocumentIFTxt.Insert(doc, end.Line - start.Line, 0, line);
				this.copyToImages(doc, end.Line, 0, end.Column, end.Line - start.Line);

                this.copyToFormats(doc, offset, length);
            }
			
			return doc;
		}

		/// <summary>
		/// Merges the specified document at the specified position.
		/// </summary>
		/// <param name="doc">The document to merge.</param>
		/// <param name="pos">The position or where to merge the document at.</param>
		/// <param name="queued">Whether to add the merge to the undo queue.</param>
		/// <returns>The position just after where the documents were merged.</returns>
		public DocPosAbs Merge(DocumentIF doc, DocPosAbs pos, bool queued)
		{
			if (ReadOnly)
				return EmptyPosition.Instance;

			string text = ExDocumentIFTxt.GetLine(doc, 0);
			DocPosAbs end = DocPosFac.Create(pos.Line, pos.Column);
			DocPosAbs txtpos = GetTextPosition(pos);
			int buffstart = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);

			int start = buffstart;

			// Update the document
			//  - insert the new text
			//  - update the images within the document

			// Insert the first line of the merged document:
			// note that the remaining lines are manually inserted below
			TxtBuffer.Insert(buffstart, text);
			Lines.Insert(pos.Line, text.Length);
			ImgColl.MoveImages(pos.Line, pos.Column, text.Length);
			this.FormatMng.MoveFormats(buffstart, text.Length);
			List<GeneralSelection[]> formatSplits = FormatMng.SplitFormats(buffstart, text.Length);

			this.copyFromImages(doc, 0, pos);

			end.Column += ExDocumentIFLine.GetLineLength(doc, 0);

			if (doc.LineCount > 1)
			{
				Lines.InsertNewLine(pos.Line, txtpos.Column + text.Length);
				ImgColl.InsertNewLine(pos.Line, pos.Column + text.Length + ExDocumentIFImg.GetImages(doc, 0).Count);

				// Insert the remaining lines
				for (int i = 1; i < doc.LineCount - 1; i++)
				{
					int line = pos.Line + i;
					buffstart = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, DocPosFac.Create(line, 0));
					text = ExDocumentIFTxt.GetLine(doc, i);

					Lines.InsertNewLine(line, 0);
					Lines.Insert(line, text.Length);
					ImgColl.InsertNewLine(line, 0);
					TxtBuffer.Insert(buffstart, text);

					this.FormatMng.MoveFormats(buffstart, text.Length);

					this.copyFromImages(doc, i, DocPosFac.Create(line, 0));
				}

				// Merge the last line
				txtpos = DocPosFac.Create(pos.Line + doc.LineCount - 1, 0);
				buffstart = ExDocumentIFTxt.PositionToTextOffsetWONLCR(this, txtpos);
				text = ExDocumentIFTxt.GetLine(doc, doc.LineCount - 1);

				Lines.Insert(txtpos.Line, text.Length);

				TxtBuffer.Insert(buffstart, text);
				ImgColl.MoveImages(txtpos.Line, 0, text.Length);
				this.FormatMng.MoveFormats(buffstart, text.Length);
				this.copyFromImages(doc, doc.LineCount - 1, txtpos);

				end.Line += doc.LineCount - 1;
				end.Column = ExDocumentIFLine.GetLineLength(doc, doc.LineCount - 1);
			}
			this.copyFromFormats(doc, start);
			this.UndoStack.Push(new UndoMerge(pos, end, doc, formatSplits, queued));
			this.onDocumentChanged(start, Telvinia.Data.Base.EnumDocEvent.Insert);

			return end;
		}

		/// <summary>
		/// Changes the font for the whole document.
		/// </summary>
		/// <param name="fnt">The font.</param>
		public void ChangeFont(Font fnt)
		{
			if (ReadOnly) return;

			foreach (FormatInformation info in FormatMng.Segments.Values)
				info.Format.Font = (Font)fnt.Clone();

			DefaultFormat.Format.Font = (Font)fnt.Clone();

			OnFormatChanged(new DocFmtEvArgs(0, true));
		}

		/// <summary>
		/// Changes the foreground (text) color for the document.
		/// </summary>
		/// <param name="fg">The foreground color.</param>
		public void ChangeFgCol(Color fg)
		{
			if (ReadOnly) return;

			foreach (FormatInformation info in FormatMng.Segments.Values)
				info.Format.FgColor = fg;

			DefaultFormat.Format.FgColor = fg;

			OnFormatChanged(new DocFmtEvArgs(0, true));
		}

		/// <summary>
		/// Changes the background color for the document.
		/// </summary>
		/// <param name="bg">The background color.</param>
		public void ChangeBgCol(Color bg)
		{
			if (ReadOnly) return;

			foreach (FormatInformation info in FormatMng.Segments.Values)
				info.Format.BgColor = bg;

			DefaultFormat.Format.BgColor = bg;

			OnFormatChanged(new DocFmtEvArgs(0, true));
		}

		/// <summary>
		/// Sets the specified formats.
		/// </summary>
		/// <param name="keys">The keys specifiying the formatted segments.</param>
		/// <param name="values">The values holding the formatting information.</param>
		/// <exception cref="System.ArgumentException">arrays are not of equal length;keys, values</exception>
		/// <remarks>This is an internal method and hence does not create undo information.</remarks>
		public void SetFormats(GeneralSelection[] keys, FormatInformation[] values)
		{
			if (ReadOnly) return;
			if (keys.Length != values.Length)
				throw new ArgumentException("arrays are not of equal length", "keys, values");

			this.FormatMng.Segments.Clear();

			for (int i = 0; i < keys.Length; i++)
				this.FormatMng.Segments[keys[i]] = values[i];

			OnFormatChanged(new DocFmtEvArgs(0, true));
		}

		/// <summary>
		/// Clears the internal text- and image-buffers.
		/// </summary>
		public void Clear()
		{
			if (ReadOnly) return;

			UndoStack.AcceptChanges = false;
			UndoStack.Clear();
			selStart = DocPosFac.Create(0, 0);
			selEnd = DocPosFac.Create(0, 0);
			sel.Changed -= hSelectionChanged;
			sel.Start = 0;
			sel.Length = 0;
			sel.Changed += hSelectionChanged;
			FormatMng.Segments.Clear();
			TxtBuffer.Clear();
			ImgColl.Clear();
			Lines.Clear();
			// Add the first line, otherwise Lines.Count is zero...
			// must be done after the clear call. Required by ErrorProvider (see TextEditControl)
			Lines.Add(0);
			UndoStack.AcceptChanges = true;
			OnCleared(EventArgs.Empty);
		}

		/// <summary>
		/// Clears the text content of the internal text buffer but restores the mapped images
		/// after the clear operation.
		/// </summary>
		public void ClearText()
		{
			if (this.ReadOnly)
				return;

			int lineNumber = 0;
			var images = this.ImgColl.Imgs.ToList();

			// Clear everything
			this.Clear();

			this.UndoStack.AcceptChanges = false;
			foreach (ImageEntryIF image in images)
				ExDocumentIFTxt.Insert(this, 0, lineNumber++, image.Image);
			this.UndoStack.AcceptChanges = true;
		}

		public void ChangeCasing(DocPosAbs start, DocPosAbs end, CharCasing casing, Cul culture)
		{
			int sIdx = ExDocumentIFTxt.GetTextOffsetWONLCR(this, start);
			int eIdx = ExDocumentIFTxt.GetTextOffsetWONLCR(this, end);
			int len = eIdx - sIdx;
			string text = TxtBuffer.GetText(sIdx, len);
			switch (casing)
			{
				case CharCasing.Upper:
					text = text.ToUpper(culture);
					break;
				case CharCasing.Lower:
					text = text.ToLower(culture);
					break;
			}
			TxtBuffer.Remove(sIdx, len);
			TxtBuffer.Insert(sIdx, text);
		}

		public void InvertCasing(DocPosAbs start, DocPosAbs end, Cul cul)
		{
			int sIdx = ExDocumentIFTxt.GetTextOffsetWONLCR(this, start);
			int eIdx = ExDocumentIFTxt.GetTextOffsetWONLCR(this, end);
			int len = eIdx - sIdx;
			string text = TxtBuffer.GetText(sIdx, len).Invert(cul);
			TxtBuffer.Remove(sIdx, len);
			TxtBuffer.Insert(sIdx, text);
		}

		/// <summary>
		/// Get a collection of the line begins, the collection can be used to obtain the
		/// line indices.
		/// </summary>
		/// <returns>The collection of line start indices.</returns>
		public List<int> getAllLineStarts()
		{
			int start = 0;
			return new int[this.LineCount].Select(p => ExDocumentIFTxt.GetTextOffsetWONLCR(this, DocPosFac.Create(start++, 0))).ToList();
		}

		/// <summary>
		/// Get the text start index and the text stop index for the specified line number.
		/// </summary>
		/// <param name="line">The line number to retrieve the indices from.</param>
		/// <returns>A general selection contianing the line's start index and stop index.</returns>
		public GeneralSelection getLineIndices(int line)
		{
			if (this.LineCount <= line | line < 0)
				throw new ArgumentOutOfRangeException("lineNumber non existent");

			int lnStart = ExDocumentIFLine.GetLineStart(this, line);
			int lnEnd = this.LineCount > line + 1 ? ExDocumentIFLine.GetLineStart(this, line + 1) : this.TxtBuffer.Length;
			return SelectionFactory.CreateFromStartAndStop(lnStart, lnEnd, -1);
		}

		/// <summary>
		/// Get the text start indices and stop indices for all lines.
		/// </summary>
		/// <returns>A list of <see cref="GeneralSelection"/> instances (i.e. text start and stop indices for all lines).</returns>
		public GeneralSelection[] getAllLineIndices()
		{
			GeneralSelection[] result = new GeneralSelection[this.LineCount];
			List<int> starts = this.getAllLineStarts();
			for (int i = 0; i < starts.Count - 1; i++)
			{
				result[i] = SelectionFactory.CreateFromStartAndStop(starts[i], starts[i + 1], -1);
			}
			result[starts.Count - 1] = SelectionFactory.CreateFromOffsetAndLength(starts[starts.Count - 1],
				this.TxtBuffer.Length - starts[starts.Count - 1], -1);
			return result;
		}

		/// <summary>
		/// The format segments as returned from the FormattingManager
		/// </summary>
		/// <param name="segs"></param>
		public void MergeSegments(List<GeneralSelection[]> segs)
		{
			foreach (GeneralSelection[] arr in segs)
				this.FormatMng.MergeFormats(arr[0], arr[1]);
		}

		private void OnTextChanged(object sender = null, EventArgs args = null)
		{
			if (TextChanged != null) TextChanged();
		}

		private void OnDocumentChanged(DocEvArgs e)
		{
			if (evDocChg != null) evDocChg(e);
		}

		private void OnFormatChanged(DocFmtEvArgs e)
		{
			if (evFmtChg != null) evFmtChg(e);
		}

		private void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null) SelectionChanged();
		}

		private void OnCleared(EventArgs e)
		{
			if (Cleared != null) Cleared();
		}

		private DocPosAbs insertRawText(DocPosAbs pos, int offset, string text)
		{
			DocPosAbs txtpos = GetTextPosition(pos);
			DocPosAbs newpos = DocPosFac.Create(pos.Line, pos.Column);

			// Split the text into the individual lines and re-insert without breaks
			// Supporting only Windows line terminators.
			string[] lines = Regex.Split(text, S.ENL);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				TxtBuffer.Insert(offset, line);
				Lines.Insert(txtpos.Line, line.Length);
				foreach (GeneralSelection p in FormatMng.GetFormatSegments(offset, 0))
					p.Length += line.Length;

				// Move the formats and images
				FormatMng.MoveFormats(offset, line.Length);
				ImgColl.MoveImages(newpos.Line, newpos.Column, line.Length);

				// Adjust the column position
				txtpos.Column += line.Length;
				newpos.Column += line.Length;

				if (i != lines.Length - 1)
				{
					// If there's more to insert, insert a new line and readjust the line-properties
					Lines.InsertNewLine(txtpos.Line, txtpos.Column);
					ImgColl.InsertNewLine(newpos.Line, newpos.Column);
				}

				txtpos.Line++;
				txtpos.Column = 0;

				newpos.Line++;
				newpos.Column = 0;
				offset += line.Length; // Adjust the insert position
			}
			txtpos.Column = lines[lines.Length - 1].Length;
			txtpos.Line--;

			// Add an undo operation
			this.UndoStack.Push(new UndoInsertText(pos, txtpos, text, false));

			return txtpos;
		}

		/// <summary>
		/// Position to textoffset wonlcr.
		/// </summary>
		/// <param name="line">The line to get the text length from.</param>
		/// <param name="col">The column within the line.</param>
		/// <returns>The text offset at the specified position.</returns>
		public int PositionToTextOffsetWONLCR(int line, int col)
		{
			int retval = 0;
			if (line < 0 || col < 0)
				return 0;

			if (line >= this.LineCount)
				return this.Lines.TotalLength;

			for (int i = 0; i < line; ++i)
				retval += this.Lines.GetLengthWONLCR(i);

			if (col > this.Lines.GetLengthWONLCR(line))
				col = this.Lines.GetLengthWONLCR(line);

			return retval + col;
		}

		/// <summary>
		/// Position to textoffset w_nlcr.
		/// </summary>
		/// <param name="line">The line to get the text length from.</param>
		/// <param name="col">The column within the line.</param>
		/// <returns>The text offset at the specifiec position (i.e. including line break characters).</returns>
		public int PositionToTextOffsetW_NLCR(int line, int col)
		{
			int retval = 0;
			if (line < 0 || col < 0)
				return 0;

			if (line >= this.LineCount)
				return this.Lines.TotalLength;

			for (int i = 0; i < line; ++i)
				retval += this.Lines.GetLengthW_NLCR(i);

			if (col > this.Lines.GetLengthWONLCR(line))
				col = this.Lines.GetLengthWONLCR(line);

			return retval + col;
		}

		private int positionToOffset(DocPosAbs pos)
		{
			int lineStart = 0;
			if (pos.Line >= this.LineCount)
				return this.Lines.TotalLength + this.ImgColl.Count;

			for (int i = 0; i < pos.Line; ++i)
			{
				lineStart += this.Lines.GetLengthWONLCR(i);
				lineStart += ExDocumentIFImg.GetImages(this, i).Count;
			}

			int lineLength = this.Lines.GetLengthWONLCR(pos.Line) + ExDocumentIFImg.GetImages(this, pos.Line).Count;
			if (pos.Column <= lineLength)
				return lineStart + pos.Column;

			throw new ArgumentOutOfRangeException("pos.Column", pos.Column, "Column exceeds the maximum length of the line");
		}

		/// <summary>
		/// Get the selected images, i.e. all selected images are added to a list and returned as array.
		/// </summary>
		/// <returns>The array of selected image entries</returns>
		private ImageEntryIF[] getSelectedImages()
		{
			List<ImageEntryIF> imgs = new List<ImageEntryIF>();
			if (this.HasSelected)
			{
				foreach (ImageEntryIF item in ExDocumentIFImg.GetImages(this))
					if (item.Selected)
						imgs.Add(item);
			}
			return imgs.ToArray();
		}

		private void copyToImages(DocumentIF doc, int line, int start, int end, int toline)
		{
			List<DocPosAbs> poss = new List<DocPosAbs>(this.ImgColl.getPoss());
			poss.Sort();
			foreach (DocPosAbs pos in poss)
				if ((pos.Line == line) && (pos.Column >= start))
					if (end == -1 || (end != -1 && pos.Column < end))
					{
						ImageEntryIF entry = this.ImgColl[pos];
						ExDocumentIFTxt.Insert(doc, toline, pos.Column - start, entry.Image.Clone());
					}
		}

		private void copyToFormats(DocumentIF doc, int offset, int length)
		{
			int endpos = offset + length;
			foreach (GeneralSelection seg in this.FormatMng.Segments.Keys)
			{
				GeneralSelection temp;
				if (seg.Start < offset && seg.Stop > offset)
					temp = SelectionFactory.CreateFromOffsetAndLength(0, Math.Min(seg.Stop - offset, length),
						seg.ID);
				else if (seg.Start >= offset && seg.Stop <= endpos)
					temp = SelectionFactory.CreateFromOffsetAndLength(seg.Start - offset, seg.Length, seg.ID);
				else if (seg.Start < endpos && seg.Stop > endpos)
					temp = SelectionFactory.CreateFromOffsetAndLength(seg.Start - offset, endpos - seg.Start,
						seg.ID);
				else
					temp = null;

				if (temp != null)
				{
					FormatInformation fmt = this.FormatMng.Segments[seg];
					doc.FormatMng.Insert(temp, fmt.Clone());
				}
			}
		}

		private void copyFromImages(DocumentIF doc, int docline, DocPosAbs pos)
		{
			foreach (DocPosAbs imgpos in doc.ImgColl.getPoss())
				if (imgpos.Line == docline)
				{
					ImageEntryIF entry = doc.ImgColl[imgpos];
					ImgColl.Insert(DocPosFac.Create(pos.Line, imgpos.Column + pos.Column),
						entry.Image.Clone());
				}
		}

		private bool compareFormats(FormatInformation fmt1, FormatInformation fmt2)
		{
			if (fmt1.Format.BgColor.Equals(fmt2.Format.BgColor))
				if (fmt1.Format.FgColor.Equals(fmt2.Format.FgColor))
					if (fmt1.Format.Font.Equals(fmt2.Format.Font))
						return true;
			return false;
		}

		private void copyFromFormats(DocumentIF doc, int offset)
		{
			List<GeneralSelection> toberemoved = new List<GeneralSelection>();
#pragma warning disable IDE0008 // Use explicit type
			var s1 = doc.FormatMng.Segments;
			var s2 = this.FormatMng.Segments;
#pragma warning restore IDE0008 // Use explicit type
			int ofs = ExDocumentIFTxt.GetText(doc).Length;
			foreach (var k1 in s1.Keys)
			{
				bool changed = false;
				GeneralSelection seg = SelectionFactory.CreateFromOffsetAndLength(k1.Start + offset, k1.Length,
					k1.ID);
				foreach (var k2 in s2.Keys)
				{
					bool comp = compareFormats(s1[k1], s2[k2]);
					if ((k1.ID == k2.ID) & comp)
					{
						if (k1.Start == 0 && k2.Stop == offset)
						{
							seg.Start = k2.Start;
							seg.Length += k2.Length;
							toberemoved.Add(k2);
							changed = true;
						}
						else if (k1.Stop == ofs && k2.Start == offset + ofs)
						{
							seg.Start = Math.Min(seg.Start, k1.Start + offset);
							seg.Length += k2.Length;
							toberemoved.Add(k2);
							changed = true;
						}
					}
				}
				if (changed)
					this.FormatMng.Insert(seg, s1[k1]);
				else
					this.FormatMng.Insert(
						SelectionFactory.CreateFromOffsetAndLength(k1.Start + offset, k1.Length, k1.ID),
						s1[k1]);
			}
			foreach (GeneralSelection seg in toberemoved)
				this.FormatMng.Remove(seg);
		}

		/// <summary>
		/// Raises the document-changed event for the text range starting at the given offset.
		/// </summary>
		private void onDocumentChanged(int offset, int length, EnumDocEvent type)
		{
			DocPosAbs start = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, offset);
			DocPosAbs end;
			if (type == EnumDocEvent.Remove)
				end = DocPosFac.Create(start.Line, ExDocumentIFLine.GetLineLength(this, start.Line) - 1);
			else
			{
				end = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, offset + length);
				if (end == null)
					end = DocPosFac.Create(start.Line, ExDocumentIFLine.GetLineLength(this, start.Line) - 1);
				else
					end.Column += ExDocumentIFImg.GetImages(this, end.Line, 0, end.Column).Count;
			}
			start.Column += ExDocumentIFImg.GetImages(this, start.Line, 0, start.Column).Count;
			DocEvArgs e = new DocEvArgs(this, type, start, end);
			OnDocumentChanged(e);
		}

		/// <summary>
		/// Raises the document-changed event for the range from the given offset to the end of the document.
		/// </summary>
		private void onDocumentChanged(int offset, EnumDocEvent type)
		{
			DocPosAbs start = ExDocumentIFTxt.OffsetToTextPositionWONLCR(this, offset);
			DocPosAbs end = DocPosFac.Create(this.LineCount - 1, ExDocumentIFLine.GetLineLength(this, this.LineCount - 1) - 1);

			start.Column += ExDocumentIFImg.GetImages(this, start.Line, 0, start.Column).Count;
			DocEvArgs e = new DocEvArgs(this, type, start, end);
			OnDocumentChanged(e);
		}

		/// <summary>
		/// Forwards the <c>Changed</c> event of the document selection.
		/// </summary>
		private void hSelectionChanged(object sender, EventArgs e)
		{
			OnSelectionChanged(e);
		}

		/// <summary>
		/// Returns the string text of the document.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ExDocumentIFTxt.GetText(this).Replace("\r\n", "¶");
		}
	}
}
