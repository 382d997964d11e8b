/*
 * Provides file-based loading and saving for document converters, and spreadsheet helpers built on
 * EPPlus. The ExtCvCs extensions open a StreamSourceFile or StreamSinkFile for a path and pass it
 * to a converter's Vice/ViceApp or Vers/VersApp. The stream is disposed once that call returns.
 * The ExtracInjec classes tie a spreadsheet path to reading cell values or writing values, formats
 * or formulas at XlxAddr positions. Each write opens the existing file with ExEPP.ExEPPOpenFI,
 * changes it and saves it in place. ExEPP holds helpers for worksheet lookup, column widths, row
 * fonts, line-break cleanup and cell values, with sheets addressed by zero-based index. MiscData
 * and INIT load settings and texts from the application folder, and the SheetToColFlat types say
 * which columns of which sheets to process.
 */
using Telvinia.Component;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;


namespace Telvinia.Data.Base
{
    public static class ExtCvCs
    {
        /// <summary>
        /// Uses PrgSinkDummy.I as the progress sink when the caller gives none.
        /// </summary>
        public static CommonDoc Load(this CvCsToComIF cv, string fn) => cv.Load(fn, PrgSinkDummy.I);
        /// <summary>
        /// Opens the file through the single-file aggregator and creates its char source before
        /// converting; both usings dispose them once Vice has returned.
        /// </summary>
        public static CommonDoc Load(this CvCsToComIF cv, string fn, PrgSinkIF ps)
        {
            using (var sso = new StreamSourceFile(fn, FileAggregatorSingleFile.I))
            using (sso.CreCharSource())
                return cv.Vice(sso, ps);
        }

        public static A LoadApp<R, A>(this CvCsToComAbs<R, A> cv, string fn, PrgSinkIF ps) where R : DocIF where A : DocIF => cv.LoadApp(fn, FileAggregatorSingleFile.I, ps);
        /// <summary>
        /// Same as Load, but converts to the app document type A through ViceApp and lets the
        /// caller choose the aggregator.
        /// </summary>
        public static A LoadApp<R, A>(this CvCsToComAbs<R, A> cv, string fn, FileAggregatorIF fa, PrgSinkIF ps) where R : DocIF where A : DocIF
        {
            using (var sso = new StreamSourceFile(fn, fa))
            using (sso.CreCharSource())
                return cv.ViceApp(sso, ps);
        }

        public static void Save2(this CvCsToComIF vers, CommonDoc cd, PrgSinkIF ps, string fn, FileMapperIF fm = null) => vers.Save2(cd, ps, fn, FileAggregatorSingleFile.I, fm);
        /// <summary>
        /// Turns the document into a stream source with Vers, then writes it to fn through Save;
        /// the optional file mapper is passed on to the copy.
        /// </summary>
        public static void Save2(this CvCsToComIF vers, CommonDoc cd, PrgSinkIF ps, string fn, FileAggregatorIF agg, FileMapperIF fm = null) => Save(vers.Vers(cd, ps), fn, agg, fm);

        public static void Save2App<R, A>(this CvCsToComAbs<R, A> vers, A cd, PrgSinkIF ps, string fn, FileMapperIF fm = null) where R : DocIF where A : DocIF => vers.Save2App(cd, ps, fn, FileAggregatorSingleFile.I, fm);
        public static void Save2App<R, A>(this CvCsToComAbs<R, A> vers, A cd, PrgSinkIF ps, string fn, FileAggregatorIF agg, FileMapperIF fm = null) where R : DocIF where A : DocIF => Save(vers.VersApp(cd, ps), fn, agg, fm);

        public static void Save(this StreamSourceIF so, string fn, FileMapperIF fm = null) => so.Save(fn, FileAggregatorSingleFile.I, fm);
        /// <summary>
        /// Copies the source stream into a new file sink through exResetAndCopyTo; the sink is
        /// disposed, which closes the file, when the copy ends.
        /// </summary>
        public static void Save(this StreamSourceIF so, string fn, FileAggregatorIF agg, FileMapperIF fm = null)
        {
            using (var sss = new StreamSinkFile(fn, agg))
                ExStream.exResetAndCopyTo(so.stream, sss.stream, fm);
        }

        /// <summary>
        /// Unlike LoadApp, opens no char source and uses the converter's own aggregator.
        /// </summary>
        public static A exLoadFromFile<R, A>(this CvCsToComIF2<R, A> cv, string fn, PrgSinkIF ps) where R : DocIF where A : DocIF
        {
            A rr;
            using (var sso = new StreamSourceFile(fn, cv.agg))
                rr = cv.ViceApp(sso, ps);
            return rr;
        }

        /// <summary>
        /// The ex overloads without an aggregator use the converter's agg, while the CvIFDoc
        /// overload falls back to the single-file aggregator.
        /// </summary>
        public static CommonDoc exLoadCom<R, A>(this CvCsToComAbs<R, A> cv, string fn, PrgSinkIF ps) where R : DocIF where A : DocIF => cv.exLoadCom(fn, cv.agg, ps);
        public static A exLoadApp<R, A>(this CvCsToComAbs<R, A> cv, string fn, PrgSinkIF ps) where R : DocIF where A : DocIF => cv.exLoadApp(fn, cv.agg, ps);
        public static T exLoadFromFile<T>(this CvIFDoc<StreamSourceIF, T> cv, string fn, PrgSinkIF ps) => cv.exLoadFromFile(fn, FileAggregatorSingleFile.I, ps);

        /// <summary>
        /// rr is assigned inside the using, so it is returned after the file source has been
        /// disposed.
        /// </summary>
        public static CommonDoc exLoadCom<R, A>(this CvCsToComAbs<R, A> cv, string fn, FileAggregatorIF agg, PrgSinkIF ps) where R : DocIF where A : DocIF
        {
            CommonDoc rr = null;
            using (var sso = new StreamSourceFile(fn, agg))
                rr = cv.Vice(sso, ps);
            return rr;
        }

        public static A exLoadApp<R, A>(this CvCsToComAbs<R, A> cv, string fn, FileAggregatorIF agg, PrgSinkIF ps) where R : DocIF where A : DocIF
        {
            A rr = default(A);
            using (var sso = new StreamSourceFile(fn, agg))
                rr = cv.ViceApp(sso, ps);
            return rr;
        }

        public static T exLoadFromFile<T>(this CvIFDoc<StreamSourceIF, T> cv, string fn, FileAggregatorIF agg, PrgSinkIF ps)
        {
            T d = default(T);
            using (var sso = new StreamSourceFile(fn, agg))
                d = cv.Vice(sso, ps);
            return d;
        }

        public static void exSaveToFile<T>(this CvIFDoc<StreamSourceIF, T> cv, T d, string fn, PrgSinkIF ps) => cv.exSaveToFile(d, fn, FileAggregatorSingleFile.I, ps);
        /// <summary>
        /// Writes through Vers and exResetAndCopyTo without a file mapper, unlike Save.
        /// </summary>
        public static void exSaveToFile<T>(this CvIFDoc<StreamSourceIF, T> cv, T d, string fn, FileAggregatorIF agg, PrgSinkIF ps)
        {
            var so = cv.Vers(d, ps);
            using (var sso = new StreamSinkFile(fn, agg))
                ExStream.exResetAndCopyTo(so.stream, sso.stream);
        }
    }

    /// <summary>
    /// Base for classes that move a value of T into or out of the file named fn; fn is fixed at
    /// construction.
    /// </summary>
    public abstract class ExtracInjec<T> : ExtracInjectIF<T>
    {
        public abstract void Inject(T t, PrgSinkIF ps);
        public abstract T Extract(PrgSinkIF ps);
        public string fn { get; private set; }
        public ExtracInjec(string fn) => this.fn = fn;
    }

    public class ExtracInjecXlxEPP : ExtracInjec<XLXValList>
    {
        /// <summary>
        /// One comparer instance is shared by all instances and reaches getRaw through the
        /// interface-typed field belneren2.
        /// </summary>
        private static readonly BelnerenXlxKey belneren1 = new BelnerenXlxKey();
        private readonly IEqualityComparer<XlxKey> belneren2 = belneren1;

        public ExtracInjecXlxEPP(string fn) : base(fn) { }

        /// <summary>
        /// The parameterless Extract throws; reading goes through the protected Extract that takes
        /// explicit addresses.
        /// </summary>
        public override XLXValList Extract(PrgSinkIF ps) => throw new NotSupportedException();

        /// <summary>
        /// Finds the first row whose key matches a.k under the BelnerenXlxKey comparer and reads
        /// column a.col, which is one-based, hence the minus one. First throws
        /// InvalidOperationException if no row matches.
        /// </summary>
        protected string getRaw(XlxDoc doc, XlxAddr a) => doc.Rows.Where(p => this.belneren2.Equals(a.k, p.k)).First().getStr(a.col - 1);

        /// <summary>
        /// Writes each entry's value to every address in its address list, so one value can fill
        /// several cells. Sheet numbers are zero-based through getWS, and nothing is saved here.
        /// </summary>
        public void Inject(ExcelPackage epp, XLXValList list, PrgSinkIF ps)
        {
            foreach (var j in list.All)
                foreach (var a in j.add.All)
                    epp.getWS(a.sheet).SetValue(a.row, a.col, j.val);
        }

        /// <summary>
        /// Opens the existing file, which throws ExcFile if it is missing, applies the values and
        /// saves over the same file.
        /// </summary>
        public override void Inject(XLXValList list, PrgSinkIF ps)
        {
            using (var o = ExEPP.ExEPPOpenFI(fn))
            {
                this.Inject(o, list, ps);
                o.Save();
            }
        }

        /// <summary>
        /// Reads the raw cell value at each address in list order without converting it; the
        /// package is disposed without saving.
        /// </summary>
        protected XLXValList Extract(List<XlxAddr> adds, PrgSinkIF ps)
        {
            XLXValList rr = new XLXValList();
            using (var epp = ExEPP.ExEPPOpenFI(fn))
            {
                foreach (var a in adds)
                    rr.Add(new XLXAddVal(a, epp.getWS(a.sheet).Cells[a.row, a.col].Value));
            }
            return rr;
        }
    }

    /// <summary>
    /// Subclasses supply a fixed address list and the mapping between T and the value list, so
    /// Extract2 and Inject2 move a whole T in one call.
    /// </summary>
    public abstract class ExtracInjecXlxEPPSpec<T> : ExtracInjecXlxEPP
    {
        public ExtracInjecXlxEPPSpec(string fn) : base(fn) { }
        protected abstract List<XlxAddr> Adds { get; }
        public abstract XLXValList Vice(T t);
        public abstract T Vers(XLXValList l);
        /// <summary>
        /// Extract2 reads the cells at Adds and turns them into T with Vers; Inject2 goes the other
        /// way through Vice and the file-saving Inject.
        /// </summary>
        public T Extract2(PrgSinkIF ps) => this.Vers(this.Extract(this.Adds, ps));
        public void Inject2(T t, PrgSinkIF ps) => this.Inject(this.Vice(t), ps);
    }

    public static class ExEPP
    {
        /// <summary>
        /// Zero matches the zero-based index that getWS expects for the first sheet.
        /// </summary>
        public const int FirstSheetIndex = 0;

        /// <summary>
        /// Header font used by the parameterless exEPPHeaderBlackList for row 1 of every sheet.
        /// </summary>
        private static readonly FontSimpleEx fntHead = new FontSimpleEx(null, 12, true, false, false, false);
        /// <summary>
        /// getWS is the zero-based form. getWSBaseZero adds one before indexing Worksheets, so
        /// index 0 reaches the first sheet, while getWSBaseOne passes the index through unchanged.
        /// </summary>
        public static ExcelWorksheet getWS(this ExcelPackage epp, int i) => epp.getWSBaseZero(i);
        public static ExcelWorksheet getWSBaseOne(this ExcelPackage epp, int i) => epp.Workbook.getWSBaseOne(i);
        public static ExcelWorksheet getWSBaseZero(this ExcelPackage epp, int i) => epp.Workbook.getWSBaseZero(i);

        public static ExcelWorksheet getWS(this ExcelWorkbook wb, int i) => wb.getWSBaseZero(i);
        public static ExcelWorksheet getWSBaseOne(this ExcelWorkbook wb, int i) => wb.Worksheets[i];
        public static ExcelWorksheet getWSBaseZero(this ExcelWorkbook wb, int i) => wb.Worksheets[i + 1];

        /// <summary>
        /// Yields 0 to Count-1, the zero-based indices getWS expects.
        /// </summary>
        public static IEnumerable<int> exEPPAllWSIs(this ExcelPackage epp) => Enumerable.Range(0, epp.Workbook.Worksheets.Count);
        /// <summary>
        /// Opens the file, sets the widths on one sheet and saves in place.
        /// </summary>
        public static void exEPPColWitdhs(this string fn, int wsi, params int[] ws)
        {
            using (var epp = ExEPPOpenFI(fn))
            {
                epp.exEPPColWitdhs(wsi, ws);
                epp.Save();
            }
        }
        /// <summary>
        /// ws[i] becomes the width of column i+1. With widths 80, 320 and 80, columns 1 to 3 are
        /// set and later columns keep their widths.
        /// </summary>
        public static void exEPPColWitdhs(this ExcelPackage epp, int wsi, params int[] ws)
        {
            for (int i = 0; i < ws.Length; i++)
                epp.getWS(wsi).Column(i + 1).Width = ws[i];
        }

        /// <summary>
        /// A null sheet list means every sheet.
        /// </summary>
        public static void exEPPColWitdhs(this ExcelPackage epp, IEnumerable<int> wsis, params int[] ws)
        {
            foreach (var wsi in wsis ?? epp.exEPPAllWSIs())
                epp.exEPPColWitdhs(wsi, ws);
        }
        public static void exEPPColWitdhs(this string fn, IEnumerable<int> wsis, params int[] ws)
        {
            using (var epp = ExEPPOpenFI(fn))
            {
                epp.exEPPColWitdhs(wsis, ws);
                epp.Save();
            }
        }

        /// <summary>
        /// The file overloads open the package, apply the font and save in place; a null sheet list
        /// means all sheets.
        /// </summary>
        public static void exEPPRowFont(this string fn, FontSimpleEx f, int wsi, params int[] rowis)
        {
            using (var epp = ExEPPOpenFI(fn))
            {
                epp.exEPPRowFont(f, wsi, rowis);
                epp.Save();
            }
        }
        public static void exEPPRowFont(this string fn, FontSimpleEx f, IEnumerable<int> wsis, params int[] rowis)
        {
            using (var epp = ExEPPOpenFI(fn))
            {
                epp.exEPPRowFont(f, wsis, rowis);
                epp.Save();
            }
        }
        public static void exEPPRowFont(this ExcelPackage epp, FontSimpleEx f, IEnumerable<int> wsis, params int[] rowis)
        {
            foreach (var wsi in wsis ?? epp.exEPPAllWSIs())
                epp.exEPPRowFont(f, wsi, rowis);
        }
        /// <summary>
        /// Bold, italic, underline and strike are always overwritten from the flags. Size is
        /// applied only when positive and the name only when not null or whitespace, so a font with
        /// size 0 and no name changes just the style flags.
        /// </summary>
        public static void exEPPRowFont(this ExcelPackage epp, FontSimpleEx f, int wsi, params int[] rowis)
        {
            foreach (var rowi in rowis)
            {
                epp.getWS(wsi).Row(rowi).Style.Font.Bold = f.Flags.b;
                epp.getWS(wsi).Row(rowi).Style.Font.Italic = f.Flags.i;
                epp.getWS(wsi).Row(rowi).Style.Font.UnderLine = f.Flags.u;
                epp.getWS(wsi).Row(rowi).Style.Font.Strike = f.Flags.s;
                if (f.Size > 0)
                    epp.getWS(wsi).Row(rowi).Style.Font.Size = f.Size;
                if (!f.Name.exIsNullOrWS())
                    epp.getWS(wsi).Row(rowi).Style.Font.Name = f.Name;
            }
        }
        /// <summary>
        /// Sets the column widths and the row 1 font on every sheet. Each step opens and saves the
        /// file on its own, so the file is written twice.
        /// </summary>
        public static void exEPPHeaderBlackList(this string fn, FontSimpleEx f, params int[] ws)
        {
            exEPPColWitdhs(fn, null, ws);
            exEPPRowFont(fn, f, null, new[] { 1 });
        }
        public static void exEPPHeaderBlackList(this string fn)
        {
            exEPPColWitdhs(fn, null, 80, 320, 80);
            exEPPRowFont(fn, fntHead, null, new[] { 1 });
        }

        /// <summary>
        /// Normalizes line endings with useLF_N, then joins words hyphenated across a break and
        /// turns the remaining breaks into spaces. The longer patterns go first: "pre -\n fix"
        /// becomes "prefix", whereas replacing "-\n" first would leave "pre  fix". Likewise
        /// "hy-\nphen" becomes "hyphen" and "two\nlines" becomes "two lines".
        /// </summary>
        private static string remLF(string s) => s.useLF_N().Replace(" -\n ", "").Replace("- \n", "").Replace("-\n ", "").Replace("-\n", "").Replace("\n ", " ").Replace("\n", " ");
        /// <summary>
        /// For every sheet index of every flat, cleans the second listed column, cols[1], with
        /// remLF and records changed cells keyed by sheet name; the result is written to tgt with
        /// SaveAs. A sheet name seen twice makes Dictionary.Add throw, and a flat with fewer than
        /// two columns makes cols[1] throw.
        /// </summary>
        public static Dictionary<string, Dictionary<int, TxtPair>> exEPPRemLFs(string src, string tgt, IEnumerable<SheetToColFlat> stcs)
        {
            Dictionary<string, Dictionary<int, TxtPair>> d = new Dictionary<string, Dictionary<int, TxtPair>>();
            using (var epp = ExEPPOpenFI(src))
            {
                foreach (var sc in stcs)
                    foreach (var i in sc.sheets)
                        d.Add(epp.getWS(i).Name, Action(epp, i, remLF, sc.cols[1]));
                epp.SaveAs(new FileInfo(tgt));
            }
            return d;
        }

        public static ExcelPackage ExEPPCreateNew(this string fn) => ExEPPCreateNew(new FileInfo(fn));
        /// <summary>
        /// Deletes any existing file first, so the package starts empty. A VBA project is added
        /// only when the extension without its dot is exactly "xlsm"; the comparison is
        /// case-sensitive.
        /// </summary>
        public static ExcelPackage ExEPPCreateNew(this FileInfo fi)
        {
            if (fi.Exists)
                fi.Delete();
            var rr = new ExcelPackage(fi);
            if (fi.Extension.Trim(new[] { '.' }) == "xlsm")
                rr.Workbook.CreateVBAProject();
            return rr;
        }

        /// <summary>
        /// Adds the named worksheets in the given order and writes the file.
        /// </summary>
        public static void ExEPPCreateNew(this string fn, params string[] wsns)
        {
            using (var epp = fn.ExEPPCreateNew())
            {
                foreach (var wsn in wsns)
                    epp.Workbook.Worksheets.Add(wsn);
                epp.SaveAs(new FileInfo(fn));
            }
        }

        /// <summary>
        /// Throws ExcFile before any package is constructed when the file does not exist.
        /// </summary>
        public static ExcelPackage ExEPPOpenFI(this string fn)
        {
            var fi = new FileInfo(fn);
            if (!fi.Exists)
                throw new ExcFile(fn);
            return new ExcelPackage(fi);
        }

        /// <summary>
        /// Loads the package from a read stream that is closed after loading; the package is
        /// constructed without a file, so it is not bound to fn.
        /// </summary>
        public static ExcelPackage ExEPPOpenStream(this string fn)
        {
            var rr = new ExcelPackage();
            using (Stream stream = File.OpenRead(fn))
                rr.Load(stream);
            return rr;
        }

        /// <summary>
        /// Looks the sheet up by name and returns null for an empty cell.
        /// </summary>
        public static string ExEPPGetVals(this string fn, string wsn, int row, int col)
        {
            using (var p = fn.ExEPPOpenFI())
                return p.Workbook.Worksheets[wsn].GetValue(row, col)?.ToString();
        }

        /// <summary>
        /// Addresses the sheet by zero-based index and saves to the same path with SaveAs.
        /// </summary>
        public static void ExEPPSetVals(this string fn, int wsn, List<string> vals, int col, int rowOffs = 0)
        {
            using (var p = fn.ExEPPOpenFI())
            {
                p.Workbook.getWSBaseZero(wsn).ExEPPSetVals(vals, col, rowOffs);
                p.SaveAs(new FileInfo(fn));
            }
        }

        /// <summary>
        /// Writes vals[i] to row i+1+rowOffs of column col and skips null entries, so those cells
        /// keep their content. With rowOffs 1 and vals "a", null, "c", rows 2 and 4 are written and
        /// row 3 is untouched.
        /// </summary>
        public static void ExEPPSetVals(this string fn, string wsn, List<string> vals, int col, int rowOffs = 0)
        {
            using (var epp = fn.ExEPPOpenFI())
            {
                var ws = epp.Workbook.Worksheets[wsn];
                for (int i = 0; i < vals.Count; i++)
                    if (vals[i] != null)
                        ws.SetValue(new RowCol(i + 1 + rowOffs, col).Address, vals[i]);
                epp.Save();
            }
        }

        private static void ExEPPSetVals(this ExcelWorksheet ws, List<string> vals, int col, int rowOffs = 0)
        {
            for (int i = 0; i < vals.Count; i++)
                if (vals[i] != null)
                    ws.SetValue(new RowCol(i + 1 + rowOffs, col).Address, vals[i]);
        }

        /// <summary>
        /// Resolves the zero-based index to the sheet name and delegates.
        /// </summary>
        public static Dictionary<int, TxtPair> Action(ExcelPackage epp, int wsi, Func<string, string> f, int col, int rowOffs = 0) => Action(epp, epp.getWS(wsi).Name, f, col, rowOffs);

        /// <summary>
        /// Applies f to the text of each non-empty cell in column col, writes back only when the
        /// text changes, and records the old and new text. The loop runs Dimension.End.Row times,
        /// starting at row rowOffs+1. Keys are zero-based loop counters, not row numbers: with
        /// rowOffs 0, a change in row 1 is stored under 0. Nothing is saved here.
        /// </summary>
        public static Dictionary<int, TxtPair> Action(ExcelPackage epp, string wsn, Func<string, string> f, int col, int rowOffs = 0)
        {
            var ws = epp.Workbook.Worksheets[wsn];
            Dictionary<int, TxtPair> d = new Dictionary<int, TxtPair>();
            for (int i = 0; i < ws.Dimension.End.Row; i++)
            {
                if (ws.Cells[i + 1 + rowOffs, col].Value == null)
                    continue;
                string s1 = ws.Cells[i + 1 + rowOffs, col].Value.ToString();
                string s2 = f(s1);
                if (s1 != s2)
                {
                    ws.Cells[i + 1 + rowOffs, col].Value = s2;
                    d.Add(i, new TxtPair(s1, s2));
                }
            }
            return d;
        }

    }

    /// <summary>
    /// Writes layout to the first sheet only.
    /// </summary>
    public class ExtracInjecXlxFmtEPP : ExtracInjec<XlxDocFmt>
    {
        public ExtracInjecXlxFmtEPP(string fn) : base(fn) { }

        public override XlxDocFmt Extract(PrgSinkIF ps) => throw new NotSupportedException();

        /// <summary>
        /// Sets grid-line visibility, then a width for each listed column key, then each cell
        /// format through ExEPP2; the package is not saved here.
        /// </summary>
        public void Inject(ExcelPackage epp, XlxDocFmt doc, PrgSinkIF ps)
        {
            epp.getWS(0).View.ShowGridLines = doc.showgrid;
            foreach (int k in doc.ColKeys)
                epp.getWS(0).Column(k).Width = doc.getColWidth(k);
            foreach (var j in doc.FmtsCell.All)
                this.setFmt(epp, j);
        }

        public override void Inject(XlxDocFmt doc, PrgSinkIF ps)
        {
            using (var o = ExEPP.ExEPPOpenFI(this.fn))
            {
                this.Inject(o, doc, ps);
                o.Save();
            }
        }

        /// <summary>
        /// Reads the format at each address; Extract(ps) throws and does not route here.
        /// </summary>
        protected XLXFmtList Extract(List<XlxAddr> adds, PrgSinkIF ps)
        {
            XLXFmtList l = new XLXFmtList();
            using (var epp = ExEPP.ExEPPOpenFI(this.fn))
            {
                foreach (var a in adds)
                    l.Add(this.getFmt(epp, a));
            }
            return l;
        }
        public void setFmt(ExcelPackage epp, XLXAddFmt fmt) => ExEPP2.setFmt(ExEPP2.getStyle(epp, fmt.add), fmt.val);
        public XLXAddFmt getFmt(ExcelPackage epp, XlxAddr a) => new XLXAddFmt(a, ExEPP2.getFmt(ExEPP2.getStyle(epp, a)));
    }

    /// <summary>
    /// Writes formulas into an existing workbook; reading back gives raw cell values.
    /// </summary>
    public class ExtracInjecXlxSumEPP : ExtracInjec<XLXSumList>
    {
        private static readonly BelnerenXlxKey belneren1 = new BelnerenXlxKey();
        private readonly IEqualityComparer<XlxKey> belneren2 = belneren1;

        public ExtracInjecXlxSumEPP(string fn) : base(fn) { }

        public override XLXSumList Extract(PrgSinkIF ps) => throw new NotSupportedException();

        /// <summary>
        /// Same row lookup as the value class, but reads Clls[a.col - 1].ToString(), which throws
        /// NullReferenceException if that cell is null.
        /// </summary>
        protected string getRaw(XlxDoc doc, XlxAddr a) => doc.Rows.Where(p => this.belneren2.Equals(a.k, p.k)).First().Clls[a.col - 1].ToString();

        /// <summary>
        /// Turns each entry's value into text and strips any leading '=' characters before setting
        /// it as a formula, so "=SUM(A1:A3)" is stored as "SUM(A1:A3)". The same formula goes to
        /// every address of the entry, and the file is saved in place.
        /// </summary>
        public override void Inject(XLXSumList list, PrgSinkIF ps)
        {
            using (var epp = ExEPP.ExEPPOpenFI(this.fn))
            {
                foreach (var j in list.All)
                    foreach (var a in j.add.All)
                        epp.getWS(a.sheet).Cells[a.row, a.col].Formula = j.val.ToString().TrimStart('=');
                epp.Save();
            }
        }

        /// <summary>
        /// Reads raw cell values at the given addresses, the same way the value class does.
        /// </summary>
        protected XLXValList Extract(List<XlxAddr> adds, PrgSinkIF ps)
        {
            XLXValList rr = new XLXValList();
            using (var epp = ExEPP.ExEPPOpenFI(fn))
            {
                foreach (var a in adds)
                    rr.Add(new XLXAddVal(a, epp.getWS(a.sheet).Cells[a.row, a.col].Value));
            }
            return rr;
        }
    }

    /// <summary>
    /// Settings read from a JSON file: credentials by key, salts by server, and optional debug file
    /// paths.
    /// </summary>
    public class MiscData
    {
        /// <summary>
        /// Loads with a null progress sink and takes the First document.
        /// </summary>
        public static MiscData FromFile(string fn) => FromDoc(CvCsToJson.I.exLoadFromFile(fn, null).First);
        /// <summary>
        /// Keys each "Credentials" entry by its "key" string and parses it with Creds.FromDoc.
        /// "Salts" is read with getStrDic and "AngDebugFiles" with getStrDicOrNull.
        /// </summary>
        public static MiscData FromDoc(JDoc j)
        {
            var ja2 = j["Credentials"] as JArr;
            var dso = ExtJ.getStrDicOrNull(j, "AngDebugFiles");
            return new MiscData(ja2.getStrDic2(p => (p.getJStr("key"), Creds.FromDoc(p))), ExtJ.getStrDic((JObj)j, "Salts"), dso);
        }
        public MiscData(Dictionary<string, Creds> credss, Dictionary<string, string> serverToSalt, Dictionary<string, string> angDebugFiles)
        {
            Credss = credss;
            ServerToSalt = serverToSalt;
            AngDebugFiles = angDebugFiles;
        }
        public Dictionary<string, string> AngDebugFiles { get; }
        public Dictionary<string, Creds> Credss { get; set; }
        /// <summary>
        /// Returns null for an unknown key; a null key makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public Creds getCredsByKey(string k) => this.Credss.ContainsKey(k) ? this.Credss[k] : null;
        public Dictionary<string, string> ServerToSalt { get; set; }
        /// <summary>
        /// Also returns null when no salt table was loaded.
        /// </summary>
        public string getSalt(string server) => this.ServerToSalt != null && this.ServerToSalt.ContainsKey(server) ? this.ServerToSalt[server] : null;
    }

    public static class INIT
    {
        public static LanguageTexts Txts { get; private set; }
        public static MiscData sd { get; private set; }
        /// <summary>
        /// Loads texts and settings from the application startup folder. Each load has its own
        /// catch, so a failure in one still lets the other run. A failed load leaves its property
        /// unchanged, which is null if it was never loaded. Txts and LanguageTexts.DefaultTexts are
        /// set together.
        /// </summary>
        public static void LOAD()
        {
            try
            {
                INIT.Txts = LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(System.Windows.Forms.Application.StartupPath, "TranslationEditor.xml"));
            }
            catch (Exception)
            {
            }
            try
            {
                INIT.sd = MiscData.FromFile(Path.Combine(System.Windows.Forms.Application.StartupPath, "Misc.json"));
            }
            catch (Exception)
            {
            }
        }
    }

    public class ColIndexPair : SrcTgtPair<int>
    {
        public ColIndexPair(int src, int tgt) : base(src, tgt) { }
    }
    /// <summary>
    /// Indexes SheetToColFlat entries by sheet number, giving the columns and header row for each
    /// sheet.
    /// </summary>
    public class sheetToColDiff
    {
        public Dictionary<int, List<int>> SheetToCols { get; private set; }
        public Dictionary<int, int> heads { get; private set; }
        public IEnumerable<int> sheets => this.SheetToCols.Keys;
        public List<SheetToColFlat> flats { get; private set; }
        public sheetToColDiff(params SheetToColFlat[] flats) : this((IEnumerable<SheetToColFlat>)flats) { }
        /// <summary>
        /// Skips flats without sheets. A sheet listed by two flats makes Dictionary.Add throw
        /// ArgumentException. Sheets of the same flat share one cols list instance, so changing
        /// that list affects all of them.
        /// </summary>
        public sheetToColDiff(IEnumerable<SheetToColFlat> flats)
        {
            this.flats = flats.ToList();
            this.SheetToCols = new Dictionary<int, List<int>>();
            this.heads = new Dictionary<int, int>();
            foreach (var j in flats)
                if (j.sheets != null)
                    foreach (int i in j.sheets)
                        this.SheetToCols.Add(i, j.cols);
            foreach (var j in flats)
                if (j.sheets != null)
                    foreach (int i in j.sheets)
                        this.heads.Add(i, j.Head);
        }
        /// <summary>
        /// Throws KeyNotFoundException for a sheet that no flat lists.
        /// </summary>
        public List<int> this[int sheet] => this.SheetToCols[sheet];
        public int Head { get; private set; }
    }

    /// <summary>
    /// Columns to process and the sheets they apply to; every public constructor sets Head and
    /// rowIgn to 1.
    /// </summary>
    public class SheetToColFlat
    {
        public static List<SheetToColFlat> loadFLats(JArr a) => ExtJ.fromJArray<SheetToColFlat, JObj>(loadFLat, a).ToList();
        /// <summary>
        /// Reads column letters from "Columns" and sheet numbers from "Sheets", converting the
        /// letters to column numbers through ExXLX1.toColNo.
        /// </summary>
        public static SheetToColFlat loadFLat(JObj o) => new SheetToColFlat(o.getArr("Columns").fromJArrayStrs(), o.getArr("Sheets").fromJArrayInts().ToArray());

        public SheetToColFlat(IEnumerable<string> cols, params int[] sheets) : this(cols.Select(p => ExXLX1.toColNo(p)), sheets) { }
        public SheetToColFlat(IEnumerable<int> cols, params int[] sheets) : this(cols, 1, 1, sheets) { }
        public SheetToColFlat(string startcol, params int[] sheets) : this(ExXLX1.toColNo(startcol), sheets) { }
        /// <summary>
        /// A single start column expands to two columns, startcol and startcol+1. exEPPRemLFs uses
        /// cols[1], so it cleans the column after the start one.
        /// </summary>
        public SheetToColFlat(int startcol, params int[] sheets) : this(new[] { startcol, startcol + 1 }, 1, 1, sheets) { }
        /// <summary>
        /// Leaves both cols and sheets null; sheetToColDiff skips flats without sheets.
        /// </summary>
        public SheetToColFlat() : this(null as IEnumerable<int>, 1, 1, null as int[]) { }
        public SheetToColFlat(params int[] cols) : this(cols, 1, 1, null as int[]) { }
        private SheetToColFlat(IEnumerable<int> cols, int head, int rowIgn, params int[] sheets)
        {
            this.cols = cols != null ? cols.ToList() : null;
            this.sheets = sheets != null ? sheets.ToList() : null;
            this.Head = head;
            this.rowIgn = rowIgn;
        }
        public List<int> cols { get; private set; }
        public IEnumerable<int> sheets { get; private set; }
        public int rowIgn { get; private set; }
        public int Head { get; private set; }

        /// <summary>
        /// Ignores the sheet argument and gives every sheet the same columns.
        /// </summary>
        public List<int> this[int sheet] => this.cols;
    }

    /// <summary>
    /// Base for a range on one sheet that lists all of its cell addresses.
    /// </summary>
    public abstract class XlxRngBase
    {
        public abstract int sheet { get; }
        public abstract List<XlxAddr> All { get; }
    }


}
