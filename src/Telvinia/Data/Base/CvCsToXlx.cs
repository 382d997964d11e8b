/*
 * Reads xlsx files into rows and writes them back, using EPPlus. Vice closes the source's open
 * streams and reopens each key by its full path. It keeps the sheet names and custom properties,
 * then collects one XlxRow per sheet row for the chosen sheets and columns. Without a
 * sheetToColDiff, every sheet is read. Columns then run from 1 up to the first blank header in row
 * 1. Vers builds a fresh package per key, recreates the sheets and properties, writes the cells
 * and saves into a MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using OfficeOpenXml;
using System.IO;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class CvCsToXlx : CvDocAbs<StreamSourceIF, XlxDocAgg>
    {
        private readonly sheetToColDiff sheetToCols;
        public bool removeEmptyTrail { get; }
        public CvCsToXlx(bool removeEmptyTrail) : this(removeEmptyTrail, (sheetToColDiff)null)
        {
        }
        /// <summary>
        /// Applies one column list to the given sheets through a single SheetToColFlat.
        /// </summary>
        public CvCsToXlx(bool removeEmptyTrail, int[] sheets, params int[] cols) : this(removeEmptyTrail, new SheetToColFlat(cols, sheets))
        {
        }
        public CvCsToXlx(bool removeEmptyTrail, params SheetToColFlat[] flats) : this(removeEmptyTrail, new sheetToColDiff(flats))
        {
        }
        public CvCsToXlx(bool removeEmptyTrail, sheetToColDiff stc) : base(CvConf.getFromCS(Telvinia.Component.FileExtEnum.xlsx))
        {
            this.removeEmptyTrail = removeEmptyTrail;
            sheetToCols = stc;
        }
        /// <summary>
        /// A configured column list for this sheet wins. Otherwise columns are counted from 1 until
        /// row 1 holds a null or whitespace value, so headers "Id", "Name", "" give [1, 2].
        /// </summary>
        private List<int> getCols(ExcelWorksheet ws, int sheetNo)
        {
            if (sheetToCols != null && sheetToCols[sheetNo] != null) return sheetToCols[sheetNo];
            List<int> x = new List<int>();
            int col = 1;
            while (!(ws.Cells[1, col].Value?.ToString()).exIsNullOrWS())
            {
                x.Add(col++);
            }
            return x;
        }
        private int getFirstCol(ExcelWorksheet ws, int wsi)
        {
            var cols = getCols(ws, wsi);
            // Falls back to column 1 when the sheet has no header columns.
            return cols.Count > 0 ? cols.First() : 1;
        }
        /// <summary>
        /// Default sheet indexes are zero-based, 0 to Count-1, and are resolved through
        /// ExEPP.getWS.
        /// </summary>
        private IEnumerable<int> getSheets(ExcelWorkbook wb)
        {
            if (sheetToCols != null && sheetToCols.sheets != null) return sheetToCols.sheets;
            List<int> x = new List<int>();
            for (int i = 0; i < wb.Worksheets.Count; i++)
            {
                x.Add(i);
            }
            return x;
        }
        /// <summary>
        /// Serializes the workbook's custom-properties XML to a string and re-parses it with the
        /// project's own XML reader. Each "op:property" element under the selected child of the
        /// first root then becomes a custprop.
        /// </summary>
        private List<custprop> ViceCustProp(XmlDocument x, PrgSinkIF ps)
        {
            string strr = null;
            using (var sw = new StringWriter())
            {
                using (var xw = XmlWriter.Create(sw))
                {
                    x.WriteTo(xw);
                    xw.Flush();
                    strr = sw.GetStringBuilder().ToString();
                }
            }
            var ss = new StreamSourceMem(null, strr);
            return custprop.XCustomProps.Vice(ss, ps).First.getChild(1).Elements("op:property").Select(p => new custprop((XTag)p)).ToList();
        }

        private void VersCustProp(ExcelWorkbook wb, List<custprop> cps)
        {
            if (cps == null) return;
            foreach (var x in cps)
            {
                // First() throws when a property has no "name" attribute.
                string nam = x.xmlprops.Where(p => p.Name.Equals("name")).First().Value;
                wb.Properties.SetCustomPropertyValue(nam, x.valtxt);
            }
        }

        /// <summary>
        /// Produces exactly one cell per selected column, keyed by the worksheet column number.
        /// Null cells become "".
        /// </summary>
        private XlxRow viceRow(ExcelWorksheet ws, int sheet, int row)
        {
            SortedDictionary<int, string> clls = new SortedDictionary<int, string>();
            foreach (int col in getCols(ws, sheet))
            {
                object c = ws.GetValue(row, col);
                c = viceObject(c);
                clls.Add(col, c != null ? c.ToString() : "");
            }
            new XlxKey(sheet, row).ToString();
            return new XlxRow(new XlxKey(sheet, row), clls);
        }

        public override XlxDocAgg Vice(StreamSourceIF d, PrgSinkIF ps, DocHook<StreamSourceIF, XlxDocAgg> hook = null)
        {
            Dictionary<string, XlxDoc> di = new Dictionary<string, XlxDoc>();
            // Closes any already-open streams before the files are opened by path.
            foreach (var s in d.stream.Values)
            {
                s.Close();
            }
            foreach (string key in d.Keys)
            {
                FileInfo fi = new FileInfo(d.getFullKey(key));
                ExcelPackage epp = ExEPP.ExEPPOpenFI(d.getFullKey(key));
                // The finally block disposes the package even when reading a sheet or its
                // properties throws.
                try
                {
                var wb = epp.Workbook;
                List<XlxRow> xlxrows = new List<XlxRow>();
                List<string> sheetnames = new List<string>();
                foreach (var ws in wb.Worksheets)
                {
                    sheetnames.Add(ws.Name);
                }
                ps.Reset("Reading XLSX Sheets", wb.Worksheets.Count);
                foreach (int ss in getSheets(wb))
                {
                    List<XlxRow> subrows = new List<XlxRow>();
                    ExcelWorksheet ws = ExEPP.getWS(wb, ss);
                    var dim = ws.Dimension;
                    // A sheet with no used cells has a null Dimension and contributes no rows.
                    if (dim != null)
                    {
                        int maxRow = dim.End.Row;

                        // Rows run from 1 to the last used row, so leading blank rows are kept as
                        // rows of empty strings.
                        for (int row = 1; row <= maxRow; row++)
                        {
                            ps.Inc();
                            subrows.Add(viceRow(ws, ss, row));
                        }
                    }
                    // When removeEmptyTrail is set, this sheet's rows are passed to
                    // ExXlxRow.ExFilterRowsPendingEmpty along with the first selected column.
                    xlxrows.AddRange(removeEmptyTrail ? ExXlxRow.ExFilterRowsPendingEmpty(subrows, getFirstCol(ws, ss)) : subrows);
                    ps.Inc();
                }

                XlxDoc xlxdoc = new XlxDoc(sheetnames, ViceCustProp(epp.Workbook.Properties.CustomPropertiesXml, ps),
                    key, xlxrows);
                di.Add(key, xlxdoc);
                }
                finally
                {
                    epp.Dispose();
                }
            }
            return new XlxDocAgg(di);
        }
        private void versData(ExcelPackage epp, XlxDoc d)
        {
            // Sheets are added in sheetnames order, and rows later find their sheet by index
            // through ExEPP.getWS.
            foreach (var shn in d.sheetnames)
            {
                epp.Workbook.Worksheets.Add(shn);
            }
            VersCustProp(epp.Workbook, d.CustomProps);
            for (int row = 0; row < d.Rows.Count; row++)
            {
                int shi = d.Rows[row].k.sheet;
                int rowi = d.Rows[row].k.row;
                foreach (int col in d.Rows[row].Clls.Keys)
                {
                    // Each cell key is written one column further right, because EPPlus columns
                    // start at 1: a key of 0 lands in column A.
                    ExEPP.getWS(epp, shi).Cells[rowi, col + 1].Value = versObject(d.Rows[row].get(col));
                }
            }
        }
        /// <summary>
        /// Identity hooks: cell values pass through unchanged in both directions.
        /// </summary>
        private object versObject(object o)
        {
            return o;
        }
        private object viceObject(object o)
        {
            return o;
        }

        public override StreamSourceIF Vers(XlxDocAgg d, PrgSinkIF ps)
        {
            var di = new Dictionary<string, System.IO.MemoryStream>();
            foreach (var key in d.Src.All)
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                // Each package is saved into its own MemoryStream, which is kept under the same
                // key in the returned source.
                ExcelPackage epp = ExEPP.ExEPPCreateNew(key);
                versData(epp, d[key]);
                epp.SaveAs(stream);
                stream.Flush();
                epp.Dispose();
                di.Add(key, stream);
            }
            return new StreamSourceMem(di);
        }

    }
}
