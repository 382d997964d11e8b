/*
 * The editing surface of a TETextBox, hosted in its AreaControl. It holds the document, the caret and
 * the key actions, and lays out every document line: LineCache keeps one line analysis per line, which
 * the word breaks, the caret and the hit tests read. It paints the lines with their formats, images,
 * selection and misspelled words, and the drop position while text is dragged over it. Typing, the
 * selection, clipboard, undo/redo and spelling corrections are carried out on the document; the
 * document's undo stack records edits from the moment the document is set here. DrawPosition is the
 * scroll offset AreaControl sets; Padding lies around the content. Right-to-left content is laid out
 * from the right edge of a canvas as wide as the content or the area, whichever is wider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using Telvinia.Drawing.Text;
using Telvinia.Resources;
using Telvinia.Str;

namespace Telvinia.TE.Forms
{
    [ToolboxItem(false)]
    public class TextArea : ITextControl
    {
        #region Members

        private readonly TETextBox textbox;
        private readonly TextAreaMouseHandler mousehandler;
        private IntPtr context = Uniscribe.CreateContext();
        private readonly List<IntPtr> linecache = new List<IntPtr>();
        /// <summary>
        /// False after any change of the document or the layout settings; the line cache is then
        /// rebuilt on the next use.
        /// </summary>
        private bool layoutvalid;
        private DocumentIF doc;
        private SpellCollDoc spelling;
        private SpellCheckIF spellcheck;
        private Point drawposition;
        private int padding = 2;
        private int linespacing;

        #endregion

        #region Constructor

        public TextArea(TETextBox textbox)
        {
            this.textbox = textbox;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.AllowDrop = true;
            this.Cursor = Cursors.IBeam;
            this.Caret = new TextCaret(this);
            this.Doc = DocumentFactory.Create(TEContentType.Text);
            this.mousehandler = new TextAreaMouseHandler(this);
            this.addKeyActions();
        }

        private void addKeyActions()
        {
            add(new CaretStepLeft(), Keys.Left);
            add(new CaretStepRight(), Keys.Right);
            add(new CaretStepUp(), Keys.Up);
            add(new CaretStepDown(), Keys.Down);
            add(new CaretWordLeft(), Keys.Control | Keys.Left);
            add(new CaretWordRight(), Keys.Control | Keys.Right);
            add(new CaretPageUp(), Keys.PageUp);
            add(new CaretPageDown(), Keys.PageDown);
            add(new CaretLineStart(), Keys.Home);
            add(new CaretLineEnd(), Keys.End);
            add(new CaretDocStart(), Keys.Control | Keys.Home);
            add(new CaretDocEnd(), Keys.Control | Keys.End);
            add(new CaretMarkLeft(), Keys.Shift | Keys.Left);
            add(new CaretMarkRight(), Keys.Shift | Keys.Right);
            add(new CaretMarkUp(), Keys.Shift | Keys.Up);
            add(new CaretMarkDown(), Keys.Shift | Keys.Down);
            add(new CaretMarkWordLeft(), Keys.Control | Keys.Shift | Keys.Left);
            add(new CaretMarkWordRight(), Keys.Control | Keys.Shift | Keys.Right);
            add(new CaretMarkPageUp(), Keys.Shift | Keys.PageUp);
            add(new CaretMarkPageDown(), Keys.Shift | Keys.PageDown);
            add(new CaretMarkLineStart(), Keys.Shift | Keys.Home);
            add(new CaretMarkLineEnd(), Keys.Shift | Keys.End);
            add(new CaretMarkDocStart(), Keys.Control | Keys.Shift | Keys.Home);
            add(new CaretMarkDocEnd(), Keys.Control | Keys.Shift | Keys.End);
            add(new SelectWholeDoc(), Keys.Control | Keys.A);
            add(new EnterNewLine(), Keys.Return);
            add(new DeleteCharBack(), Keys.Back);
            add(new DeleteChar(), Keys.Delete);
            add(new InsertTabCharacter(), Keys.Tab);
            add(new SwitchEditMode(), Keys.Insert);
            add(new CopyToClipboard(), Keys.Control | Keys.C, Keys.Control | Keys.Insert);
            add(new CutToClipboard(), Keys.Control | Keys.X, Keys.Shift | Keys.Delete);
            add(new PasteFromClipboard(), Keys.Control | Keys.V, Keys.Shift | Keys.Insert);
            add(new Undo(), Keys.Control | Keys.Z);
            add(new Redo(), Keys.Control | Keys.Y);
        }

        private void add(IKeyAction action, params Keys[] keys)
        {
            action.Keys = keys;
            foreach (Keys k in keys)
                KeyActions[k] = action;
        }

        #endregion

        #region Events and Properties

        /// <summary>
        /// Raised whenever the size of the content may have changed.
        /// </summary>
        public event Action AreaSizeChanged;

        public TextCaret Caret { get; }

        public DocumentIF Doc
        {
            get { return doc; }
            set
            {
                if (doc != null)
                {
                    doc.evDocChg -= hDocChanged;
                    doc.evFmtChg -= hFmtChanged;
                    doc.Cleared -= docChanged;
                    doc.SelectionChanged -= Invalidate;
                }
                doc = value;
                doc.evDocChg += hDocChanged;
                doc.evFmtChg += hFmtChanged;
                doc.Cleared += docChanged;
                doc.SelectionChanged += Invalidate;
                // Parsing filled the document with undo recording off; edits from here on are undoable.
                doc.UndoStack.AcceptChanges = true;
                mousehandler?.ResetStates();
                SelectionOffset = DocPosFac.Create(0, 0);
                docChanged();
                Caret.Position = new Point(0, 0);
            }
        }

        /// <summary>
        /// The offset of the content in the area (the negative scroll position).
        /// </summary>
        public Point DrawPosition
        {
            get { return drawposition; }
            set
            {
                drawposition = value;
                Caret.ValidatePosition();
                Invalidate();
            }
        }

        public new int Padding
        {
            get { return padding; }
            set { padding = value; layoutChanged(); }
        }

        public bool IsRtl2
        {
            get { return RightToLeft == RightToLeft.Yes; }
        }

        public bool Multiline { get; set; } = true;

        public int MaximumLength { get; set; } = 100000;

        public bool KeepImages { get; set; }

        public SpellCheckIF SpellCheck
        {
            get { return spellcheck; }
            set { spellcheck = value; CheckSpelling(); }
        }

        public Dictionary<Keys, IKeyAction> KeyActions { get; } = new Dictionary<Keys, IKeyAction>();

        /// <summary>
        /// One line analysis per document line (see Uniscribe); IntPtr.Zero entries are analysed anew
        /// on the next use.
        /// </summary>
        public List<IntPtr> LineCache
        {
            get { ensureLayout(); return linecache; }
        }

        public int LineSpacing
        {
            get { return linespacing; }
            set { linespacing = value; layoutChanged(); }
        }

        /// <summary>
        /// While set, ResetSelection keeps the selection, so that a caret move can extend it.
        /// </summary>
        public bool SelectionLocked { get; set; }

        /// <summary>
        /// The anchor of the selection: the end that stays when the selection is extended.
        /// </summary>
        public DocPosAbs SelectionOffset { get; set; }

        /// <summary>
        /// The caret's pixel position as last placed by the user, kept while moving up and down.
        /// </summary>
        public Point _TmpCaretPosition { get; set; }

        #endregion

        #region Layout, sizes and hit tests

        private void ensureLayout()
        {
            if (layoutvalid && linecache.Count == doc.LineCount && !linecache.Contains(IntPtr.Zero))
                return;
            foreach (IntPtr ssa in linecache)
                Uniscribe.Free(ssa);
            linecache.Clear();
            using (Graphics g = IsHandleCreated ? CreateGraphics() : Graphics.FromHwnd(IntPtr.Zero))
                for (int i = 0; i < doc.LineCount; i++)
                    linecache.Add(Uniscribe.Analyse(context, g, textbox.Font, doc, i));
            layoutvalid = true;
        }

        private LineLayout layout(int line)
        {
            ensureLayout();
            return linecache[Math.Max(0, Math.Min(line, linecache.Count - 1))].Layout();
        }

        private void layoutChanged()
        {
            layoutvalid = false;
            AreaSizeChanged?.Invoke();
            Caret.ValidatePosition();
            Invalidate();
        }

        public Size GetAbsoluteSize()
        {
            ensureLayout();
            Size size = new Size(0, 2 * Padding);
            for (int i = 0; i < linecache.Count; i++)
            {
                Size s = GetAbsLineSize(i);
                size.Width = Math.Max(size.Width, s.Width);
                size.Height += s.Height;
            }
            return size;
        }

        /// <summary>
        /// The size of a line's content.
        /// </summary>
        public override Size GetLineSize(int line)
        {
            return layout(line).Size;
        }

        /// <summary>
        /// The room a line takes in the area: its content with the padding beside it and the line
        /// spacing below it.
        /// </summary>
        public Size GetAbsLineSize(int line)
        {
            Size s = layout(line).Size;
            return new Size(s.Width + 2 * Padding, s.Height + LineSpacing);
        }

        private int lineTop(int line)
        {
            int y = DrawPosition.Y + Padding;
            for (int i = 0; i < line; i++)
                y += GetAbsLineSize(i).Height;
            return y;
        }

        /// <summary>
        /// x of the right edge of right-to-left content.
        /// </summary>
        private int rtlRight(int x)
        {
            return x + Math.Max(GetAbsoluteSize().Width, ClientSize.Width) - Padding;
        }

        /// <summary>
        /// x of a point relative to the start of the lines.
        /// </summary>
        private int lineX(Point p)
        {
            return IsRtl2 ? rtlRight(DrawPosition.X) - p.X : p.X - DrawPosition.X - Padding;
        }

        public override Point GetPointFromLineColumn(int line, int column)
        {
            LineLayout l = layout(line);
            int x = l.Xs[Math.Max(0, Math.Min(column, l.Columns))];
            return new Point(IsRtl2 ? rtlRight(DrawPosition.X) - x : DrawPosition.X + Padding + x, lineTop(Math.Min(line, doc.LineCount - 1)));
        }

        /// <summary>
        /// The line at y: lines above the first or below the last count only as far as the area
        /// reaches (first or last line), beyond it there is none (-1).
        /// </summary>
        private int lineAt(int y, bool strict)
        {
            int top = lineTop(0);
            if (y < top)
                return !strict && y >= 0 ? 0 : -1;
            for (int i = 0; i < doc.LineCount; i++)
            {
                top += GetAbsLineSize(i).Height;
                if (y < top)
                    return i;
            }
            return !strict && y < ClientSize.Height ? doc.LineCount - 1 : -1;
        }

        public DocPosAbs GetPositionFromPoint(Point p)
        {
            CaretImagePos imagepos = CaretImagePos.None;
            return GetPositionFromPoint(p, ref imagepos);
        }

        /// <summary>
        /// The caret position nearest to the point, or EmptyPosition beyond the lines and the area.
        /// imagepos tells whether the point lies on an image left or right of that position.
        /// </summary>
        public DocPosAbs GetPositionFromPoint(Point p, ref CaretImagePos imagepos)
        {
            int line = lineAt(p.Y, false);
            imagepos = CaretImagePos.None;
            if (line < 0)
                return EmptyPosition.Instance;
            LineLayout l = layout(line);
            int x = lineX(p);
            int column = l.ColumnAt(x);
            LineLayout.Piece piece = l.PieceAt(x);
            if (piece != null && piece.Image != null)
                imagepos = column == piece.Column ? CaretImagePos.Left : CaretImagePos.Right;
            return DocPosFac.Create(line, column);
        }

        /// <summary>
        /// Where a context menu of the given size opened at screen point p goes: below the line under
        /// p, so that the line stays readable, or above it where the screen ends below.
        /// </summary>
        public Point getDesiredContextMenuLocation(Point p, Size menu)
        {
            Point c = PointToClient(p);
            int line = Math.Max(lineAt(c.Y, false), 0);
            Point top = PointToScreen(new Point(c.X, lineTop(line)));
            Rectangle screen = Screen.FromPoint(p).WorkingArea;
            int y = top.Y + GetAbsLineSize(line).Height;
            if (y + menu.Height > screen.Bottom)
                y = top.Y - menu.Height;
            return new Point(Math.Min(p.X, screen.Right - menu.Width), y);
        }

        public NCHit HitTest(Point screen)
        {
            return ClientRectangle.Contains(PointToClient(screen)) ? NCHit.Client : NCHit.Nowhere;
        }

        public bool HasContentAtPoint(Point p)
        {
            int line = lineAt(p.Y, true);
            int x = lineX(p);
            return line >= 0 && x >= 0 && x < layout(line).Width;
        }

        public FieldImageIF GetImageAt(Point p)
        {
            int line = lineAt(p.Y, true);
            return line < 0 ? null : layout(line).PieceAt(lineX(p))?.Image;
        }

        /// <summary>
        /// The column after the caret's character (a character with its combining marks, or an image).
        /// </summary>
        public int NextColumn()
        {
            return Caret.Column + clusterStep(Caret.Column, 1);
        }

        public int PrevColumn()
        {
            return Caret.Column - clusterStep(Caret.Column - 1, -1);
        }

        /// <summary>
        /// The columns taken by the text element at column (one for an image); dir tells whether it
        /// starts there (1) or ends there (-1).
        /// </summary>
        private int clusterStep(int column, int dir)
        {
            if (ExDocumentIFImg.HasImageAt(doc, Caret.Line, column, 1))
                return 1;
            string s = layout(Caret.Line).Text;
            int t = doc.GetTextPosition(DocPosFac.Create(Caret.Line, column)).Column;
            int[] starts = StringInfo.ParseCombiningCharacters(s);
            int i = Array.FindLastIndex(starts, st => st <= t);
            if (i < 0)
                return 1;
            int end = i + 1 < starts.Length ? starts[i + 1] : s.Length;
            return Math.Max(1, dir > 0 ? end - t : t + 1 - starts[i]);
        }

        #endregion

        #region Selection

        public void Select(DocPosAbs start, DocPosAbs end)
        {
            SelectionOffset = DocPosFac.Create(start);
            doc.Select(DocPosFac.Create(start), DocPosFac.Create(end));
            Invalidate();
            textbox.OnSelectionChanged();
        }

        /// <summary>
        /// Drops the selection, unless SelectionLocked.
        /// </summary>
        public void ResetSelection()
        {
            if (SelectionLocked)
                return;
            bool had = doc.HasSelected;
            doc.ResetSelection();
            SelectionOffset = DocPosFac.Create(Caret.Line, Caret.Column);
            if (had)
            {
                Invalidate();
                textbox.OnSelectionChanged();
            }
        }

        /// <summary>
        /// Selects from the anchor to newPos; without a selection, oldPos becomes the anchor.
        /// </summary>
        public void ExtendSelection(DocPosAbs oldPos, DocPosAbs newPos)
        {
            if (!doc.HasSelected)
                SelectionOffset = DocPosFac.Create(oldPos);
            doc.Select(DocPosFac.Create(SelectionOffset), DocPosFac.Create(newPos));
            Invalidate();
            textbox.OnSelectionChanged();
        }

        /// <summary>
        /// Deletes the selected content and puts the caret where it began. The removal itself is never
        /// queued: queued tells that a queued insertion follows (paste, drop), which undo takes back
        /// together with it.
        /// </summary>
        public void RemoveSelection(bool queued)
        {
            if (!doc.HasSelected || doc.ReadOnly)
                return;
            DocPosAbs start = doc.SelectionStart;
            doc.RemoveSelection();
            Caret.Position = new Point(start.Column, start.Line);
            SelectionOffset = start;
            Invalidate();
            textbox.OnSelectionChanged();
        }

        #endregion

        #region Editing

        /// <summary>
        /// A typed character replaces the selection (undone together with it), or in overwrite mode
        /// the character after the caret, and moves the caret past it.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || doc.ReadOnly)
                return;
            e.Handled = true;
            bool queued = false;
            if (doc.HasSelected)
            {
                if (KeepImages && doc.SelectionHasImage)
                    return;
                RemoveSelection(false);
                queued = true;
            }
            DocPosAbs pos = DocPosFac.Create(Caret.Line, Caret.Column);
            if (Caret.CaretMode == TextCaretMode.Overwrite && !queued && pos.Column < doc.GetLineLength(pos.Line)
                && !ExDocumentIFImg.HasImageAt(doc, pos, 1))
            {
                doc.Remove(pos, DocPosFac.Create(pos.Line, pos.Column + 1));
                queued = true;
            }
            if (doc.Size >= MaximumLength)
                return;
            doc.Insert(pos, e.KeyChar.ToString(), queued);
            Caret.Position = new Point(pos.Column + 1, pos.Line);
            _TmpCaretPosition = Caret.ScreenPosition;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return KeyActions.ContainsKey(keyData) || base.IsInputKey(keyData);
        }

        /// <summary>
        /// Keys not handled by a KeyDown subscriber run their key action.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && KeyActions.TryGetValue(e.KeyData, out IKeyAction action))
                e.Handled = e.SuppressKeyPress = action.Run(textbox);
        }

        public void Copy()
        {
            if (doc.HasSelected)
                Clipboard.SetDataObject(doc.GetCurrentSelection().getDO());
        }

        /// <summary>
        /// Copies the selection and deletes it, unless it holds images that are to be kept.
        /// </summary>
        public void Cut()
        {
            if (!doc.HasSelected)
                return;
            Copy();
            if (!(KeepImages && doc.SelectionHasImage))
                RemoveSelection(false);
        }

        /// <summary>
        /// Inserts the clipboard at the caret: a copied document with its formats and images (its
        /// text only where images are to be kept), else the text. queued makes undo take back the
        /// deletion before it too. False when nothing was inserted, also when the result would
        /// exceed MaximumLength.
        /// </summary>
        public bool Paste(bool queued)
        {
            IDataObject data = Clipboard.GetDataObject();
            if (doc.ReadOnly || data == null)
                return false;
            DocPosAbs pos = DocPosFac.Create(Caret.Line, Caret.Column);
            DocPosAbs end;
            string format = DataFormats.GetFormat(Data.RalroRix.Properties.Resources.DATAFORMAT).Name;
            DocumentIF pasted = data.GetDataPresent(format) ? data.GetData(format) as DocumentIF : null;
            if (pasted != null && !(KeepImages && pasted.ImgColl.Count > 0))
            {
                if (pasted.Size + doc.Size > MaximumLength)
                    return false;
                end = doc.Merge(pasted, pos, queued);
            }
            else
            {
                string text = pasted != null ? pasted.GetText() : (data.GetData(DataFormats.UnicodeText) ?? data.GetData(DataFormats.Text)) as string;
                if (text == null || text.Length + doc.Size > MaximumLength)
                    return false;
                // Line ends from other systems become the document's.
                text = text.Replace(S.ENL, "\n").Replace("\n", S.ENL);
                end = doc.Insert(pos, text, queued);
                if (text.IndexOf(S.ENL) < 0)
                    end = DocPosFac.Create(pos.Line, pos.Column + text.Length);
            }
            ResetSelection();
            Caret.Position = new Point(end.Column, end.Line);
            _TmpCaretPosition = Caret.ScreenPosition;
            return true;
        }

        /// <summary>
        /// Takes back the last edit; returns the position it happened at, or null.
        /// </summary>
        public DocPosAbs Undo()
        {
            ResetSelection();
            return doc.UndoStack.Undo();
        }

        public DocPosAbs Redo()
        {
            ResetSelection();
            return doc.UndoStack.Redo();
        }

        #endregion

        #region Spelling

        public void CheckSpelling()
        {
            spelling = spellcheck?.CheckDoc(doc.getLineTextsAll());
            Invalidate();
        }

        /// <summary>
        /// The misspelled word at pos (caret at its end included) and the suggestions for it, or null.
        /// </summary>
        public List<string> GetSpellEntriesAt(DocPosAbs pos, out string word)
        {
            WordEntry w = spellEntryAt(pos);
            word = w?.word;
            return w == null ? null : spellcheck.Suggest(w.word);
        }

        /// <summary>
        /// Replaces the misspelled word at pos with s, undone in one step.
        /// </summary>
        public void CorrectWordAt(DocPosAbs pos, string s)
        {
            WordEntry w = spellEntryAt(pos);
            if (w == null || doc.ReadOnly)
                return;
            LineLayout l = layout(pos.Line);
            DocPosAbs start = DocPosFac.Create(pos.Line, l.ColumnOfText(w.offset));
            DocPosAbs end = DocPosFac.Create(pos.Line, l.ColumnOfText(w.offset + w.word.Length - 1) + 1);
            ResetSelection();
            doc.Remove(start, end);
            doc.Insert(DocPosFac.Create(start), s, true);
            Caret.Position = new Point(start.Column + s.Length, start.Line);
        }

        private WordEntry spellEntryAt(DocPosAbs pos)
        {
            SpellCollLine entries = spellcheck == null ? null : spelling?.getLine(pos.Line);
            if (entries == null)
                return null;
            int t = doc.GetTextPosition(DocPosFac.Create(pos)).Column;
            return entries.Find(w => w.offset <= t && t <= w.offset + w.word.Length);
        }

        #endregion

        #region Painting

        /// <summary>
        /// Paints the document with its top left content corner at x + Padding, y + Padding, within clip.
        /// </summary>
        public void PaintDocument(Graphics g, Rectangle clip, int x, int y)
        {
            ensureLayout();
            DocPosAbs s = doc.SelectionStart, e = doc.SelectionEnd;
            Brush selbrush = (Brush)textbox.SelectionBackgroundColor ?? SystemBrushes.Highlight;
            System.Drawing.Region old = g.Clip;
            g.SetClip(clip, System.Drawing.Drawing2D.CombineMode.Intersect);
            int top = y + Padding;
            for (int i = 0; i < linecache.Count && top < clip.Bottom; i++)
            {
                LineLayout l = linecache[i].Layout();
                if (top + l.Size.Height >= clip.Top)
                {
                    int from = !doc.HasSelected || i < s.Line || i > e.Line ? -1 : i == s.Line ? s.Column : 0;
                    int to = i == e.Line ? e.Column : l.Columns;
                    DocumentDraw.PaintLine(context, g, l, IsRtl2 ? rtlRight(x) : x + Padding, top, IsRtl2, textbox.ForeColor, false,
                        from, to, selbrush, spelling?.getLine(i), null, i);
                }
                top += l.Size.Height + LineSpacing;
            }
            g.Clip = old;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(textbox.BackColor))
                e.Graphics.FillRectangle(b, ClientRectangle);
            PaintDocument(e.Graphics, e.ClipRectangle, DrawPosition.X, DrawPosition.Y);
            if (mousehandler.DragOver)
            {
                DocPosAbs d = mousehandler.DropPosition;
                Point p = GetPointFromLineColumn(d.Line, d.Column);
                e.Graphics.DrawLine(Pens.Black, p.X, p.Y, p.X, p.Y + GetLineSize(d.Line).Height);
            }
            base.OnPaint(e);
        }

        #endregion

        #region Event Handlers

        private void hDocChanged(DocEvArgs e)
        {
            docChanged();
        }

        private void hFmtChanged(DocFmtEvArgs e)
        {
            docChanged();
        }

        private void docChanged()
        {
            if (spellcheck != null)
                spelling = spellcheck.CheckDoc(doc.getLineTextsAll());
            layoutChanged();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            layoutChanged();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Caret.ValidatePosition();
        }

        protected override void Dispose(bool disposing)
        {
            foreach (IntPtr ssa in linecache)
                Uniscribe.Free(ssa);
            linecache.Clear();
            if (context != IntPtr.Zero)
                Uniscribe.FreeContext(context);
            context = IntPtr.Zero;
            Caret.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
