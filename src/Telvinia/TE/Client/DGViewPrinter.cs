/*
 * Prints a DataGridView as paged output through a PrintDocument, scaling the visible columns to
 * the printable width and repeating a header band on every page. The constructor computes column
 * widths and then a page count, which fills the cached header height and per-row heights that
 * later drawing reuses. Each PrintPage event draws the header and footer, then draws rows after
 * lastRow_ until one no longer fits, and stores where the next page resumes. Cells of
 * TETextBoxColumn are parsed into documents and laid out word by word, with formatted ranges and
 * inline images. m_currentpage, lastRow_ and the static brush cache carry over between page events
 * and are reset when a job ends or Print is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Printing;
using Telvinia.Resources;
using Telvinia.TE.Forms;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Client
{
	public class DGViewPrinter: DGViewPrinterIF {
		public DGViewPrinter(string t, DataGridView grid) {
		  Title = t;
		  dgv_ = grid;
		  // colToBrush is static, so clearing it here also drops brushes cached by any other
		  // instance; if both grid colors are equal, the white brush wins because it is assigned
		  // last.
		  colToBrush.Clear();
		  colToBrush[grid.AlternatingRowsDefaultCellStyle.BackColor] = m_brush_odd;
		  colToBrush[grid.DefaultCellStyle.BackColor] = m_brush_even;
		  
		  Document = new PrintDocument();
		  Document.PrintPage += new PrintPageEventHandler(this.PrintPage);
		  
		  format__ = new StringFormat(StringFormat.GenericTypographic);
		  format__.LineAlignment = StringAlignment.Near;
		  format__.Trimming = StringTrimming.EllipsisCharacter;
		  
		  // Order matters: page counting measures headers and rows at the widths stored in
		  // colWidhts__, so the widths must exist first.
		  CalculateColumnWidths();
		  m_endpage = CalculatePageAmount();
		}
		
		public PrintDocument Document{get;}
		public string Title{get;set;}
		#region calculations
		/// <summary>
		/// The width and height are the paper size minus twice one margin, with the paper axes
		/// swapped in landscape. Example: portrait paper 850 wide with a right margin of 100 gives
		/// a width of 650.
		/// </summary>
		private RectangleF GetMarginArea()
		{
			RectangleF marginarea = Document.DefaultPageSettings.PrintableArea;
			if(Document.DefaultPageSettings.Landscape){
				marginarea.X += Document.DefaultPageSettings.Margins.Top;
				marginarea.Y += Document.DefaultPageSettings.Margins.Right;
				marginarea.Width  = Document.DefaultPageSettings.PaperSize.Height - 2 * Document.DefaultPageSettings.Margins.Bottom;
				marginarea.Height = Document.DefaultPageSettings.PaperSize.Width  - 2 * Document.DefaultPageSettings.Margins.Left;
			}else{
				marginarea.X += Document.DefaultPageSettings.Margins.Left;
				marginarea.Y += Document.DefaultPageSettings.Margins.Top;
				marginarea.Width  = Document.DefaultPageSettings.PaperSize.Width  - 2 * Document.DefaultPageSettings.Margins.Right;
				marginarea.Height = Document.DefaultPageSettings.PaperSize.Height - 2 * Document.DefaultPageSettings.Margins.Bottom;
			}
			return marginarea;
		}
		
		/// <summary>
		/// Adds the header height once and each row height plus 2, then divides by the floored
		/// margin-area height and rounds up. Example: a total of 2300 over a height of 1000 gives 2
		/// remainder 300, so 3 pages. m_headerheight is at least 2, so even zero rows yield one
		/// page.
		/// </summary>
		private int CalculatePageAmount()
		{
			int height = 0;
			int pages;
			// check if pages exist to print.
		  	RectangleF rect = GetMarginArea();
		  	using(Graphics g = Document.PrinterSettings.CreateMeasurementGraphics()){
			  	// This must run before the row loop, because GetRowHeight subtracts m_headerheight
			  	// from the available height.
			  	height += GetHeaderHeight(g, rect);
			    for(int i = 0; i < dgv_.Rows.Count; i++){
			    	height += GetRowHeight(g, rect, i) + 2;
			    }
			    int rest;
				pages = Math.DivRem(height, (int)Math.Floor(rect.Height), out rest);
				if(rest > 0) pages++;
		  	}
			return pages;
		}
		
		/// <summary>
		/// Measures each visible header text, wrapped to its scaled column width, and keeps the
		/// tallest plus 2; the result is cached in m_headerheight, so later calls ignore g and
		/// rect.
		/// </summary>
		private int GetHeaderHeight(Graphics g, RectangleF rect)
		{
			// the height could be precalced, but there is the chance to have two headers
			// margin at the beginning and the end of page.
			// but may it is ugly to do this on the page top and bottom
			if(m_headerheight != 0){
				return m_headerheight;
			}
			SizeF size = new SizeF(0, g.VisibleClipBounds.Height);
			int headerheight = 0;
			foreach(DataGridViewColumn col in dgv_.Columns){
				if(col.Visible){
					DataGridViewHeaderCell cell = col.HeaderCell ;
				    // A font set directly on the cell style takes precedence, otherwise the
				    // inherited font is used; every header and cell drawn follows the same rule.
				    Font font =  (cell.HasStyle && cell.Style.Font != null) ? cell.Style.Font : cell.InheritedStyle.Font;
				    size.Width = colWidhts__[col];
				    SizeF hsize = g.MeasureString(col.HeaderText, font, size, format__);
				    headerheight = Math.Max(headerheight, (int)Math.Ceiling(hsize.Height));
				}
			}
			m_headerheight = headerheight + 2;  // add some space 
			return m_headerheight;
		}
		
		/// <summary>
		/// Scales the visible column widths so they fill the margin width, rounding each up.
		/// Example: a margin width of 650 and columns of 100 and 200 give a factor of 2.1667 and
		/// widths of 217 and 434, so the sum can exceed the margin by up to one unit per column.
		/// </summary>
		private void CalculateColumnWidths()
		{
			colWidhts__.Clear();
			int widhtsum = 0;
			foreach(DataGridViewColumn col in dgv_.Columns){
				if(col.Visible){
					widhtsum += col.Width;
				} 
			}
			
			double divider = GetMarginArea().Width / (double)widhtsum;
			foreach(DataGridViewColumn col in dgv_.Columns){
				if(col.Visible){
					colWidhts__.Add(col, (int)Math.Ceiling(divider * col.Width));
				}
			}
		}
		
		/// <summary>
		/// Computes the printed height of row i once and caches it by index, so later calls with
		/// other bounds return the first result. The tallest visible cell wins, capped at the
		/// bounds height minus the header height.
		/// </summary>
		private int GetRowHeight(Graphics g, RectangleF bounds, int i)
		{
			if(m_rowheights.ContainsKey(i)){
				return m_rowheights[i];
			}
			DataGridViewRow row = dgv_.Rows[i];
			SizeF size = new SizeF(0, bounds.Height - m_headerheight);
			int rowheight = 0;
			int heightTemp;
			
			TextParserIF parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(row.getCT());
			
			foreach(DataGridViewCell cell in row.Cells){
				if(cell.Visible){
					Font font = (cell.HasStyle && cell.Style.Font != null) ? cell.Style.Font : cell.InheritedStyle.Font;
					size.Width = colWidhts__[cell.OwningColumn];
					
					
					SizeF itemsize;
					// Each document line adds its wrapped text height, plus one font height per
					// column width its images take up. Example: images 300 wide in a 200 column
					// add ceil(1.5) = 2 font heights.
					if(cell is TETextBoxCell)
					{
						DocumentIF doc = parser.RawToDoc(cell.FormattedValue.ToString());
						heightTemp = 0;
						for (int j=0; j<doc.LineCount; j++)
						{
							int imw = 0;
							string str = ExDocumentIFTxt.GetLine(doc, j);
							foreach(ImageEntryIF en in ExDocumentIFImg.GetImages(doc, j)){
								imw += ExFieldImageIF.GetSize(en.Image, g).Width;
							}
							itemsize = g.MeasureString(str, font, size);
							
							heightTemp += (int)Math.Ceiling(itemsize.Height);
							heightTemp += (int)Math.Ceiling(imw / size.Width) * font.Height;
						}
						rowheight = Math.Max(rowheight, heightTemp);
					}
					else if(cell.FormattedValueType == typeof(Image)){
						// Image cells count at their natural pixel height, matching how PrintPage
						// draws them unscaled.
						rowheight = Math.Max(((Image)cell.FormattedValue).Height, rowheight);
					}
					else {
						// Other cells are measured on one line and gain a font height for each
						// column width they overflow, at most 20 times. Example: a width of 450 in
						// a 200 column loops twice (450, 250, 50), adding two lines.
						string str = cell.FormattedValue.ToString();
						itemsize = g.MeasureString(str, font);

						int zeilen = 0;
						while(itemsize.Width > size.Width && (zeilen++) < 20){
							itemsize.Height += font.Height;
							itemsize.Width -= size.Width;
						}
						rowheight = Math.Max(rowheight, (int)Math.Ceiling(itemsize.Height));
					}
				}
			}
			// Adjust rowheight if it is too high for margin area
			// It's ugly to do output of cell on page change
			rowheight = (int)Math.Min(rowheight, size.Height);
			m_rowheights.Add(i, rowheight);
			return rowheight;
		}
		#endregion
		
		#region paint functions
		/// <summary>
		/// Page count from CalculatePageAmount, replaced by the last page chosen in the print
		/// dialog and used as the dialog's maximum on the next call.
		/// </summary>
		private int m_endpage;
		/// <summary>
		/// Pages drawn or skipped so far in the current job; DrawFooter and SkipPage increment it.
		/// </summary>
		private int m_currentpage;
		private int lastRow_ = -1; //row to print next turn if one piece of document won't fit on present page
		private readonly StringFormat format__;
		private int m_headerheight;
		private readonly Dictionary<DataGridViewColumn, int> colWidhts__ = new Dictionary<DataGridViewColumn, int>();
		private readonly Dictionary<int, int> m_rowheights = new Dictionary<int, int>();
		private readonly Font m_pagefont = new Font("Arial", 9);
		private DateTime m_printtime = DateTime.Now;
		
		private readonly DataGridView dgv_;
		/// <summary>
		/// One brush per row background color, shared by all instances and filled lazily in
		/// PrintPage.
		/// </summary>
		private readonly static Dictionary<Color, SolidBrush> colToBrush = new Dictionary<Color, SolidBrush>();
		private readonly static SolidBrush m_brush_even = new SolidBrush(Color.White);
		private readonly static SolidBrush m_brush_odd = new SolidBrush(Color.LightGray);
		
		/// <summary>
		/// lastRow_ ends as the last row drawn, or as RowCount once every row is done, and that
		/// value decides HasMorePages.
		/// </summary>
		void PrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle pbounds = e.PageBounds;
			Rectangle mbounds = e.MarginBounds;
			Rectangle rect_hack = new Rectangle(0,0, mbounds.Width, 0);
			RectangleF rect = new RectangleF(0,0,0,0);
			Font font;
			DataGridViewRow row;
			
			TETextBoxColumn intext;
			
			int ix = mbounds.Left, iy = mbounds.Top;
			int rowheight;
			int i = 0;
			int lastcolumn = dgv_.ColumnCount-1;
			bool selection = Document.PrinterSettings.PrintRange == PrintRange.Selection;
			// SkipPage runs the same fit test without drawing, so the first requested page starts
			// at the row it would have in a full print.
			if(Document.PrinterSettings.PrintRange == PrintRange.SomePages){
				while(m_currentpage + 1 < Document.PrinterSettings.FromPage && lastRow_ < dgv_.RowCount){
					SkipPage(g, mbounds);
				}
			}
			DrawHeader(g, mbounds, pbounds);
			// DrawFooter increments m_currentpage, so the number it shows is this page's.
			DrawFooter(g, pbounds);
			iy += m_headerheight;
			for(i = lastRow_+1; i < dgv_.RowCount; i++){
				// In selection mode, unselected rows take no space and are not drawn.
				if(selection && !dgv_.Rows[i].Selected) continue;
				ix = mbounds.Left;
				rowheight = Math.Min(GetRowHeight(g, (RectangleF)mbounds, i), mbounds.Height - m_headerheight);
				row = dgv_.Rows[i];
				
				if (iy + rowheight > mbounds.Bottom) { 		//too long for one page
				    // Stepping back leaves lastRow_ so that the next page begins with this row.
				    // Example: iy 950, a row height of 80 and a bottom of 1000 push the row to the
				    // next page.
				    --i;
				    break;
				}

				SolidBrush rowbrush;
				// A row-level default style overrides the inherited back color; each color gets
				// one cached brush, reused on later pages.
				if(!row.HasDefaultCellStyle) {
					if (!colToBrush.ContainsKey(row.InheritedStyle.BackColor)) {
						colToBrush.Add(row.InheritedStyle.BackColor, new SolidBrush(row.InheritedStyle.BackColor));
					}
					rowbrush = colToBrush[row.InheritedStyle.BackColor];
				}
				else {
					if (!colToBrush.ContainsKey(row.DefaultCellStyle.BackColor)) {
						colToBrush.Add(row.DefaultCellStyle.BackColor, new SolidBrush(row.DefaultCellStyle.BackColor));
					}
					rowbrush = colToBrush[row.DefaultCellStyle.BackColor];
				}
				
				//draw row background
				rect_hack.X = ix;
				rect_hack.Y = iy;
				rect_hack.Height = rowheight;
				// The fill spans the whole margin width, whatever the column widths are.
				g.FillRectangle(rowbrush, rect_hack);
				
				rect.Y = iy;
				rect.Height = rowheight;
				//draw each cell
				int currentcolumn = 0;

				TextParserIF parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(row.getCT());
				
				foreach(DataGridViewCell cell in row.Cells){
					if(cell.Visible){
						font = (cell.HasStyle && cell.Style.Font != null) ? cell.Style.Font : cell.InheritedStyle.Font;						
						parser.DefaultBackColor = rowbrush.Color;
						rect.X = ix;
						rect.Width = colWidhts__[cell.OwningColumn];
						if(currentcolumn != 0) {rect.X += 4;}				 //left column doesn't need spacing
						if(currentcolumn != lastcolumn) {rect.Width -= 4;} 	//and right column also not
				        currentcolumn++;
						
						
						// Columns of type TETextBoxColumn get the rich layout; every other cell is
						// drawn as a trimmed string or as an image at natural size from the cell's
						// top-left corner.
						intext = dgv_.Columns[cell.ColumnIndex] as TETextBoxColumn;
						if(intext == null){
							StringFormatFlags flags = format__.FormatFlags;
							if (cell.FormattedValueType != typeof(Image)) {
								g.DrawString(cell.FormattedValue.ToString(), font, Brushes.Black, rect, format__);
							} else {
								Image img = (Image)cell.FormattedValue;
								g.DrawImage(img, rect.X, rect.Y, (float)img.Width, (float)img.Height);
							}
							format__.FormatFlags = flags;
						} else {
							// DRAW THE LONG String
							DocumentIF doc = parser.RawToDoc(cell.FormattedValue.ToString());
							
							DrawWinCCFlexContent(g, rect, doc, font, intext.RTLEnabled);
						}
						
						// The next cell starts at this cell's right edge, so the 4-unit gaps come
						// out of the column widths.
						ix = (int)(rect.X + rect.Width);
					}
				}
				iy += rowheight;
			}
			lastRow_ = i;
			// More pages remain while rows are left and, for a page range, the current page is
			// still below ToPage. Example: with ToPage 3, printing stops after the footer has
			// numbered page 3.
			e.HasMorePages = lastRow_ < dgv_.RowCount && (Document.PrinterSettings.PrintRange != PrintRange.SomePages || m_currentpage < Document.PrinterSettings.ToPage);
			if(!e.HasMorePages) {
				// Resetting here lets the same document print again from the first row.
				lastRow_ = -1;
				m_currentpage = 0;
			}
		}
		
		/// <summary>
		/// Moves lastRow_ and m_currentpage past one page of rows using PrintPage's fit rule and
		/// draws nothing; it does not filter out unselected rows.
		/// </summary>
		private void SkipPage(Graphics g, Rectangle mbounds)
		{
			int iy = mbounds.Top + m_headerheight;
			int i;
			for(i = lastRow_+1; i < dgv_.RowCount; i++){
				int rowheight = Math.Min(GetRowHeight(g, (RectangleF)mbounds, i), mbounds.Height - m_headerheight);
				if(iy + rowheight > mbounds.Bottom){
					--i;
					break;
				}
				iy += rowheight;
			}
			lastRow_ = i;
			m_currentpage++;
		}
		
		/// <summary>
		/// Draws the text at offset and moves offset past it, so consecutive calls continue on the
		/// same visual line. Text that fits is drawn whole; otherwise it is split on spaces and
		/// placed word by word, wrapping to the left edge (right edge for RTL) one font height
		/// lower.
		/// </summary>
		private void RenderToRect(Graphics g, RectangleF rectf, ref PointF offset, Font font, string text, float spacewidth, Color bgcolor, bool rtl)
		{
			bool printedFirstWord = false;
			SizeF padding_size = g.MeasureString(text, font, rectf.Size);
			RectangleF padding_rect = new RectangleF(offset, rectf.Size);
			if((!rtl) ? offset.X + padding_size.Width > rectf.Right : offset.X - padding_size.Width < rectf.Left)
			{
				foreach(string part in text.Split(' '))
				{
					// Consecutive spaces produce empty parts, and each one advances by a single
					// space width.
					if (part == "")
					{
						offset.X += spacewidth;
						padding_rect.X += spacewidth;
						continue;
					}
					
					padding_size.Width = g.MeasureString(part, font).Width;
					// A word never wraps while it is the first on its line, so a word wider than
					// the cell is drawn on the current line instead of leaving an empty line
					// before it.
					if ( ( (!rtl) ? offset.X + padding_size.Width > rectf.Right : offset.X - padding_size.Width < rectf.Left ) && printedFirstWord)
					{	// new lineendline
						offset.X = (!rtl) ? rectf.Left : rectf.Right;
						padding_rect.X = offset.X;
						offset.Y += (float)font.Height;
						padding_rect.Y = offset.Y;
						padding_rect.Height -= (float)font.Height;
						printedFirstWord = false;
					}
					if(bgcolor != Color.Empty){
						using(SolidBrush bgbrush = new SolidBrush(bgcolor)){
							g.FillRectangle(bgbrush, (rtl) ? offset.X - padding_size.Width : offset.X, offset.Y, padding_size.Width, font.Height);
						}
					}
					if(!rtl){
						g.DrawString(part, font, Brushes.Black, padding_rect, format__);
					} else {
						g.DrawString(part, font, Brushes.Black, padding_rect, format__);
					}
					printedFirstWord = true;
					offset.X = (!rtl) ? offset.X + padding_size.Width : offset.X - padding_size.Width;
					padding_rect.X = offset.X;
				}
				return;
			}
			if(bgcolor != Color.Empty){
				using(SolidBrush bgbrush = new SolidBrush(bgcolor)){
					g.FillRectangle(bgbrush, (rtl) ? offset.X - padding_size.Width : offset.X, offset.Y, padding_size.Width, font.Height);
				}
			}
			g.DrawString(text, font, Brushes.Black, padding_rect, format__);
			offset.X = (!rtl) ? offset.X + padding_size.Width : offset.X - padding_size.Width;
			offset.Y += padding_size.Height;
			// Y has moved by the measured height; if X ended inside the rect, one font height is
			// taken back so the next segment continues on the last line.
			if(!rtl && offset.X < rectf.Right || rtl && offset.X > rectf.Left){
				offset.Y -= font.Height;
			}
		}
		
		/// <summary>
		/// Lays out a parsed document in the cell rect line by line, splitting each line into plain
		/// text, formatted ranges and inline images, and passes every piece through RenderToRect
		/// with a shared offset. The RTL flag is set on the shared format and restored at the end,
		/// so the other drawing is unaffected.
		/// </summary>
		void DrawWinCCFlexContent(Graphics g, RectangleF rectf, DocumentIF doc, Font font, bool rtl)
		{
			string text;
			string segment;
			StringFormatFlags flags = format__.FormatFlags;
			PointF offset = rectf.Location;
			Rectangle rect_hack = Rectangle.Round(rectf);
			Point img_hack = Point.Round(offset);
			float spacewidth = g.MeasureString(" ", font).Width;
			if(rtl){
				format__.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
				offset.X = rectf.Right;
			}
			for(int i = 0; i < doc.LineCount; i++)
			{
				text = ExDocumentIFTxt.GetLine(doc, i);
				List<DocPosAbs> imgs = ExDocumentIFImg.GetImagePositions(doc, i);
				FormatInformation[] formats = doc.GetFormats(i);
				int lastpos = 0;
				int lastcount = 0;
				offset.X = (rtl) ? rectf.Right : rectf.Left;
				if(imgs.Count != 0) //actual printing
				{
					foreach(DocPosAbs docpos in imgs)
					{
						// Each earlier image counts as one column, so the column minus the number
						// of earlier images is the image's text index. Example: images at columns
						// 5 and 9 split the text into characters 0 to 4 and 5 to 7. Images past
						// the line's text are skipped but still counted.
						if(docpos.Column - lastcount <= text.Length){ //skips images that would out of range (no text there)
							long start = lastpos-Math.Max(lastcount-1, 0);
							long length = docpos.Column-lastpos-lastcount+Math.Max(lastcount-1, 0);
							string str = text.Substring((int)start, (int)length);
							int offset2 = 0;
							foreach(FormatInformation format in formats){
								// A range that began before the slice is drawn in the base font up
								// to its end; a range starting inside the slice follows the plain
								// text before it and is drawn with its own font style and
								// background.
								if(format.Start - start < offset2 && format.Start-start+format.Length > offset2){
									string str2 = str.Substring(offset2, (int)Math.Min(format.Start - start + format.Length - offset2, str.Length - offset2));
									RenderToRect(g, rectf, ref offset, font, str2, spacewidth, Color.Empty, rtl);
									offset2 += str2.Length;
								} else if(format.Start - start >= offset2 && format.Start - start <= offset2 + str.Length) {
									string str2 = str.Substring(offset2, (int)Math.Min(format.Start - start - offset2, str.Length-offset2));
									offset2 += str2.Length;
									RenderToRect(g, rectf, ref offset, font, str2, spacewidth, Color.Empty, rtl);
									str2 = str.Substring(offset2, Math.Min(format.Length, str.Length-offset2));
									using(Font segfont = new Font(font, format.Font.Style)){
										RenderToRect(g, rectf, ref offset, segfont, str2, spacewidth, format.BgColor, rtl);
									}
									offset2 += str2.Length;
								}
							}
							if(offset2 < str.Length)
							{
								string str2 = str.Substring(offset2);
								RenderToRect(g, rectf, ref offset, font, str2, spacewidth, Color.Empty, rtl);
							}
							
							FieldImageIF img = ExDocumentIFImg.GetImages(doc, docpos, 1)[0].Image;
							float width = ExFieldImageIF.GetSize(img, g).Width;
							// An image that would cross the edge starts a new line; it is placed
							// at the floored offset and followed by one space width.
							if( (!rtl) ? offset.X + width > rectf.Right : offset.X - width < rectf.Left ){
								offset.X = (!rtl) ? rectf.Left : rectf.Right;
								offset.Y += (float)font.Height;
							}
							img_hack.X = (int)Math.Floor(offset.X);
							img_hack.Y = (int)Math.Floor(offset.Y);
							ExFieldImageIF.Draw(img, g, img_hack.X, img_hack.Y, rect_hack);
							offset.X = (!rtl) ? offset.X + width + spacewidth : offset.X - width - spacewidth;
						}
						lastpos = docpos.Column;
						lastcount++;
					}
					// Text after the last image is split by the format ranges, starting at that
					// image's text index.
					if(lastpos-lastcount < text.Length){
						long start = lastpos-Math.Max(lastcount-1, 0);
						foreach(FormatInformation format in formats){
							if(start < format.Start){
								segment = text.Substring((int)start, format.Start-(int)start);
								RenderToRect(g, rectf, ref offset, font, segment, spacewidth, Color.Empty, rtl);
								start = format.Start;
							}
							if(format.Start + format.Length > start){
								if(format.Start > start){
									segment = text.Substring((int)start, format.Start-(int)start);
									RenderToRect(g, rectf, ref offset, font, segment, spacewidth, Color.Empty, rtl);
									start = format.Start;
								}
								segment = text.Substring((int)start, format.Start + format.Length-(int)start);
								using(Font segfont = new Font(font, format.Font.Style)){
									RenderToRect(g, rectf, ref offset, segfont, segment, spacewidth, format.BgColor, rtl);
								}
								start += format.Start + format.Length - (int)start;
							}
						}
						if(start < text.Length){
							segment = text.Substring((int)start);
							RenderToRect(g, rectf, ref offset, font, segment, spacewidth, Color.Empty, rtl);
						}
					}
				} else { //print only without images
					// The ranges are walked in the order given; plain text is drawn only where a
					// range starts beyond the previous range's end, and anything after the last
					// range is drawn plain.
					long start = 0;
					foreach(FormatInformation format in formats){
						if(start < format.Start){
							segment = text.Substring((int)start, format.Start-(int)start);
							RenderToRect(g, rectf, ref offset, font, segment, spacewidth, Color.Empty, rtl);
						}
						segment = text.Substring(format.Start, format.Length);
						start = format.Start + format.Length;
						using(Font segfont = new Font(font, format.Font.Style)){
							RenderToRect(g, rectf, ref offset, segfont, segment, spacewidth, format.BgColor, rtl);
						}
					}
					if(start < text.Length){
						segment = text.Substring((int)start);
						RenderToRect(g, rectf, ref offset, font, segment, spacewidth, Color.Empty, rtl);
					}
				}
				// Each document line ends one font height lower, on top of any wrapping
				// RenderToRect added.
				offset.Y += font.Height;
			}
			format__.FormatFlags = flags;
		}
		
		/// <summary>
		/// Draws the title 50 units below the page top, the header texts with the same 4-unit
		/// column gaps as the cells, and a rule on the header band's last row.
		/// </summary>
		private void DrawHeader(Graphics g, Rectangle mbounds, Rectangle pbounds)
		{
			RectangleF rect = new RectangleF(mbounds.Left, mbounds.Top, 0, m_headerheight);
			int lastcolumn = dgv_.ColumnCount-1;
			int currentcolumn = 0;
			g.DrawString(Title, m_pagefont, Brushes.Black, mbounds.Left, pbounds.Top+50);
			foreach(DataGridViewColumn col in dgv_.Columns){
				if (col.Visible){
					rect.Width = colWidhts__[col];
					if(currentcolumn != 0) {rect.X += 4;}				 //left column doesn't need spacing
					if(currentcolumn != lastcolumn) {rect.Width -= 4;} //and right column also not
					currentcolumn++;
					Font font =  (col.HeaderCell.HasStyle && col.HeaderCell.Style.Font != null) ? col.HeaderCell.Style.Font : col.HeaderCell.InheritedStyle.Font;
					g.DrawString(col.HeaderText, font, Brushes.Black, rect, format__);
					rect.X += rect.Width;
				}
			}
			g.DrawLine(Pens.Black, mbounds.Left, mbounds.Top + m_headerheight - 1, mbounds.Right, mbounds.Top + m_headerheight - 1);
		}

		private void DrawFooter(Graphics g, Rectangle pbounds)
		{
			// The full date/time pattern "F" is used with the culture returned for the default
			// texts; Print fixes the time once, so every page of a job shows the same value.
			string printtime = m_printtime.ToString("F", (System.Globalization.CultureInfo)ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts));
			
			g.DrawString(printtime, m_pagefont, Brushes.Black, pbounds.Left+100, pbounds.Bottom-50);
			// The pre-increment both counts this page and gives its number.
			g.DrawString(string.Format("{0} {1}", ExLngTxts.ExlngDefTxt("print.CurrentPage"), ++m_currentpage), m_pagefont, Brushes.Black, pbounds.Right-100, pbounds.Bottom-50);
		}

		#endregion

		#region user interface functions
		/// <summary>
		/// Offers all pages, a page range, or the selection when rows are selected, capping the
		/// pages at m_endpage, which then takes the chosen ToPage. The caller uses the result to
		/// decide whether to call Print.
		/// </summary>
		public DialogResult ShowPrintDialog()
		{
			PrintDialog dlg = new PrintDialog();
			// safety if changes to document are made
			int maxpages = m_endpage;
			dlg.AllowCurrentPage = false;
			dlg.AllowPrintToFile = false;
			dlg.AllowSelection = dgv_.SelectedRows.Count != 0;
			dlg.AllowSomePages = true;
			
			dlg.Document = this.Document;
			dlg.PrinterSettings.MaximumPage = maxpages;
			dlg.PrinterSettings.ToPage = maxpages;
			DialogResult result = dlg.ShowDialog();
			m_endpage = dlg.PrinterSettings.ToPage;
			return result;
		}
		#endregion
		
		/// <summary>
		/// Resets the print time, page counter and row cursor so that each job starts from the
		/// first row at page 1.
		/// </summary>
		public void Print()
		{
			m_printtime = DateTime.Now;
			m_currentpage = 0;
			lastRow_ = -1;
			Document.Print();
		}
	}
}
