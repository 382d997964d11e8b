/*
 * Prints a DataGridView through a PrintDocument. The constructor scales the widths of the
 * printable columns to the page's margin width, then measures the header and every row with a
 * measurement Graphics to estimate the page count shown in the print dialog. Each PrintPage event
 * draws the title, the column header, and a footer with the print time and page number, then as
 * many rows as fit. lastRow_ and PageCur carry progress from one page event to the next and are
 * reset after the last page. Cells of TETextBoxColumn columns are parsed into documents and drawn
 * as styled runs with inline images, optionally right to left. DGViewPrinter2 implements the same
 * interface with an empty document, a plain dialog, and a Print that throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using Telvinia.Data.RalroRix;
using Telvinia.Data.Base;
using Telvinia.TE.Forms;
using Telvinia.Resources;

namespace Telvinia.TE.Client
{
	public class DGViewPrinter3 : DGViewPrinterIF
	{
        /// <summary>
        /// Shared by every DrawString call: typographic metrics, top line alignment, and ellipsis
        /// trimming. Its FormatFlags are changed for right-to-left cells and restored afterwards,
        /// so drawing code that alters it must put the old flags back.
        /// </summary>
        private readonly StringFormat format__;
        private DataGridView dgv { get; }
        public int EndPage { get; private set; }
        public int PageCur { get; private set; }
        public DateTime printTime { get; private set; }
        public Font Pagefont { get; } = new Font("Arial", 9);
        /// <summary>
        /// Index of the last row already printed. It is -1 before the first page and equals
        /// RowCount once every row is out. The next page starts at lastRow_ + 1.
        /// </summary>
        private int lastRow_ = -1;
        /// <summary>
        /// Zero means not measured yet. Once GetHeaderHeight has run it holds at least 2, so it is
        /// measured once per instance.
        /// </summary>
        private int headerHeight = 0;
        /// <summary>
        /// Scaled print width of each printed column. Every column that skipColumn lets through has
        /// an entry, and header, row measurement and drawing all index it, so it must be filled
        /// before any of them runs.
        /// </summary>
        private Dictionary<DataGridViewColumn, int> colWidhts__ { get; } = new Dictionary<DataGridViewColumn, int>();
        /// <summary>
        /// Row height per row index, filled on first request. The first values come from the
        /// measurement Graphics in the constructor and are reused unchanged when the printer's
        /// Graphics draws the pages.
        /// </summary>
        private readonly Dictionary<int, int> rowHeights_ = new Dictionary<int, int>();
        /// <summary>
        /// Static, so it is shared by all instances. Brushes are looked up by row background color
        /// and added as new colors appear.
        /// </summary>
        private static Dictionary<Color, SolidBrush> colToBrush { get; } = new Dictionary<Color, SolidBrush>();
        public static SolidBrush brushEven { get; } = new SolidBrush(Color.White);
        public static SolidBrush brushOdd { get; } = new SolidBrush(Color.LightGray);

        public DGViewPrinter3(string title, DataGridView grid)
        {
            Title = title;
            dgv = grid;
            printTime = DateTime.Now; // the preview's footer; Print sets it again

            // Each new printer resets the map, then sends the grid's alternating back color to
            // light gray and its default back color to white, so the grid's own colors print as
            // these two. If both colors are equal, the second assignment wins and those rows print
            // white.
            colToBrush.Clear();
            colToBrush[grid.AlternatingRowsDefaultCellStyle.BackColor] = brushOdd;
            colToBrush[grid.DefaultCellStyle.BackColor] = brushEven;

            Document = new PrintDocument();
            Document.PrintPage += new PrintPageEventHandler(hPrintPage);

            format__ = new StringFormat(StringFormat.GenericTypographic);
            format__.LineAlignment = StringAlignment.Near;
            format__.Trimming = StringTrimming.EllipsisCharacter;

            // Must run after Document is created, because GetMarginArea reads its page settings,
            // and before CalculatePageAmount, which looks up the scaled widths.
            CalculateColumnWidths();

            EndPage = CalculatePageAmount();
        }

        public PrintDocument Document { get; }
        public string Title { get; }

        /// <summary>
        /// Builds the usable page area from the printable area shifted by the margins, with width
        /// and height taken from the paper size minus two margins. In landscape the paper's height
        /// and width swap roles. Example, portrait: paper 850 by 1100 with all margins 100 gives
        /// width 650 and height 900.
        /// </summary>
        private RectangleF GetMarginArea()
        {
            RectangleF marginArea = Document.DefaultPageSettings.PrintableArea;
            PaperSize size = Document.DefaultPageSettings.PaperSize;
            Margins margins = Document.DefaultPageSettings.Margins;
            if (Document.DefaultPageSettings.Landscape)
            {
                marginArea.X += margins.Top;
                marginArea.Y += margins.Right;
                marginArea.Width = size.Height - (2 * margins.Bottom);
                marginArea.Height = size.Width - (2 * margins.Left);
            }
            else
            {
                marginArea.X += margins.Left;
                marginArea.Y += margins.Top;
                marginArea.Width = size.Width - (2 * margins.Right);
                marginArea.Height = size.Height - (2 * margins.Bottom);
            }
            return marginArea;
        }

        /// <summary>
        /// Estimates the page count from the header height plus each row's height and 2 extra
        /// units, divided by the margin height with the result rounded up. The header is counted
        /// once, not once per page.
        /// </summary>
        private int CalculatePageAmount()
        {
            var bounds = GetMarginArea();
            using (Graphics g = Type.GetType("Mono.Runtime") != null // Mono has no measurement graphics (NotImplementedException): a page of the paper's size
                ? Graphics.FromImage(new Bitmap(Document.DefaultPageSettings.PaperSize.Width, Document.DefaultPageSettings.PaperSize.Height))
                : Document.PrinterSettings.CreateMeasurementGraphics())
            {
                int totalHeight = 0;
                totalHeight += GetHeaderHeight(g);
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    totalHeight += GetRowHeight(g, bounds, i) + 2;
                }
                int rest;
                // Ceiling division. For example, a total of 2500 with a margin height of 900 gives
                // 2 with remainder 700, so 3 pages.
                totalHeight = Math.DivRem(totalHeight, (int)Math.Floor(bounds.Height), out rest);
                if (rest > 0)
                {
                    totalHeight++;
                }
                return totalHeight;
            }
        }

		/// <summary>
		/// Finds the tallest header text when each printable header is wrapped in its scaled column
		/// width, then adds 2. A header cell's own font is used if it has one; otherwise the
		/// inherited font is used.
		/// </summary>
		private int GetHeaderHeight(Graphics g)
		{
            if(headerHeight != 0)
            {
                return headerHeight;
            }

            SizeF size = new SizeF(0, g.VisibleClipBounds.Height);
            int max = 0;
            foreach(DataGridViewColumn c in dgv.Columns)
            {
                if (skipColumn(c))
                {
                    continue;
                }

                DataGridViewHeaderCell cell = c.HeaderCell;
                Font font = cell.HasStyle && cell.Style.Font != null ? cell.Style.Font : cell.InheritedStyle.Font;
                size.Width = colWidhts__[c];
                SizeF textSize = g.MeasureString(c.HeaderText, font, size, format__);
                max = Math.Max(max, (int)Math.Ceiling(textSize.Height));
            }
            headerHeight = max + 2;
            return headerHeight;
        }

		/// <summary>
		/// Sums the grid widths of the printable columns and scales each one by margin width
		/// divided by that sum, rounded up. Example: columns of 200 and 300 with a margin width of
		/// 650 give a scale of 1.3, so widths of 260 and 390.
		/// </summary>
		private void CalculateColumnWidths()
		{
            colWidhts__.Clear();
            int width = 0;
            foreach(DataGridViewColumn c in dgv.Columns)
            {
                if(skipColumn(c))
                {
                    continue;
                }
                width += c.Width;
            }
            var bounds = GetMarginArea();
            double scaling = bounds.Width / width;
            foreach(DataGridViewColumn c in dgv.Columns)
            {
                if (skipColumn(c))
                {
                    continue;
                }
                colWidhts__.Add(c, (int)Math.Ceiling(scaling * c.Width));
            }
        }

		/// <summary>
		/// A column is printed only if it is visible and ColDef.Printable accepts its name.
		/// skipCell applies the same test to a cell, so every cell that is not skipped has a width
		/// entry.
		/// </summary>
		public bool skipColumn(DataGridViewColumn col)
		{
			return !col.Visible || !Telvinia.Data.Base.ColDef.Printable(col.Name);
		}

		public bool skipCell(DataGridViewCell cell)
		{
			return !cell.Visible || !Telvinia.Data.Base.ColDef.Printable(cell.OwningColumn.Name);
		}

		/// <summary>
		/// Returns the cached height of row i, or measures it as the tallest printed cell, limited
		/// to one page's margin height below the header. It depends on headerHeight having been
		/// measured first.
		/// </summary>
		private int GetRowHeight(Graphics g, RectangleF bounds, int i)
		{
            if (rowHeights_.ContainsKey(i)) {
                return rowHeights_[i];
            }

			DataGridViewRow row = dgv.Rows[i];
            SizeF size = new SizeF(0, bounds.Height - headerHeight);
            int max = 0;
            // The parser is chosen by the row's content type and converts each text-box cell's raw
            // value into a document of lines.
            TextParserIF parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(row));
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (skipCell(cell))
                {
                    continue;
                }


                Font font = cell.HasStyle && cell.Style.Font != null ? cell.Style.Font : cell.InheritedStyle.Font;
                size.Width = colWidhts__[cell.OwningColumn];
                int cellMax = 0;
                if (cell is TETextBoxCell)
                {
                    // Per document line, the height is the wrapped text height plus one font line
                    // for each column width of image width, rounded up. Example: images totaling
                    // 250 in a 100-wide column add ceil(2.5) = 3 font lines.
                    DocumentIF doc = parser.RawToDoc(cell.FormattedValue.ToString());

                    for (int i2 = 0; i2 < doc.LineCount; i2++)
                    {
                        int scellWitdh = 0;
                        IReadOnlyList<ImageEntryIF> ss = ExDocumentIFImg.GetImages(doc, i2);
                        foreach (var g3 in ss)
                        {
                            scellWitdh += (int)ExFieldImageIF.GetSize(g3.Image, g).Width;
                        }

                        SizeF textSize = g.MeasureString(ExDocumentIFTxt.GetLine(doc, i2), font, size);
                        cellMax += (int)Math.Ceiling(textSize.Height);
                        cellMax += (int)Math.Ceiling(scellWitdh / size.Width) * font.Height;
                    }
                    max = Math.Max(max, cellMax);
                }
                else if (cell.FormattedValueType == typeof(Image))
                {
                    max = Math.Max(((Image)cell.FormattedValue).Height, max);
                }
                else
                {
                    // Other cells are measured unwrapped, then one font line is added for each
                    // column width the text overflows, at most 20 times. Example: width 350 in a
                    // 100 column is reduced to 250, 150, then 50, adding 3 lines.
                    SizeF textSize = g.MeasureString(cell.FormattedValue.ToString(), font);
                    int count = 0;
                    while (textSize.Width > size.Width && count++ < 20)
                    {
                        textSize.Height += font.Height;
                        textSize.Width -= size.Width;
                    }
                    max = Math.Max(max, (int)Math.Ceiling(textSize.Height));
                }

            }
            // Limits a single row to the space below the header, so even the tallest row fits on
            // one page.
            max = (int)Math.Min(max, size.Height);
            rowHeights_.Add(i, max);
            return max;
        }

        /// <summary>
        /// Advances past one page of rows without drawing, using the same fit test as hPrintPage,
        /// and counts the page. lastRow_ ends at the last row that fit, or at RowCount when none
        /// are left.
        /// </summary>
        private void SkipPage(Graphics g, Rectangle mbounds)
        {
            int curY = mbounds.Top + headerHeight;
            int row = lastRow_ + 1;
            while (row < dgv.RowCount && curY + Math.Min(GetRowHeight(g, mbounds, row), mbounds.Height - headerHeight) <= mbounds.Bottom)
            {
                curY += Math.Min(GetRowHeight(g, mbounds, row), mbounds.Height - headerHeight);
                row++;
            }
            lastRow_ = row < dgv.RowCount ? row - 1 : row;
            PageCur++;
        }

        /// <summary>
        /// Draws one page. For a page range, earlier pages are first skipped; then the header, the
        /// footer and the rows from lastRow_ + 1 are drawn until the next row would cross the
        /// bottom margin. HasMorePages reports whether another event is needed.
        /// </summary>
        private void hPrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.PageBounds;
			Rectangle mbounds = e.MarginBounds;
			Rectangle bounds2 = new Rectangle(0, 0, mbounds.Width, 0);
			PrinterSettings ps = Document.PrinterSettings;
			bool someRange = ps.PrintRange == PrintRange.SomePages;
			bool selection = ps.PrintRange == PrintRange.Selection;
			if (someRange)
			{
				// Example: with FromPage 3, pages are skipped until PageCur is 2, so the footer's
				// increment labels this page 3.
				while (PageCur + 1 < ps.FromPage && lastRow_ + 1 < dgv.RowCount)
				{
					SkipPage(g, mbounds);
				}
			}

			RectangleF cBounds = new RectangleF(0, 0, 0, 0);

			int curY = mbounds.Top;

			int blockCount = dgv.ColumnCount - 1;

			DrawHeader(g, mbounds, bounds);
			// The footer increments PageCur, so it is drawn before the rows and before the range
			// check below reads PageCur.
			DrawFooter(g, bounds);
			curY += headerHeight;
			int row;
			for (row = lastRow_ + 1; row < dgv.RowCount; row++)
			{
				// In selection mode, unselected rows are passed over without taking space.
				if (selection && !dgv.Rows[row].Selected) continue;
				int curX = mbounds.Left;
				int rowHeight = Math.Min(GetRowHeight(g, mbounds, row), mbounds.Height - headerHeight);
				DataGridViewRow r = dgv.Rows[row];
                // When the row does not fit, row is stepped back so that lastRow_ records the last
                // row actually drawn, and that row starts the next page.
                if (curY + rowHeight > mbounds.Bottom)
                {
                    --row;
                    break;
                }
                SolidBrush bgColor;
                // The background comes from the row's own default style if it has one, otherwise
                // from its inherited style. Brushes are cached by color, which also sends the
                // grid's even and odd colors to the mapped print brushes.
                if(!r.HasDefaultCellStyle)
                {
                    if (!colToBrush.ContainsKey(r.InheritedStyle.BackColor))
                    {
                        colToBrush.Add(r.InheritedStyle.BackColor, new SolidBrush(r.InheritedStyle.BackColor));
                    }
                    bgColor = colToBrush[r.InheritedStyle.BackColor];
                } 
                else
                {
                    if (!colToBrush.ContainsKey(r.DefaultCellStyle.BackColor))
                    {
                        colToBrush.Add(r.DefaultCellStyle.BackColor, new SolidBrush(r.DefaultCellStyle.BackColor));
                    }
                    bgColor = colToBrush[r.DefaultCellStyle.BackColor];
                }

                bounds2.X = curX;
				bounds2.Y = curY;
				bounds2.Height = rowHeight;
                // Fills the row's strip across the whole margin width before the cells are drawn
                // on top of it.
                g.FillRectangle(bgColor, bounds2);

				cBounds.Y = curY;
				cBounds.Height = rowHeight;

                int i = 0;
                TextParserIF parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(r));
				foreach (DataGridViewCell cell in r.Cells)
				{
                    if (skipCell(cell))
                    {
                        continue;
                    }

                    Font font = cell.HasStyle && cell.Style.Font != null ? cell.Style.Font : cell.InheritedStyle.Font;
                    // The parser receives the row background before this row's cells are parsed.
                    parser.DefaultBackColor = bgColor.Color;

                    cBounds.X = curX;
                    cBounds.Width = colWidhts__[cell.OwningColumn];
                    // Gaps between neighboring cells: every printed cell after the first starts 4
                    // units further right, and each cell whose running index differs from
                    // blockCount loses 4 units of width. blockCount is based on all grid columns,
                    // while i counts only the printed cells.
                    if (i != 0)
                    {
                        cBounds.X += 4;
                    }
                    if (i != blockCount)
                    {
                        cBounds.Width -= 4;
                    }
                    i++;

                    // Columns that are not TETextBoxColumn draw their formatted value as one
                    // string, or as an image at its natural size. TETextBoxColumn cells go through
                    // the document renderer with the column's right-to-left setting.
                    TETextBoxColumn column = dgv.Columns[cell.ColumnIndex] as TETextBoxColumn;
                    if (column == null)
                    {
                        StringFormatFlags flags2 = format__.FormatFlags;
                        if (cell.FormattedValueType != typeof(Image))
                        {
                            g.DrawString(cell.FormattedValue.ToString(), font, Brushes.Black, cBounds, format__);
                        }
                        else
                        {
                            Image img = (Image)cell.FormattedValue;
                            g.DrawImage(img, cBounds.X, cBounds.Y, (float)img.Width, (float)img.Height);
                        }
                        format__.FormatFlags = flags2;
                    }
                    else
                    {
                        DocumentIF doc = parser.RawToDoc(cell.FormattedValue.ToString());

                        DrawWinCCFlexContent(g, cBounds, doc, font, column.RTLEnabled);
                    }

                    // The next cell starts at this cell's right edge, and the next cell's 4-unit
                    // shift forms the gap.
                    curX = (int)(cBounds.X + cBounds.Width);
                }
				curY += rowHeight;
			}
            lastRow_ = row;
			// Example: with ToPage 3, drawing page 3 leaves PageCur at 3, so printing stops even
			// if rows remain.
			e.HasMorePages = lastRow_ < dgv.RowCount && !(someRange && PageCur >= ps.ToPage);
			if (!e.HasMorePages)
			{
                // Resetting here lets the same document be printed or previewed again from its
                // first row.
                lastRow_ = -1;
				PageCur = 0; 
            }
        }

		/// <summary>
		/// Draws one text run at offset and moves offset past it. offset.X moves left when rtl is
		/// set. A run that does not fit the rest of the line is split at spaces and wrapped word by
		/// word. Otherwise it is drawn in one piece, and offset.Y stays on the same line unless the
		/// run itself wrapped.
		/// </summary>
		private void RenderToRect(Graphics g, RectangleF rectf, ref PointF offset, System.Drawing.Font font, string text, float spacewidth, Color bgcolor, bool rtl)
		{
            bool wordwrap = false;

            SizeF size = g.MeasureString(text, font, rectf.Size);
            RectangleF rectf2 = new RectangleF(offset, rectf.Size);
            
            // The fit test is against the left edge for right-to-left text and against the right
            // edge otherwise, using the run's width when wrapped in the cell.
            if (rtl ? offset.X - size.Width < rectf.Left : offset.X + size.Width > rectf.Right)
            {
                foreach (string w in text.Split(' '))
                {
                    // Empty pieces come from leading, trailing or repeated spaces, and each one
                    // advances by one space width.
                    if (w=="")
                    {
                        offset.X += spacewidth;
                        rectf2.X += spacewidth;
                        continue;
                    }
                    size.Width = g.MeasureString(w, font).Width;
                    // Wrapping happens only after a word has already been drawn on this line, so a
                    // word wider than the cell is drawn on its own line rather than moved again
                    // and again. Each wrap moves down one font height and shrinks the drawing
                    // rectangle's height.
                    if ((rtl ? offset.X - size.Width < rectf.Left : offset.X + size.Width > rectf.Right) & wordwrap)
                    {
                        offset.X = rtl ? rectf.Right : rectf.Left;
                        rectf2.X = offset.X;
                        offset.Y += font.Height;
                        rectf2.Y = offset.Y;
                        rectf2.Height -= font.Height;

                        wordwrap = false;
                    }
                    // Color.Empty means no background. Otherwise the background is filled only
                    // behind the word, one font line high.
                    if (bgcolor != Color.Empty)
                    {
                        using (SolidBrush brush = new SolidBrush(bgcolor))
                        {
                            g.FillRectangle(brush, rtl ? offset.X - size.Width : offset.X, offset.Y, size.Width, font.Height);
                        }
                    }

                    g.DrawString(w, font, Brushes.Black, rectf2, format__);
                    wordwrap = true;
                    offset.X = rtl ? offset.X - size.Width : offset.X + size.Width;
                    rectf2.X = offset.X;
                }
                return;
            }
             
            if (bgcolor != Color.Empty)
            {
                using (SolidBrush brush = new SolidBrush(bgcolor))
                {
                    g.FillRectangle(brush, rtl ? offset.X - size.Width : offset.X, offset.Y, size.Width, font.Height);
                }
            }
            g.DrawString(text, font, Brushes.Black, rectf2, format__);
            offset.X = rtl ? offset.X - size.Width : offset.X + size.Width;
            // Y moves down by the measured height and then back by one line if the run ended
            // inside the cell. A one-line run thus stays on its line, while a run that reached the
            // edge leaves Y on a following line.
            offset.Y += size.Height;
            if (rtl ? offset.X > rectf.Left : offset.X < rectf.Right)
            {
                offset.Y -= font.Height;
            }
        }

		/// <summary>
		/// Renders a parsed document into the cell, line by line. Unformatted gaps use the base
		/// font with no background. Each format run uses the base font with the format's style and
		/// its background color. Inline images are drawn between the text pieces, and every line
		/// ends by moving down one font height.
		/// </summary>
		private void DrawWinCCFlexContent(Graphics g, RectangleF rectf, DocumentIF doc, Font font, bool rtl)
		{
            StringFormatFlags oldFlags = format__.FormatFlags;
            PointF p = rectf.Location;
            Rectangle bounds = Rectangle.Round(rectf);
            Point ePt = Point.Round(p);
            float spaceWidth = g.MeasureString(" ", font).Width;
            // Right to left flips the string direction and makes the right edge the starting
            // point. The old flags are restored at the end of the method.
            if(rtl)
            {
                format__.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                p.X = rectf.Right;
            }

            for (int i = 0; i < doc.LineCount; i++)
            {
                string line = ExDocumentIFTxt.GetLine(doc, i);
                IReadOnlyList<DocPosAbs> imagePositions = ExDocumentIFImg.GetImagePositions(doc, i);
                FormatInformation[] formats = doc.GetFormats(i);

                int lineCur = 0;
                int imgIndex = 0;
                p.X = rtl ? rectf.Right : rectf.Left;
                // Without images, formats are walked in array order. cur marks the end of the last
                // format, and the plain text before each format and after the last one is drawn
                // unformatted.
                if (imagePositions.Count == 0)
                {
                    int cur = 0;
                    //ready to render
                    for (int i2 = 0; i2 < formats.Length; i2++)
                    {
                        FormatInformation format = formats[i2];
                        if (cur < format.Start)
                        {
                            RenderToRect(g, rectf, ref p, font, line.Substring(cur, format.Start - cur), spaceWidth, Color.Empty, rtl);
                        }
                        cur = format.StartPLen;
                        using (Font runFont = new Font(font, format.Font.Style))
                        {
                            RenderToRect(g, rectf, ref p, runFont, line.Substring(format.Start, format.Length), spaceWidth, format.BgColor, rtl);
                        }
                    }
                    if (cur < line.Length)
                    {
                        RenderToRect(g, rectf, ref p, font, line.Substring(cur), spaceWidth, Color.Empty, rtl);
                    }
                }
                else
                {
                    // Image columns count each image as one character, so absolute columns are
                    // turned into text indices by subtracting the images before them. An image
                    // whose text index lies beyond the line's text is skipped, but it still
                    // advances lineCur and imgIndex.
                    foreach (DocPosAbs pos in imagePositions)
                    {
                        if (pos.Column - imgIndex > line.Length)
                        {
                            lineCur = pos.Column;
                            imgIndex++;
                            continue;
                        }
                        // Example: text "abcd" with images at columns 2 and 5. The first image
                        // gives start 0 and length 2, so "ab". The second gives start 2 and length
                        // 5 - 2 - 1 + 0 = 2, so "cd".
                        int start = lineCur - Math.Max(imgIndex - 1, 0);
                        int length = pos.Column - lineCur - imgIndex + Math.Max(imgIndex - 1, 0);

                        string textpart = line.Substring(start, length);

                        int curText = 0;
                        for (int i2 = 0; i2 < formats.Length; i2++)
                        {
                            FormatInformation format = formats[i2];
                            int endPart = format.Start + format.Length - start;
                            //spliting into two, BackColor setting doesn't work without.
                            if (format.Start - start < curText && endPart > curText)
                            {
                                string part = textpart.Substring(curText, Math.Min(format.StartPLen - start - curText, textpart.Length - curText));
                                RenderToRect(g, rectf, ref p, font, part, spaceWidth, Color.Empty, rtl);
                                curText += part.Length;
                                continue;
                            }
                            //Override, there is an Size issue without
                            if (format.Start - start >= curText && format.Start - start <= curText + textpart.Length)
                            {
                                string part = textpart.Substring(curText, Math.Min(format.Start - start - curText, textpart.Length - curText));
                                curText += part.Length;
                                RenderToRect(g, rectf, ref p, font, part, spaceWidth, Color.Empty, rtl);

                                part = textpart.Substring(curText, Math.Min(format.Length, textpart.Length - curText));
                                using (Font runFont = new Font(font, format.Font.Style))
                                {
                                    RenderToRect(g, rectf, ref p, runFont, part, spaceWidth, format.BgColor, rtl);
                                }
                                curText += part.Length;
                            }
                        }
                        if (curText < textpart.Length)
                        {
                            string part = textpart.Substring(curText);
                            RenderToRect(g, rectf, ref p, font, part, spaceWidth, Color.Empty, rtl);
                        }

                        // Fetches the first image at this position and wraps to a new line if its
                        // width does not fit the remaining space on the current line.
                        FieldImageIF fi = ExDocumentIFImg.GetImages(doc, pos, 1)[0].Image;
                        float width = ExFieldImageIF.GetSize(fi, g).Width;
                        if (rtl ? p.X - width < rectf.Left : p.X + width > rectf.Right)
                        {
                            p.X = rtl ? rectf.Right : rectf.Left;
                            p.Y += font.Height;
                        }

                        ePt.X = (int)Math.Floor(p.X);
                        ePt.Y = (int)Math.Floor(p.Y);

                        // The position is floored to whole units, and the cell rectangle is passed
                        // along with it.
                        ExFieldImageIF.Draw(fi, g, ePt.X, ePt.Y, bounds);

                        // A space width of padding follows each image, in the direction the text
                        // runs.
                        p.X = rtl ? p.X - width - spaceWidth : p.X + width + spaceWidth;
                    
                        lineCur = pos.Column;
                        imgIndex++;

                    }
                    // Text after the last image starts at lastColumn - (images - 1). In the
                    // example above, that is 5 - 1 = 4, the end of "abcd", so nothing more is
                    // drawn.
                    if (lineCur - imgIndex < line.Length)
                    {
                        // The remaining text is walked through the formats. Gaps before a format
                        // are drawn plain, and a format is drawn from index to its end, so a
                        // format that began before index contributes only its unread part.
                        int index = lineCur - Math.Max(imgIndex - 1, 0);
                        foreach (FormatInformation format in formats)
                        {
                            if(index < format.Start)
                            {
                                //draw text
                                RenderToRect(g, rectf, ref p, font, line.Substring(index, format.Start - index), spaceWidth, Color.Empty, rtl);
                                index = format.Start;
                            }
                            
                            if(format.StartPLen > index)
                            {
                                if(format.Start > index)
                                {
                                    //draw text
                                    RenderToRect(g, rectf, ref p, font, line.Substring(index, format.Start - index), spaceWidth, Color.Empty, rtl);
                                    index = format.Start;
                                }
                                //draw format
                                string textpart = line.Substring(index, format.StartPLen - index);
                                using (Font runFont = new Font(font, format.Font.Style))
                                {
                                    RenderToRect(g, rectf, ref p, runFont, textpart, spaceWidth, format.BgColor, rtl);
                                }
                                // Moves index to the end of the format just drawn.
                                index += format.Start + format.Length - index;
                            }

                        }
                        if (index < line.Length)
                        {
                            RenderToRect(g, rectf, ref p, font, line.Substring(index), spaceWidth, Color.Empty, rtl);
                        }
                    }
                }
                p.Y += font.Height;
            }
            format__.FormatFlags = oldFlags;
        }

		/// <summary>
		/// Draws the title 50 units below the top of the page, then each printable header wrapped
		/// in its column, with the same 4-unit gaps as the rows, and a line along the bottom of the
		/// header.
		/// </summary>
		private void DrawHeader(Graphics g, Rectangle mbounds, Rectangle pbounds)
		{
			RectangleF cBounds = new RectangleF(mbounds.Left, mbounds.Top, 0, headerHeight);
			int blockCount = dgv.ColumnCount - 1;
			int z = 0;
			g.DrawString(Title, Pagefont, Brushes.Black, mbounds.Left, pbounds.Top + 50);
			foreach (DataGridViewColumn column in dgv.Columns)
			{
                if (skipColumn(column))
                {
                    continue;
                }

				cBounds.Width = colWidhts__[column];
				if (z != 0)
				{
					cBounds.X += 4;
				}
				if (z != blockCount)
				{
					cBounds.Width -= 4;
				}
				z++;
                DataGridViewHeaderCell cell = column.HeaderCell;
                Font font = cell.HasStyle && cell.Style.Font != null ? cell.Style.Font : cell.InheritedStyle.Font;
				g.DrawString(column.HeaderText, font, Brushes.Black, cBounds, format__);
				cBounds.X += cBounds.Width;
			}
			g.DrawLine(Pens.Black, mbounds.Left, mbounds.Top + headerHeight - 1, mbounds.Right, mbounds.Top + headerHeight - 1);
		}

		/// <summary>
		/// The footer shows printTime in the full date and time pattern of the current language
		/// culture. The page label comes from the language texts.
		/// </summary>
		private void DrawFooter(Graphics g, Rectangle pbounds)
		{
			string text = printTime.ToString("F", (System.Globalization.CultureInfo)ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts));
			g.DrawString(text, Pagefont, Brushes.Black, pbounds.Left + 100, pbounds.Bottom - 50);
			// The pre-increment makes this the page counter: the number printed is the page being
			// drawn.
			g.DrawString($"{ExLngTxts.ExlngDefTxt("print.CurrentPage")} {++PageCur}", Pagefont, Brushes.Black, pbounds.Right - 100, pbounds.Bottom - 50);
		}

		/// <summary>
		/// Offers a page range and, only when rows are selected, a selection, with the estimated
		/// page count as both the maximum and the default last page. The chosen last page is read
		/// back into EndPage.
		/// </summary>
		public DialogResult ShowPrintDialog()
		{
			PrintDialog printDialog = new PrintDialog();
			printDialog.AllowCurrentPage = false;
			printDialog.AllowPrintToFile = false;
			printDialog.AllowSelection = dgv.SelectedRows.Count != 0;
            printDialog.AllowSomePages = true;
			// Assigning Document makes the dialog edit the document's PrinterSettings, which
			// hPrintPage reads for the range and selection.
			printDialog.Document = Document;
			printDialog.PrinterSettings.MaximumPage = EndPage;
			printDialog.PrinterSettings.ToPage = EndPage;
			DialogResult dlg = printDialog.ShowDialog();
			EndPage = printDialog.PrinterSettings.ToPage;
			return dlg;
		}

        /// <summary>
        /// Resets the page progress before printing, so it does not depend on any earlier preview,
        /// and stamps the time shown in the footers.
        /// </summary>
        public void Print()
        {
			printTime = DateTime.Now;
            PageCur = 0;
            lastRow_ = -1;
			Document.Print();
		}

	}

	/// <summary>
	/// Holds a title and a grid but only shows a plain print dialog. Its document has no page
	/// handler, and Print throws NotSupportedException.
	/// </summary>
	public class DGViewPrinter2 : DGViewPrinterIF
	{
		private DataGridView dgv { get; }
		private string t { get; }

		public DGViewPrinter2(string t, DataGridView dgv)
		{
			this.t = t;
			this.dgv = dgv;
			Document = new PrintDocument();
		}
		public PrintDocument Document { get; }

		public DialogResult ShowPrintDialog()
		{
			PrintDialog printDialog = new PrintDialog();
			return printDialog.ShowDialog();
		}

        public void Print()
        {
            throw new NotSupportedException();
        }

	}
}
