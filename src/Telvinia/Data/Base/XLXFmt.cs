/*
 * Describes cell formatting, values and SUM formulas for an EPPlus worksheet. XLXFmt is an
 * immutable format whose VOID, null and default-colour parts mean "leave as is". The ExEPP2
 * extensions apply such a format to an ExcelStyle or read one from it, converting line and
 * alignment enums through ExEnumLineType and ExEPPConversion. Addresses are paired with values in
 * XLXAddrPlus and collected in XLXList variants for formats, values and sums, and XlxDocFmt
 * bundles the cell formats with column widths and the grid flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;

namespace Telvinia.Data.Base {
	public class XLXFmt {
		public const string perc2digdiv = "#0\\,00%";
		public const string perc2dig = "#0,00%";
		public const string perc = "0%";
		public const string num = "0";
		public const string euro = "€#.##0,00";
		public const string num2digitwithsep = "#.##0,00";
		/// <summary>
		/// A null number format leaves a cell's existing number format untouched in setFmt.
		/// </summary>
		public const string num0digitwithsep = null;
		public const string zzznumftm = null;

		public EnumTxtAlign HAlign { get; }
		public EnumTxtAlign VAlign { get; }

		public override string ToString() => "({0}, {1})".exFmt(FontFlags, Line);
		/// <summary>
		/// A null ff becomes FontFlags.NONE, so FontFlags is never null; the default bg is the
		/// empty Color, which setFmt treats as no fill.
		/// </summary>
		public XLXFmt(System.Drawing.Color bg = new Color(), FontFlags ff = null, EnumLineType lt = EnumLineType.VOID, string numFmt = zzznumftm, EnumTxtAlign ha = EnumTxtAlign.VOID, EnumTxtAlign va = EnumTxtAlign.VOID) {
			FontFlags = ff ?? FontFlags.NONE;
			Line = lt;
			NumFmt = numFmt;
			HAlign = ha;
			VAlign = va;
			BG = bg;
		}
		public FontFlags FontFlags { get; }
		public EnumLineType Line { get; }
		public Color BG { get; }
		public string NumFmt { get; }


		public static readonly XLXFmt d = new XLXFmt(ff: FontFlags.NONE, lt: EnumLineType.dotted);
		public static readonly XLXFmt b = new XLXFmt(ff: FontFlags.B);
		public static readonly XLXFmt bd = new XLXFmt(ff: FontFlags.B, lt: EnumLineType.dotted);
		public static readonly XLXFmt bid = new XLXFmt(ff: FontFlags.BI, lt: EnumLineType.dotted);
		public static readonly XLXFmt bidnum = new XLXFmt(ff: FontFlags.BI, lt: EnumLineType.dotted);
		/// <summary>
		/// SUM and INF are the very same instances as bidnum and b, not copies.
		/// </summary>
		public static readonly XLXFmt SUM = bidnum;
		public static readonly XLXFmt HEAD = new XLXFmt(ff: FontFlags.B, lt: EnumLineType.dotted, ha: EnumTxtAlign.Center);
		public static readonly XLXFmt INF = b;
		public static readonly XLXFmt NUMBERS = new XLXFmt(ff: FontFlags.NONE, lt: EnumLineType.dotted);
		public static readonly XLXFmt WNETTO = new XLXFmt(ff: FontFlags.BI, lt: EnumLineType.dotted);
		/// <summary>
		/// This is the only preset that carries a number format.
		/// </summary>
		public static readonly XLXFmt WTRNPRC = new XLXFmt(ff: FontFlags.BI, lt: EnumLineType.dotted, numFmt: perc);
		public static readonly XLXFmt zzz = null;
	}

	public partial class XLXAddFmt : XLXAddrPlus<XLXFmt> {

		public XLXAddFmt(XlxRngBase addr, FontFlags ff): this(addr, ff, EnumLineType.VOID) { }
		public XLXAddFmt(XlxRngBase addr, FontFlags ff, EnumLineType lt) : this(addr, new XLXFmt(ff: ff, lt: lt)) { }
		public XLXAddFmt(int col, int row, XLXFmt f) : this(new XlxAddr(1, col, row), f) { }
		public XLXAddFmt(XlxRngBase addr, XLXFmt f): base(addr,f) { }
	}

	public static class ExEnumLineType {
		/// <summary>
		/// VOID and any unlisted value throw null, which raises a NullReferenceException;
		/// setBorder(ExcelStyle) returns early on VOID, so VOID never reaches here from it.
		/// </summary>
		public static ExcelBorderStyle toOOXStyle(this EnumLineType lt) {
			switch (lt) {
			case EnumLineType.dotted: return ExcelBorderStyle.Hair;
			case EnumLineType.solid: return ExcelBorderStyle.Thin;
			case EnumLineType.None: return ExcelBorderStyle.None;
			default: throw null;
			}
		}
		/// <summary>
		/// Other border styles, e.g. Medium, map to VOID instead of throwing, so reading a style
		/// cannot fail here.
		/// </summary>
		public static EnumLineType parseOOXStyle(this ExcelBorderStyle lt) {
			switch (lt) {
			case ExcelBorderStyle.Hair: return EnumLineType.dotted;
			case ExcelBorderStyle.Thin: return EnumLineType.solid;
			case ExcelBorderStyle.None: return EnumLineType.None;
			default: return EnumLineType.VOID;
			}
		}
	}

	public static class ExEPPConversion {

		public static ExcelVerticalAlignment toOOXVAlign(this EnumTxtAlign v) {
			switch (v) {
			case EnumTxtAlign.Top: return ExcelVerticalAlignment.Top;
			case EnumTxtAlign.Center: return ExcelVerticalAlignment.Center;
			case EnumTxtAlign.Bottom: return ExcelVerticalAlignment.Bottom;
			case EnumTxtAlign.Distributed: return ExcelVerticalAlignment.Distributed;
			case EnumTxtAlign.Justify: return ExcelVerticalAlignment.Justify;
			default: throw null;
			}
		}
		public static EnumTxtAlign toBelnerenAlign(this ExcelVerticalAlignment v) {
			switch (v) {
			case ExcelVerticalAlignment.Top: return EnumTxtAlign.Top;
			case ExcelVerticalAlignment.Center: return EnumTxtAlign.Center;
			case ExcelVerticalAlignment.Bottom: return EnumTxtAlign.Bottom;
			case ExcelVerticalAlignment.Distributed: return EnumTxtAlign.Distributed;
			case ExcelVerticalAlignment.Justify: return EnumTxtAlign.Justify;
			default: throw null;
			}
		}

		/// <summary>
		/// Horizontal alignment reuses Top for left and Bottom for right; toBelnerenAlign maps back
		/// the same way, so Left goes to Top and back to Left.
		/// </summary>
		public static ExcelHorizontalAlignment toOOXHAlign(this EnumTxtAlign v) {
			switch (v) {
			case EnumTxtAlign.Top: return ExcelHorizontalAlignment.Left;
			case EnumTxtAlign.Center: return ExcelHorizontalAlignment.Center;
			case EnumTxtAlign.Bottom: return ExcelHorizontalAlignment.Right;
			case EnumTxtAlign.Distributed: return ExcelHorizontalAlignment.Distributed;
			case EnumTxtAlign.Justify: return ExcelHorizontalAlignment.Justify;
			default: throw null;
			}
		}
		public static EnumTxtAlign toBelnerenAlign(this ExcelHorizontalAlignment v) {
			switch (v) {
			case ExcelHorizontalAlignment.Left: return EnumTxtAlign.Top;
			case ExcelHorizontalAlignment.Center: return EnumTxtAlign.Center;
			case ExcelHorizontalAlignment.Right: return EnumTxtAlign.Bottom;
			case ExcelHorizontalAlignment.Distributed: return EnumTxtAlign.Distributed;
			case ExcelHorizontalAlignment.Justify: return EnumTxtAlign.Justify;
			default: throw null;
			}
		}
		public static void Save(this (XLXValList vals, XlxDocFmt fmt) doc, string fn) {

		}
	}

	public static class ExEPP2 {
		/// <summary>
		/// A range maps to Cells[row, col, bot, rgt]; e.g. col 2, row 3, w 4, h 2 covers rows 3 to
		/// 4 and columns 2 to 5. Other XlxRngBase types throw.
		/// </summary>
		public static ExcelStyle getStyle(this ExcelPackage epp, XlxRngBase rb) {
			if (rb is XlxAddr a)
				return epp.getWS(a.sheet).Cells[a.row, a.col].Style;
			if (rb is XlxRange r)
				return epp.getWS(r.sheet).Cells[r.row, r.col, r.bot, r.rgt].Style;
			else throw null;

		}
		/// <summary>
		/// Reads only the font flags and the top border, so the number format, alignment and
		/// background set by setFmt are not recovered.
		/// </summary>
		public static XLXFmt getFmt(this ExcelStyle s) {
			var ff = getFontStyle(s);
			var lt = getBorder(s);
			return new XLXFmt(ff: ff, lt: lt);
		}
		public static void setFmt(this ExcelStyle s, XLXFmt fmt) {
			// All four font flags are written every time, so any format overwrites the cell's
			// flags with its own values.
			setFontStyle(s, fmt.FontFlags);
			setBorder(s, fmt.Line);
			if (fmt.NumFmt != null) {
				s.Numberformat.Format = fmt.NumFmt;
			}
			if (fmt.HAlign != EnumTxtAlign.VOID) setHAlign(s, fmt.HAlign);
			if (fmt.VAlign != EnumTxtAlign.VOID) setVAlign(s, fmt.VAlign);
			// Comparing with new Color() detects the constructor default, so only a colour other
			// than the default sets a fill.
			if (fmt.BG != new Color()) setBG(s, fmt.BG);
		}
		public static void setFontStyle(this ExcelStyle s, FontFlags ff) {
			if (ff == null)
				return;
			setBold(s, ff.b);
			setItalic(s, ff.i);
			setUnderline(s, ff.u);
			setStrike(s, ff.s);
		}
		public static FontFlags getFontStyle(this ExcelStyle s) =>
			new FontFlags(getBold(s), getItalic(s), getUnderline(s), getStrike(s));
		public static bool getBold(this ExcelStyle s) => s.Font.Bold;
		public static bool getItalic(this ExcelStyle s) => s.Font.Italic;
		public static bool getStrike(this ExcelStyle s) => s.Font.Strike;
		public static bool getUnderline(this ExcelStyle s) => s.Font.UnderLine;

		public static void setBI(this ExcelStyle s, bool b = true) {
			s.Font.Bold = s.Font.Italic = b;
		}
		public static void setBold(this ExcelStyle s, bool b = true) => s.Font.Bold = b;
		public static void setItalic(this ExcelStyle s, bool b = true) => s.Font.Italic = b;
		public static void setStrike(this ExcelStyle s, bool b = true) => s.Font.Strike = b;
		public static void setUnderline(this ExcelStyle s, bool b = true) => s.Font.UnderLine = b;

		public static void setVAlign(this ExcelStyle s, EnumTxtAlign al) {
			setVAlign(s, al.toOOXVAlign());
		}
		public static void setVAlign(this ExcelStyle s, ExcelVerticalAlignment al) {
			s.VerticalAlignment = al;
		}

		public static void setHAlign(this ExcelStyle s, EnumTxtAlign al) {
			setHAlign(s, al.toOOXHAlign());
		}
		public static void setHAlign(this ExcelStyle s, ExcelHorizontalAlignment al) {
			s.HorizontalAlignment = al;
		}
		public static void setBG(this ExcelStyle s, Color col) {
			// The pattern type is set first because EPPlus refuses a background colour while no
			// fill pattern is set.
			s.Fill.PatternType = ExcelFillStyle.Solid;
			s.Fill.BackgroundColor.SetColor(col);
		}

		/// <summary>
		/// Only the top edge is read; setBorder writes the same style to all four edges.
		/// </summary>
		public static EnumLineType getBorder(this ExcelStyle s) =>
			s.Border.Top.Style.parseOOXStyle();
		public static void setBorder(this ExcelStyle s, EnumLineType bt) {
			if (bt == EnumLineType.VOID) return;
			setBorder(s.Border.Bottom, bt);
			setBorder(s.Border.Top, bt);
			setBorder(s.Border.Left, bt);
			setBorder(s.Border.Right, bt);
		}
		public static void setBorder(this ExcelBorderItem s, EnumLineType bt) {
			s.Style = bt.toOOXStyle();
			// The border colour is always set to black along with the style.
			s.Color.SetColor(Color.Black);
		}
		public static void setBorder(this ExcelWorksheet s, int rowi, int width, EnumLineType bt) {
			// Covers columns 1 to width of row rowi, e.g. width 4 borders four cells.
			setBorder(s.Cells[rowi, 1, rowi, width].Style, bt);
		}
	}

	public class XlxDocFmt {
		public bool showgrid { get; }
		public XLXFmtList FmtsCell { get; }
		/// <summary>
		/// Sorted by column, so ColKeys yields columns in ascending order.
		/// </summary>
		SortedDictionary<int, int> ColToWidth { get; }
		/// <param name="w">=0 -> auto, &gt;0 -> pixel</param>
		public void AddColWidthsRange(int w, int frst, int last) {
			// Both ends are included, e.g. frst 2 and last 4 set columns 2, 3 and 4; adding a
			// column twice makes Add throw.
			for (int i = frst; i < last + 1; i++)
				ColToWidth.Add(i, w);
		}
		/// <param name="w">=0 -> auto, &gt;0 -> pixel</param>
		public void AddColWidths(int w, params int[] colis) {
			foreach (var c in colis)
				ColToWidth.Add(c, w);
		}


		public IEnumerable<int> ColKeys => ColToWidth.Keys;
		/// <summary>
		/// Throws for a column that was never added; iterate ColKeys to avoid this.
		/// </summary>
		public int getColWidth(int i) => ColToWidth[i];


		public XlxDocFmt(XLXFmtList list, bool showgrid = true) {
			FmtsCell = list;
			this.showgrid = showgrid;
			ColToWidth = new SortedDictionary<int, int>();
		}
	}

	public class XLXAddrPlus<T> {
		public override string ToString() => "{0}: {1}".exFmt(add, val);
		public XLXAddrPlus(XlxRngBase add, T val) {
			this.add = add;
			this.val = val;
		}
		public T val { get; private set; }
		public XlxRngBase add { get; private set; }
	}

	public class XLXList<A, V> where A : XLXAddrPlus<V> {
		private List<A> list { get; }
		public XLXList(params A[] fmts) : this(fmts.ToList()) { }

		public XLXList(IEnumerable<A> d) {
			// A null sequence gives an empty list, and ToList copies, so later Adds do not touch
			// the caller's collection.
			list = (d ?? new List<A>()).ToList();
		}
		public void Add(params A[] f) {
			list.AddRange(f);
		}
		public void Add(IEnumerable<A> f) {
			list.AddRange(f);
		}
		/// <summary>
		/// Addresses built here lie on sheet 0.
		/// </summary>
		public void Add(int col, int row, V v) => Add(new XlxAddr(0, col, row), v);
		public void AddHor(int col, int row, params V[] vs) {
			// Values go to consecutive columns of one row, e.g. col 3 with three values fills
			// columns 3, 4 and 5.
			var c = col;
			foreach (var v in vs) {
				Add(new XlxAddr(0, c++, row), v);
			}
		}
		public void Add(XlxAddr a, V v) { Add(Invoke(a, v)); }
		/// <summary>
		/// Creates A by reflection, so A needs a public constructor that takes an XlxAddr and a V;
		/// XlxAddSum and XLXAddVal declare one.
		/// </summary>
		public A Invoke(XlxAddr a, V v) =>
			(A)typeof(A).GetConstructor(new Type[] { typeof(XlxAddr), typeof(V) }).Invoke(new object[] { a, v });


		public IEnumerable<A> All => list;
	}

	public class XLXFmtList : XLXList<XLXAddFmt, XLXFmt> {
		public XLXFmtList(params XLXAddFmt[] fmts) : this(fmts.ToList()) { }
		public XLXFmtList(IEnumerable<XLXAddFmt> d) : base(d) { }
		public void Add(XlxRange r, XLXFmt f) {
			// Expands the range into one entry per cell, e.g. a 3 by 2 range adds six entries with
			// the same format.
			foreach (var a in r.All)
				this.Add(new XLXAddFmt(a, f));
		}
	}

	/// <summary>
	/// obdelnik
	/// w>0 a h>0
	/// </summary>
	public class XlxRange : XlxRngBase {
		public override int sheet { get; }
		public int col { get; }
		public int row { get; }
		public int w { get; }
		public int h { get; }
		/// <summary>
		/// The right and bottom edges are inclusive: col 2 with w 3 gives rgt 4.
		/// </summary>
		public int rgt => col + w - 1;
		public int bot => row + h - 1;
		public XlxRange(int col, int row, int w, int h)
			: this(0, col, row, w, h) { }
		public XlxRange(int sheet, int col, int row, int w, int h) {
			this.sheet = sheet;
			this.col = col;
			this.row = row;
			this.w = w;
			this.h = h;
		}
		public override List<XlxAddr> All {
			get {
				var L = new List<XlxAddr>();
				// Columns form the outer loop, so a 2 by 2 range at column 1, row 1 yields (1,1),
				// (1,2), (2,1), (2,2) as (column, row); a zero w or h yields nothing.
				for (int i = 0; i < w; i++) {
					for (int j = 0; j < h; j++) {
						L.Add(new XlxAddr(sheet, col + i, row + j));
					}
				}
				return L;
			}
		}
	}
	public class XlxAddSum : XLXAddrPlus<XlxSum> {
		/// <summary>
		/// The sum is stored at its own Addr, the cell that receives the formula.
		/// </summary>
		public XlxAddSum(XlxSum s) : this(s.Addr, s) { }
		public XlxAddSum(XlxAddr a, XlxSum s) : base(a, s) { }
	}
	/// <summary>
	/// Sum ranges use sheet 0 through the four-argument XlxRange constructor.
	/// </summary>
	public abstract class XlxSum : XlxRange {
		public XlxSum(int col, int row, int w, int h) : base(col, row, w, h) { }
		public abstract XlxAddr Addr { get; }
	}
	public class XlxSumHorizontal : XlxSum {
		/// <summary>
		/// For col 2, row 5, w 3 the formula spans columns 2 to 4 of row 5 and Addr is column 5 of
		/// row 5; because h is fixed at 1, Sum gives the same cell.
		/// </summary>
		public override XlxAddr Addr => new XlxAddr(0, rgt + 1, bot);
		public override string ToString() => "=SUM({1}{0}:{2}{0})"
			.exFmt(row, col.toColStr(), rgt.toColStr());
		public XlxSumHorizontal(int col, int row, int w) : base(col, row, w, 1) { }
		public XlxAddr Sum => new XlxAddr(0, rgt + 1, row);
	}
	public class XlxSumVertical : XlxSum {
		/// <summary>
		/// For col 3, row 2, h 4 the formula spans rows 2 to 5 and Addr is column 3, row 6; rgt
		/// equals col because w is 1.
		/// </summary>
		public override XlxAddr Addr => new XlxAddr(0, rgt, bot + 1);
		public override string ToString() => "=SUM({0}{1}:{0}{2})"
			.exFmt(col.toColStr(), row, bot);
		public XlxSumVertical(int col, int row, int h) : base(col, row, 1, h) { }
		public XlxAddr Sum => new XlxAddr(0, col, bot + 1);
	}
	public class XLXSumList : XLXList<XlxAddSum, XlxSum> {
		public XLXSumList() : base() { }
		public void Add(IEnumerable<XlxSum> s) {
			s.exForEach(p => Add(p));
		}
		public void Add(XlxSum s) {
			Add(new XlxAddSum(s));
		}
	}
	public class XLXAddVal : XLXAddrPlus<object> {
		public override string ToString() =>
			"{0} -> {1}".exFmt(add, (val ?? "").ToString());
		public XLXAddVal(XlxAddr add, object val) : base(add, val) { }
		/// <summary>
		/// Null when the value is not a string.
		/// </summary>
		public string asstr => this.val as string;
	}
	public class XLXValList : XLXList<XLXAddVal, object> {
		public XLXValList() : base() { }
	}
}
