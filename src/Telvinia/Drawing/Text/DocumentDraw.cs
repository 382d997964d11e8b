/*
 * Measures and paints formatted documents line by line: for grid cells (GetDocumentSize,
 * PaintSpellCheckLine) and for the text area. A line is laid out as pieces of text in one format and
 * field images (see LineLayout); text is measured and drawn with the context's string format (see
 * Uniscribe), images take the size ExFieldImageIF gives them. Right-to-left lines run leftwards from
 * their right edge. Only formats of their own paint a background, so a cell's selection colour shows
 * through the default format. Misspelled words get a red wavy underline; term marks a bar under the
 * word whose colour runs from red (0 %) to yellow (100 %).
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.Str;
using Telvinia.TE.Forms;

namespace Telvinia.Drawing.Text
{
    public static class DocumentDraw
    {
        public static Size GetDocumentSize(IntPtr context, Graphics g, Font font, DocumentIF doc, bool rtl)
        {
            Size size = Size.Empty;
            for (int i = 0; i < doc.LineCount; i++)
            {
                Size s = Layout(context, g, font, doc, i, false).Size;
                size.Width = Math.Max(size.Width, s.Width);
                size.Height += s.Height;
            }
            return size;
        }

        public static Size GetTextSize(IntPtr context, Graphics g, Font font, string text, bool rtl)
        {
            Size size = Size.Empty;
            foreach (string line in text.Replace(S.ENL, "\n").Split('\n'))
            {
                size.Width = Math.Max(size.Width, (int)Math.Ceiling(g.MeasureString(line, font, PointF.Empty, Uniscribe.Format(context)).Width));
                size.Height += font.Height;
            }
            return size;
        }

        /// <summary>
        /// Paints line of a cell's document pad pixels inside p (for rtl: pad pixels left of right),
        /// clipped to content, moves p.X past it and returns the line's height. A selected cell's
        /// text is painted in the highlight text colour.
        /// </summary>
        public static int PaintSpellCheckLine(IntPtr context, Graphics g, Rectangle content, int right, ref Point p, int pad,
            DocumentIF doc, int line, bool rtl, bool selected, SpellCollLine spell, MarksDoc marks)
        {
            LineLayout l = Layout(context, g, null, doc, line, false);
            Region clip = g.Clip;
            g.SetClip(content, CombineMode.Intersect);
            PaintLine(context, g, l, rtl ? right - pad : p.X + pad, p.Y + pad, rtl,
                selected ? SystemColors.HighlightText : SystemColors.WindowText, selected, -1, -1, null, spell, marks, line);
            g.Clip = clip;
            p.X += l.Size.Width + pad;
            return l.Size.Height;
        }

        /// <summary>
        /// Lays out a line; columns also measures the x of every column boundary.
        /// </summary>
        internal static LineLayout Layout(IntPtr context, Graphics g, Font font, DocumentIF doc, int line, bool columns)
        {
            LineLayout l = new LineLayout { Text = doc.GetLine(line) };
            FormatInformation def = doc.DefaultFormat;
            Font deffont = def?.Font ?? font ?? SystemFonts.DefaultFont;
            // Masking swaps characters one for one and may add a line-feed mark after the text;
            // tabs are drawn as wide blanks.
            string masked = doc.maskText(l.Text, line).Replace('\t', '\u2001');
            FormatInformation[] fmts = doc.GetFormats(line);
            int t = 0;
            foreach (DocPosAbs ip in doc.GetImagePositions(line))
            {
                int n = ip.Column - l.Columns;
                addText(l, masked, t, n, fmts, def, deffont);
                t += n;
                l.Pieces.Add(new LineLayout.Piece { Column = l.Columns++, Length = 1, Image = doc.ImgColl[ip].Image });
            }
            addText(l, masked, t, l.Text.Length - t, fmts, def, deffont);

            StringFormat sf = Uniscribe.Format(context);
            if (columns)
                l.Xs = new int[l.Columns + 1];
            int height = deffont.Height;
            float x = 0;
            foreach (LineLayout.Piece p in l.Pieces)
            {
                p.X = (int)Math.Round(x);
                if (p.Image != null)
                {
                    Size s = ExFieldImageIF.GetSize(p.Image, g);
                    x += s.Width;
                    height = Math.Max(height, s.Height);
                    if (columns)
                        l.Xs[p.Column] = p.X;
                }
                else
                {
                    if (columns)
                        for (int k = 0; k < p.Length; k++)
                            l.Xs[p.Column + k] = p.X + (int)Math.Round(g.MeasureString(p.Text.Substring(0, k), p.Font, PointF.Empty, sf).Width);
                    x += g.MeasureString(p.Text, p.Font, PointF.Empty, sf).Width;
                    height = Math.Max(height, p.Font.Height);
                }
                p.Width = (int)Math.Round(x) - p.X;
            }
            l.Width = (int)Math.Round(x);
            if (columns)
                l.Xs[l.Columns] = l.Width;
            if (masked.Length > l.Text.Length)
            {
                string mark = masked.Substring(l.Text.Length);
                int w = (int)Math.Round(g.MeasureString(mark, deffont, PointF.Empty, sf).Width);
                l.Pieces.Add(new LineLayout.Piece { Column = l.Columns, Length = 0, Text = mark, Font = deffont, X = l.Width, Width = w });
                x += w;
            }
            l.Size = new Size((int)Math.Round(x), height);
            return l;
        }

        /// <summary>
        /// Paints a laid-out line at y, from x rightwards (rtl: leftwards). Text without a colour of
        /// its own, or all text when forceFore, takes fore. Columns selFrom to selTo get selBrush
        /// behind them and the highlight text colour.
        /// </summary>
        internal static void PaintLine(IntPtr context, Graphics g, LineLayout l, int x, int y, bool rtl, Color fore, bool forceFore,
            int selFrom, int selTo, Brush selBrush, SpellCollLine spell, MarksDoc marks, int line)
        {
            StringFormat sf = Uniscribe.Format(context);
            int h = l.Size.Height;
            foreach (LineLayout.Piece p in l.Pieces)
                if (p.Image == null && !p.Back.IsEmpty)
                    using (SolidBrush b = new SolidBrush(p.Back))
                        g.FillRectangle(b, span(x, rtl, p.X, p.X + p.Width, y, h));
            Rectangle sel = Rectangle.Empty;
            if (selBrush != null && selFrom >= 0 && selTo > selFrom)
            {
                sel = span(x, rtl, colX(g, sf, l, selFrom), colX(g, sf, l, selTo), y, h);
                g.FillRectangle(selBrush, sel);
            }
            using (StringFormat rtlf = (StringFormat)sf.Clone())
            {
                rtlf.FormatFlags |= StringFormatFlags.DirectionRightToLeft | StringFormatFlags.NoClip;
                drawPieces(g, l, x, y, rtl, sf, rtlf, fore, forceFore);
                if (!sel.IsEmpty)
                {
                    Region clip = g.Clip;
                    g.SetClip(sel, CombineMode.Intersect);
                    drawPieces(g, l, x, y, rtl, sf, rtlf, SystemColors.HighlightText, true);
                    g.Clip = clip;
                }
            }
            if (spell != null)
                foreach (WordEntry w in spell)
                {
                    Rectangle r = span(x, rtl, colX(g, sf, l, l.ColumnOfText(w.offset)), colX(g, sf, l, l.ColumnOfText(w.offset + w.word.Length - 1) + 1), y, h);
                    Point[] wave = new Point[r.Width / 2 + 1];
                    for (int k = 0; k < wave.Length; k++)
                        wave[k] = new Point(r.Left + 2 * k, r.Bottom - 1 - (k % 2) * 2);
                    if (wave.Length > 1)
                        g.DrawLines(Pens.Red, wave);
                }
            if (marks != null)
                foreach (MarksWord m in marks.Marks.Values)
                    if (m.LineNumber == line)
                    {
                        Rectangle r = span(x, rtl, colX(g, sf, l, l.ColumnOfText(m.offsetEx)), colX(g, sf, l, l.ColumnOfText(m.offset + m.word.Length - 1) + 1), y, h);
                        using (SolidBrush b = new SolidBrush(Color.FromArgb(255, Math.Max(0, Math.Min(255, m.linePercent * 255 / 100)), 0)))
                            g.FillRectangle(b, r.X, r.Bottom - 2, r.Width, 2);
                    }
        }

        private static void drawPieces(Graphics g, LineLayout l, int x, int y, bool rtl, StringFormat sf, StringFormat rtlf, Color fore, bool forceFore)
        {
            foreach (LineLayout.Piece p in l.Pieces)
            {
                Rectangle r = span(x, rtl, p.X, p.X + p.Width, y, l.Size.Height);
                if (p.Image != null)
                    ExFieldImageIF.DrawGDI(p.Image, g, r.X, y, Rectangle.Intersect(r, Rectangle.Round(g.ClipBounds)));
                else
                    using (SolidBrush b = new SolidBrush(forceFore || p.Fore.IsEmpty ? fore : p.Fore))
                        if (rtl)
                            g.DrawString(p.Text, p.Font, b, new RectangleF(r.X, y, r.Width, r.Height), rtlf);
                        else
                            g.DrawString(p.Text, p.Font, b, r.X, y, sf);
            }
        }

        /// <summary>
        /// x of a column boundary, measured now when the layout holds no column positions.
        /// </summary>
        internal static int colX(Graphics g, StringFormat sf, LineLayout l, int col)
        {
            if (l.Xs != null)
                return l.Xs[Math.Max(0, Math.Min(col, l.Columns))];
            foreach (LineLayout.Piece p in l.Pieces)
                if (col >= p.Column && col < p.Column + p.Length)
                    return p.Image != null ? p.X : p.X + (int)Math.Round(g.MeasureString(p.Text.Substring(0, col - p.Column), p.Font, PointF.Empty, sf).Width);
            return col <= 0 ? 0 : l.Width;
        }

        private static Rectangle span(int x, bool rtl, int x0, int x1, int y, int h)
        {
            return rtl ? new Rectangle(x - x1, y, x1 - x0, h) : new Rectangle(x + x0, y, x1 - x0, h);
        }

        private static void addText(LineLayout l, string masked, int t, int n, FormatInformation[] fmts, FormatInformation def, Font deffont)
        {
            for (int i = t; i < t + n;)
            {
                FormatInformation f = formatAt(fmts, i);
                int j = i + 1;
                while (j < t + n && formatAt(fmts, j) == f)
                    j++;
                l.Pieces.Add(new LineLayout.Piece
                {
                    Column = l.Columns,
                    Length = j - i,
                    Text = masked.Substring(i, j - i),
                    Font = f?.Font ?? deffont,
                    Fore = (f ?? def)?.FgColor ?? Color.Empty,
                    Back = f?.BgColor ?? Color.Empty
                });
                l.Columns += j - i;
                i = j;
            }
        }

        /// <summary>
        /// The format covering text index i of the line (the last one, when several do), or null.
        /// </summary>
        private static FormatInformation formatAt(FormatInformation[] fmts, int i)
        {
            FormatInformation found = null;
            foreach (FormatInformation f in fmts)
                if (i >= f.Start && i < f.Start + f.Length)
                    found = f;
            return found;
        }
    }
}
