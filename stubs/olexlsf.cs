/*
 * Stand-in for the COM library olexlsf (an .xls file object), which can't be had here. It has
 * only the members Telvinia.Spreadsheet (SpreadsheetXLS, SheetXLS) calls and hands them on to
 * NPOI's HSSF (.xls, BIFF8). Sheet, row and column numbers are 1-based, as in olexlsf. Colours
 * given as RGB ints are Win32 COLORREFs (0x00BBGGRR; higher bits are ignored) and take the nearest
 * colour of the workbook palette. A cell's format change derives a new cell style from its
 * current one; equal changes of equal styles share the derived style, so the file stays within
 * the format's style limit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using SS = NPOI.SS.UserModel;

namespace olexlsf
{
    public enum EXLPattern
    {
        exlPatternSolid = 1,
    }

    /// <summary>A palette colour: n stands for the workbook palette's index n + 7.</summary>
    public enum EXLColorIndex
    {
        exlColorIndexAutomatic = -4105,
    }

    public interface XLSFileObject
    {
        XLSFile XLSFile { get; }
    }

    public class XLSFileObjectClass : XLSFileObject
    {
        public XLSFile XLSFile { get; } = new XLSFile();
    }

    public class XLSFile
    {
        internal HSSFWorkbook wb = newBook();
        internal readonly Dictionary<(short, string, object), short> derived = new Dictionary<(short, string, object), short>();

        // A new file has one empty sheet, as a new workbook in Excel.
        static HSSFWorkbook newBook()
        {
            var b = new HSSFWorkbook();
            b.CreateSheet("Sheet1");
            return b;
        }

        public Workbook Workbook => new Workbook(this);

        public void OpenFile(string fn)
        {
            using (var fs = File.OpenRead(fn))
                wb = new HSSFWorkbook(fs);
            derived.Clear();
        }

        public void SaveAs(string fn)
        {
            using (var fs = File.Create(fn))
                wb.Write(fs);
        }

        internal short palette(int rgb) => wb.GetCustomPalette().FindSimilarColor((byte)rgb, (byte)(rgb >> 8), (byte)(rgb >> 16)).Indexed;

        internal static short palette(EXLColorIndex i) => i == EXLColorIndex.exlColorIndexAutomatic ? HSSFColor.Automatic.Index : (short)((int)i + 7);
    }

    public class Workbook
    {
        readonly XLSFile f;
        internal Workbook(XLSFile f) { this.f = f; }
        public Sheets Sheets => new Sheets(f);
    }

    public class Sheets
    {
        readonly XLSFile f;
        internal Sheets(XLSFile f) { this.f = f; }
        public int Count => f.wb.NumberOfSheets;
        public ISheet this[int i] => new Sheet(f, f.wb.GetSheetAt(i - 1));
    }

    public interface ISheet
    {
        string Name { get; set; }
        Cells Cells { get; }
        Columns Columns { get; }
    }

    class Sheet : ISheet
    {
        readonly XLSFile f;
        readonly SS.ISheet sh;
        internal Sheet(XLSFile f, SS.ISheet sh) { this.f = f; this.sh = sh; }

        public string Name
        {
            get => sh.SheetName;
            set => f.wb.SetSheetName(f.wb.GetSheetIndex(sh), value);
        }
        public Cells Cells => new Cells(f, sh);
        public Columns Columns => new Columns(sh);
    }

    public class Cells
    {
        readonly XLSFile f;
        readonly SS.ISheet sh;
        internal Cells(XLSFile f, SS.ISheet sh) { this.f = f; this.sh = sh; }
        public Cell Cell(int row, int col) => new Cell(f, sh, row - 1, col - 1);
    }

    public class Columns
    {
        readonly SS.ISheet sh;
        internal Columns(SS.ISheet sh) { this.sh = sh; }

        /// <summary>The columns up to the last one in use in any row.</summary>
        public int Count
        {
            get
            {
                int n = 0;
                for (var e = sh.GetRowEnumerator(); e.MoveNext();)
                    n = Math.Max(n, ((SS.IRow)e.Current).LastCellNum);
                return n;
            }
        }
        public Column get_Column(int col) => new Column(sh, col - 1);
    }

    public class Column
    {
        readonly SS.ISheet sh;
        readonly int c;
        internal Column(SS.ISheet sh, int c) { this.sh = sh; this.c = c; }

        /// <summary>In characters of the default font.</summary>
        public double Width
        {
            get => sh.GetColumnWidth(c) / 256.0;
            set => sh.SetColumnWidth(c, (int)(value * 256));
        }
    }

    public class Cell
    {
        readonly XLSFile f;
        readonly SS.ISheet sh;
        readonly int r, c;
        internal Cell(XLSFile f, SS.ISheet sh, int r, int c) { this.f = f; this.sh = sh; this.r = r; this.c = c; }

        SS.ICell find() => sh.GetRow(r)?.GetCell(c);
        SS.ICell make()
        {
            var row = sh.GetRow(r) ?? sh.CreateRow(r);
            return row.GetCell(c) ?? row.CreateCell(c);
        }

        /// <summary>The text the cell shows; null for a cell that was never written.</summary>
        public string ValueAsString
        {
            get
            {
                var x = find();
                return x == null ? null : new SS.DataFormatter(CultureInfo.InvariantCulture).FormatCellValue(x);
            }
        }
        public object Value
        {
            set => make().SetCellValue(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public bool Wrap
        {
            get => find()?.CellStyle.WrapText ?? false;
            set => restyle(nameof(Wrap), value, s => s.WrapText = value, null);
        }

        public string FontName { set => restyle(nameof(FontName), value, null, o => o.FontName = value); }
        public int FontHeight { set => restyle(nameof(FontHeight), value, null, o => o.FontHeightInPoints = value); }
        public bool FontBold { set => restyle(nameof(FontBold), value, null, o => o.IsBold = value); }
        public bool FontItalic { set => restyle(nameof(FontItalic), value, null, o => o.IsItalic = value); }
        public bool FontUnderline { set => restyle(nameof(FontUnderline), value, null, o => o.Underline = value ? SS.FontUnderlineType.Single : SS.FontUnderlineType.None); }
        public bool FontStrikeOut { set => restyle(nameof(FontStrikeOut), value, null, o => o.IsStrikeout = value); }
        public int FontColorRGB { set => restyle(nameof(FontColorRGB), value, null, o => o.Color = f.palette(value)); }

        public EXLPattern FillPattern { set => restyle(nameof(FillPattern), value, s => s.FillPattern = SS.FillPattern.SolidForeground, null); }
        // The background is the colour a solid fill shows, the foreground that of the pattern's dots.
        public int FillPatternBGColorRGB { set => restyle(nameof(FillPatternBGColorRGB), value, s => s.FillForegroundColor = f.palette(value), null); }
        public int FillPatternFGColorRGB { set => restyle(nameof(FillPatternFGColorRGB), value, s => s.FillBackgroundColor = f.palette(value), null); }
        public EXLColorIndex FillPatternBGColorIndex { set => restyle(nameof(FillPatternBGColorIndex), value, s => s.FillForegroundColor = XLSFile.palette(value), null); }
        public EXLColorIndex FillPatternFGColorIndex { set => restyle(nameof(FillPatternFGColorIndex), value, s => s.FillBackgroundColor = XLSFile.palette(value), null); }

        void restyle(string what, object v, Action<SS.ICellStyle> setStyle, Action<SS.IFont> setFont)
        {
            var x = make();
            var key = (x.CellStyle.Index, what, v);
            if (!f.derived.TryGetValue(key, out short i))
            {
                var st = f.wb.CreateCellStyle();
                st.CloneStyleFrom(x.CellStyle);
                setStyle?.Invoke(st);
                if (setFont != null)
                {
                    var old = x.CellStyle.GetFont(f.wb);
                    var fo = f.wb.CreateFont();
                    fo.FontName = old.FontName;
                    fo.FontHeightInPoints = old.FontHeightInPoints;
                    fo.IsBold = old.IsBold;
                    fo.IsItalic = old.IsItalic;
                    fo.Underline = old.Underline;
                    fo.IsStrikeout = old.IsStrikeout;
                    fo.Color = old.Color;
                    setFont(fo);
                    st.SetFont(fo);
                }
                f.derived[key] = i = st.Index;
            }
            x.CellStyle = f.wb.GetCellStyleAt(i);
        }
    }
}
