/*
 * Abstract worksheet with 1-based row and column indices, read and written as strings through
 * subclass overrides. Helpers built on those overrides add a Guid overload that writes the Guid's
 * string form, and font and fill factories. GetMaxCols probes row 2 through GetValue to find its
 * last filled column.
 */
using Telvinia.Data.Base;
using System;
using System.Drawing;

namespace Telvinia.Spreadsheet
{
    public abstract class SheetBase
    {
        public abstract string Name { get; set; }
        public abstract int RowCount { get;  }
        public abstract string GetValue(int rowindex, int colindex);
        public abstract string[] GetValues(int rowindex);
        public abstract string[] GetValues(int rowindex, int mincols);
        public abstract void SetValue(int rowindex, int colindex, string value);
        public void SetValue(int rowindex, int colindex, Guid value)
        {
            SetValue(rowindex, colindex, value.ToString());
        }
        public abstract void SetValue(int rowindex, int colindex, int value);

        public abstract void SetValue(int rowindex, int colindex, float value);

        public abstract void SetValues(int rowindex, params string[] values);

        public abstract double GetColumnWidth(int colindex);

        public abstract void SetColumnWidth(int colindex, double width);

        public abstract void SetFont(int rowindex, int colindex, BaseFont font);

        public abstract void SetFont(int rowindex, BaseFont font);

        public BaseFont CreateFont()
        {
            return new BaseFont();
        }

        public BaseFont CreateBoldFont()
        {
            var f = CreateFont();
            f.Bold = true;
            return f;
        }
        /// <summary>
        /// Starts from the subclass's CreateFill and sets only BackgroundColor; ForegroundColor
        /// keeps whatever that fill starts with.
        /// </summary>
        public BaseFill CreateFill(Color c)
        {
            var f = CreateFill();
            f.BackgroundColor = c;
            return f;
        }
        public abstract BaseFill CreateFill();
        public abstract void SetFill(int rowindex, int colindex, BaseFill fill);
        public abstract void SetFill(int rowindex, BaseFill fill);
        public abstract void SetCellFormat(int rowindex, int colindex, string format);

        public abstract void SetLengthCheck(int rowindex_tgt, int colindex_tgt, int rowindex_src ,int colindex_src, Color HighlightColor);

        public abstract void SetLengthCheck(int rowindex_tgt, int colindex_tgt, int numberOfChar, Color  HighlightColor);

        /// <summary>
        /// Binary search over columns 1 to 220 for a filled cell in row 2 whose right neighbour is
        /// empty, which assumes row 2 is filled without gaps from column 1. With columns 1 to 5
        /// filled, the probes 110, 55, 27, 13 and 6 are empty and shrink max to 5. Probes 3 and 4
        /// are filled and raise min, and the search stops at 5. It returns 0 when every probe finds
        /// row 2 empty.
        /// </summary>
        public int GetMaxCols()
        {
            int min = 1;
            int max = 220;

            while (min <= max)
            {
                int mid = min + (max - min) / 2;
                var s = GetValue(2, mid);
                if (!string.IsNullOrEmpty(s) && string.IsNullOrEmpty(GetValue(2, mid + 1)))
                    return mid;
                if (string.IsNullOrEmpty(s))
                    max = mid - 1;
                else
                    min = mid + 1;
            }
            return 0;
        }
    }
}
