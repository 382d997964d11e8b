/*
 * Adapts one olexlsf ISheet to the SheetBase API. Reads and writes go to sheet_.Cells.Cell(row,
 * column), which is addressed from 1 as in SheetBase. GetValue, SetValue and SetValues reject
 * indices below 1 before touching the sheet. Row-wide font and fill calls loop over columns 1 to
 * sheet_.Columns.Count, and RowCount searches column 1 for the last filled row. Cell formats and
 * length checks are accepted but have no effect here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using olexlsf;
using System.Drawing;

namespace Telvinia.Spreadsheet
{
    public class SheetXLS: SheetBase
    {
        private readonly ISheet sheet_;

        public SheetXLS(ISheet sheet)
        {
            sheet_ = sheet;
        }

        public override string Name
        {
            get
            {
                return sheet_.Name;
            }

            set
            {
                sheet_.Name = value;
            }
        }

        public override int RowCount
        {
            get
            {

                // Binary search over rows 1 to 65536 in column 1, with a short lookahead so small
                // blank gaps are not taken as the end of data. A filled row followed by a blank
                // one is accepted only if rows mid+2 to mid+9 are also blank; otherwise the search
                // moves right. A blank row moves the search left only if rows mid+1 to mid+9 are
                // blank too. It returns 0 when no row qualifies, as when column 1 is entirely
                // empty.
                int min = 1;
                int max = 65536;

                while (min <= max)
                {
                    int mid = min + (max - min) / 2;
                    var s = sheet_.Cells.Cell(mid, 1).ValueAsString;
                    if (!string.IsNullOrEmpty(s) && string.IsNullOrEmpty(sheet_.Cells.Cell(mid + 1, 1).ValueAsString))
                    {
                        bool isEmpty = true;
                        // Suppose rows 1 to 3 and 5 to 6 are filled. At mid 3 this loop finds row
                        // 5, so 3 is rejected and min becomes 4.
                        for (int i = mid + 2; i < Math.Min(65536, mid + 10); i++)
                        {
                            if (!string.IsNullOrEmpty(sheet_.Cells.Cell(i, 1).ValueAsString))
                            {
                                isEmpty = false;
                                break;
                            }
                        }
                        if (isEmpty)
                        {
                            return mid;
                        }
                    }
                    if (string.IsNullOrEmpty(s))
                    {
                        bool isEmpty = true;
                        for (int i = mid + 1; i < Math.Min(65536, mid + 10); i++)
                        {

                            if (!string.IsNullOrEmpty(sheet_.Cells.Cell(i, 1).ValueAsString))
                            {
                                isEmpty = false;
                                break;
                            }
                        }
                        if (isEmpty)
                        {
                            max = mid - 1;
                        }
                        else
                        {
                            min = mid + 1;
                        }
                    }

                    else
                        min = mid + 1;
                }
                return 0;
            }
        }

        public override double GetColumnWidth(int colindex)
        {
            return sheet_.Columns.get_Column(colindex).Width;
        }

        public override string GetValue(int rowindex, int colindex)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");

            if (colindex < 1)
                throw new ArgumentException("column index must be >=1");

            // Null and empty cells both come back as an empty string.
            return sheet_.Cells.Cell(rowindex, colindex).ValueAsString ?? "";
        }

        public override string[] GetValues(int rowindex)
        {
            // Reads as many columns as the sheet reports in Columns.Count.
            return GetValues(rowindex, sheet_.Columns.Count);
        }
        /// <summary>
        /// Unlike GetValue, this checks no indices and returns the raw ValueAsString results, with
        /// no null-to-empty conversion.
        /// </summary>
        public override string[] GetValues(int rowindex, int mincols)
        {
            var l = new List<string>();
            for (int i = 1; i <= mincols; i++)
            {
                l.Add(sheet_.Cells.Cell(rowindex, i).ValueAsString);
            }
            return l.ToArray();
        }
        public override void SetValue(int rowindex, int colindex, string value)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");
            if (colindex < 1)
                throw new ArgumentException("column index must be >=1");

            // Wrap is switched on for multi-line text so the line breaks show. It is never
            // switched off here, so a cell keeps wrapping after being overwritten with single-line
            // text.
            if (value.Contains("\n") && !sheet_.Cells.Cell(rowindex, colindex).Wrap)
            {
                sheet_.Cells.Cell(rowindex, colindex).Wrap = true;
            }
            sheet_.Cells.Cell(rowindex, colindex).Value = value;
        }
        public override void SetValue(int rowindex, int colindex, int value)
        {
            SetValue(rowindex, colindex, value.ToString());
        }
        public override void SetValue(int rowindex, int colindex, float value)
        {
            // ToString uses the current culture, so the decimal separator follows the machine's
            // settings.
            SetValue(rowindex, colindex, value.ToString());
        }
        public override void SetValues(int rowindex, params string[] values)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");

            // values[0] goes to column 1, values[1] to column 2, and so on; an empty array writes
            // nothing.
            for (int i = 0; i < values.Length; i++)
            {
                SetValue(rowindex, i + 1, values[i]);
            }
        }


        public override void SetColumnWidth(int colindex, double width)
        {
            sheet_.Columns.get_Column(colindex).Width = width;
        }

        public override void SetFont(int rowindex, int colindex, BaseFont font)
        {
            sheet_.Cells.Cell(rowindex, colindex).FontBold = font.Bold;
            sheet_.Cells.Cell(rowindex, colindex).FontItalic = font.Italic;
            sheet_.Cells.Cell(rowindex, colindex).FontName = font.Name;
            sheet_.Cells.Cell(rowindex, colindex).FontUnderline = font.Underline;
            sheet_.Cells.Cell(rowindex, colindex).FontStrikeOut = font.Strike;
            // The cast drops any fractional part of the size, so 10.5 becomes 10.
            sheet_.Cells.Cell(rowindex, colindex).FontHeight = (int)font.Size;
            // ToOle turns the System.Drawing colour into the OLE colour number that the cell
            // property takes.
            sheet_.Cells.Cell(rowindex, colindex).FontColorRGB = ColorTranslator.ToOle(font.Color);

        }

        public override void SetFont(int rowindex, BaseFont font)
        {
            // Repeats the single-cell assignments for columns 1 to Columns.Count of the row; cells
            // beyond that count are left unchanged.
            for (int i = 1; i <= sheet_.Columns.Count; i++)
            { 
                sheet_.Cells.Cell(rowindex, i).FontBold = font.Bold;
                sheet_.Cells.Cell(rowindex, i).FontItalic = font.Italic;
                sheet_.Cells.Cell(rowindex, i).FontName = font.Name;
                sheet_.Cells.Cell(rowindex, i).FontUnderline = font.Underline;
                sheet_.Cells.Cell(rowindex, i).FontStrikeOut = font.Strike;
                sheet_.Cells.Cell(rowindex, i).FontHeight = (int)font.Size;
                sheet_.Cells.Cell(rowindex, i).FontColorRGB = ColorTranslator.ToOle(font.Color);
            }
        }

        public override BaseFill CreateFill()
        {
            return new BaseFill();
        }

        public override void SetFill(int rowindex, int colindex, BaseFill fill)
        {
            // The single-cell fill takes BaseFill's Color properties as RGB values, while the row
            // overload below uses the numeric index properties instead.
            sheet_.Cells.Cell(rowindex, colindex).FillPattern = EXLPattern.exlPatternSolid;
            sheet_.Cells.Cell(rowindex, colindex).FillPatternBGColorRGB = ColorTranslator.ToOle(fill.BackgroundColor);
            sheet_.Cells.Cell(rowindex, colindex).FillPatternFGColorRGB = ColorTranslator.ToOle(fill.ForegroundColor);
        }
        public override void SetFill(int rowindex, BaseFill fill)
        {
            for (int i = 1; i <= sheet_.Columns.Count; i++)
            {

                sheet_.Cells.Cell(rowindex, i).FillPattern = EXLPattern.exlPatternSolid;

                // Each index is cast to int and shifted down by 7. The result is used only if
                // EXLColorIndex defines it, otherwise the automatic colour applies; an index of 10
                // becomes 3 and is kept only if 3 is a defined member.
                int bgindex = ((int)fill.ForegroundColorIndex) - 7;
                if (Enum.IsDefined(typeof(EXLColorIndex), bgindex))
                {
                    sheet_.Cells.Cell(rowindex, i).FillPatternBGColorIndex = (EXLColorIndex)bgindex;
                }
                else
                {
                    sheet_.Cells.Cell(rowindex, i).FillPatternBGColorIndex = EXLColorIndex.exlColorIndexAutomatic;
                }

                int fgindex = ((int)fill.BackgroundColorIndex) - 7;
                if (Enum.IsDefined(typeof(EXLColorIndex), fgindex))
                {
                    sheet_.Cells.Cell(rowindex, i).FillPatternFGColorIndex = (EXLColorIndex)fgindex;
                }
                else
                {
                    sheet_.Cells.Cell(rowindex, i).FillPatternFGColorIndex = EXLColorIndex.exlColorIndexAutomatic;

                }


            }
        }

        public override void SetCellFormat(int rowindex, int colindex, string format)
        {
        }

        public override void SetLengthCheck(int rowindex_tgt, int colindex_tgt, int rowindex_src, int colindex_src, Color HighlightColor)
        {
            //nothing
        }

        public override void SetLengthCheck(int rowindex_tgt, int colindex_tgt, int numberOfCharacters, Color HighlightColor)
        {
            //nothing
        }
    }
}
