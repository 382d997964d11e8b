/*
 * Wraps one EPPlus ExcelWorksheet as a SheetBase, so reads, writes, column widths, fonts, fills,
 * number formats and conditional length checks act directly on that worksheet's cells. Row and
 * column indexes are 1-based, and the value accessors reject indexes below 1 with
 * ArgumentException. The worksheet's used range (Dimension) sets RowCount, lastColumn and lastRow,
 * and it bounds the whole-row font and fill loops. A sheet with no used range therefore reports 0
 * rows and has no cells changed by those loops. String values pass through StringOps2.useLF_N
 * before they are stored.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using OfficeOpenXml.ConditionalFormatting;
using OfficeOpenXml.DataValidation;
using Telvinia.Component;

namespace Telvinia.Spreadsheet
{
    public class SheetXML : SheetBase
    {
        private readonly ExcelWorksheet sheet_;

        public SheetXML(ExcelWorksheet sheet)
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
                // The result is the last used row number, not a count of filled rows: a sheet
                // whose only value is in row 10 reports 10. A null Dimension means nothing is
                // used, which gives 0.
                return sheet_.Dimension == null ? 0 : sheet_.Dimension.End.Row;
            }
        }

        public override string GetValue(int rowindex, int colindex)
        {
            if(rowindex<1)
                throw new ArgumentException("row index must be >=1");
           
            if (colindex < 1)
                throw new ArgumentException("column index must be >=1");
          
            // Empty cells come back as an empty string rather than null, and non-string values are
            // converted with Convert.ToString.
            return Convert.ToString(sheet_.Cells[rowindex, colindex].Value) ?? "";
        }

        public override string[] GetValues(int rowindex)
        {
            // The row width is the last used column of the whole sheet. Dimension is read without
            // a null check here, so on a sheet with no used range this call throws.
            return GetValues(rowindex, sheet_.Dimension.End.Column);
        }

        /// <summary>
        /// Always returns exactly cols strings, for columns 1 to cols, with empty strings for empty
        /// cells; the row index is not checked here.
        /// </summary>
        public override string[] GetValues(int rowindex, int cols)
        {
            var l = new List<string>();
            for (int i = 1; i <= cols; i++)
            {
             
                var itm = sheet_.Cells[rowindex, i].Value;
                l.Add(itm == null ? "" : itm.ToString());
            }
            return l.ToArray();
        }

        public override void SetValue(int rowindex, int colindex, string value)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");
            if (colindex < 1)
                throw new ArgumentException("column index must be >=1");
            var v = StringOps2.useLF_N(value);

            // Wrapping is only ever switched on: a later value without a line feed leaves WrapText
            // as it was, and the check runs on the text after useLF_N.
            if (v.Contains("\n") && !sheet_.Cells[rowindex, colindex].Style.WrapText)
            {
                sheet_.Cells[rowindex, colindex].Style.WrapText = true;
            }
            sheet_.Cells[rowindex, colindex].Value = v;
        }
        public override void SetValue(int rowindex, int colindex, int value)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");
            if (colindex < 1)
                throw new ArgumentException("column index must be >=1");


            sheet_.Cells[rowindex, colindex].Value = value;
        }
        public override void SetValue(int rowindex, int colindex, float value)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");
            if (colindex < 1)
                throw new ArgumentException("column index must be >=1");


            sheet_.Cells[rowindex, colindex].Value = value;
        }
        public override void SetValues(int rowindex, params string[] values)
        {
            if (rowindex < 1)
                throw new ArgumentException("row index must be >=1");

            // values[0] goes to column 1. Each element goes through the string SetValue, so it
            // gets the same line-feed handling; an empty array writes nothing.
            for (int i = 0; i < values.Length; i++)
            {
                SetValue(rowindex, i + 1, values[i]);
            }
        }

        public override double GetColumnWidth(int colindex)
        {
            return sheet_.Column(colindex).Width;
        }
        
        public override void SetColumnWidth(int colindex, double width)
        {
            sheet_.Column(colindex).Width = width;
        }

        public override void SetFont(int rowindex, int colindex, BaseFont font)
        {
            SetFont(sheet_.Cells[rowindex, colindex].Style, font);
        }

        public override void SetFont(int rowindex, BaseFont font)
        {

            // The loop bound is the sheet's last used column, not the row's own last cell. The
            // font therefore spans the used width of the whole sheet, and on an empty sheet no
            // cell is touched.
            for (int i = 1; i <= lastColumn(); i++)
            {
                SetFont(sheet_.Cells[rowindex, i].Style, font);
            }
        }

        public override BaseFill CreateFill()
        {
            return new BaseFill();
        }
        public override void SetFill(int rowi, int coli, BaseFill fill)
        {
            SetStyle(sheet_.Cells[rowi, coli].Style, fill);
        }
        public override void SetFill(int rowi, BaseFill fill)
        {
            for (int i = 1; i <= lastColumn(); i++)
            {
                SetStyle(sheet_.Cells[rowi, i].Style, fill);
            }
        }
        /// <summary>
        /// Copies every BaseFont property onto the cell style; the whole-row SetFont overload calls
        /// this once per cell.
        /// </summary>
        void SetFont(ExcelStyle s, BaseFont font)
        {

            s.Font.Bold = font.Bold;
            s.Font.Italic = font.Italic;
            s.Font.Name = font.Name;
            s.Font.UnderLine = font.Underline;
            s.Font.Strike = font.Strike;
            // The cast to int drops any fraction, so a size of 10.5 is stored as 10.
            s.Font.Size = (int)font.Size;
            s.Font.Color.SetColor(font.Color);

        }

        void SetStyle(ExcelStyle s, BaseFill fill)
        {
            // The fill is always set to a solid pattern. BaseFill.BackgroundColor becomes the fill
            // background and BaseFill.ForegroundColor becomes the pattern colour.
            s.Fill.PatternType = ExcelFillStyle.Solid;
            s.Fill.BackgroundColor.SetColor(fill.BackgroundColor);
            s.Fill.PatternColor.SetColor(fill.ForegroundColor);
        }

        public override void SetCellFormat(int rowindex, int colindex, string format)
        {
            sheet_.Cells[rowindex, colindex].Style.Numberformat.Format = format;
        }

        public override void SetLengthCheck(int rowindex_tgt, int colindex_tgt, int rowindex_src, int colindex_src, Color HighlightColor)
        {
            ExcelAddress address = new ExcelAddress(rowindex_tgt, colindex_tgt, rowindex_tgt, colindex_tgt);
            string srcCell = ExXLX1.toXlxAddrStr(rowindex_src, colindex_src);

            string tgtCell = ExXLX1.toXlxAddrStr(rowindex_tgt, colindex_tgt);
            var conditionalRule = sheet_.ConditionalFormatting.AddExpression(address);
            // Marks the target cell when its length exceeds the source length times the percentage
            // in C1 divided by 100. For example, a 40-character source with 120 in C1 gives a
            // limit of 48, so 49 or more characters are highlighted. $C$1 is absolute, so every
            // such rule reads the same single cell.
            conditionalRule.Formula = "LEN(" + tgtCell + ")>(" + "LEN(" + srcCell + ")*$C$1/100)";
            conditionalRule.Style.Fill.BackgroundColor.Color = HighlightColor;
            conditionalRule.StopIfTrue = true;
        }


        public override void SetLengthCheck(int rowindex_tgt, int colindex_tgt, int numberOfCharacters, Color HighlightColor)
        {
            ExcelAddress address = new ExcelAddress(rowindex_tgt, colindex_tgt, rowindex_tgt, colindex_tgt);
            string tgtCellA = ExXLX1.toXlxAddrStr(rowindex_tgt, colindex_tgt);
            // The limit is kept in the cell two columns right of the target, in the same row; for
            // a target in column 2 of row 7 it is column 4 of row 7.
            string tgtCellC= ExXLX1.toXlxAddrStr(rowindex_tgt, colindex_tgt + 2);
            var conditionalRule = sheet_.ConditionalFormatting.AddExpression(address);
            // {0} is the target and {1} is the limit cell. A limit of 0 or less makes the formula
            // 0, so the cell is never highlighted. Otherwise a limit of 20 with 25 characters in
            // the target highlights it.
            conditionalRule.Formula = string.Format("IF({1}>0,LEN({0})>{1},0)", tgtCellA, tgtCellC);

            conditionalRule.Style.Fill.BackgroundColor.Color = HighlightColor;
            conditionalRule.StopIfTrue = true;
            // The limit is written through the int overload, so it is stored as a number and then
            // given an empty number format.
            SetValue(rowindex_tgt, colindex_tgt + 2, numberOfCharacters);
            SetCellFormat(rowindex_tgt, colindex_tgt + 2, "");
        }

        /// <summary>
        /// Returns 0 when the sheet has no used range, which makes the whole-row SetFont and
        /// SetFill loops run zero times.
        /// </summary>
        public int lastColumn()
        {
            return sheet_.Dimension == null ? 0 : sheet_.Dimension.End.Column;
        }

        public int lastRow()
        {
            return sheet_.Dimension == null ? 0 : sheet_.Dimension.End.Row;
        }
    }
}
