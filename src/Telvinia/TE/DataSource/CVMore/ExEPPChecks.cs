using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    /// <summary>
    /// Checks of the translated texts of a workbook, per sheet of the flat formats (column 1: source, column 2: target).
    /// Each gives, per sheet with findings, the rows found.
    /// </summary>
    public static class ExEPPChecks
    {
        /// <summary>dashes that are not the ASCII minus: soft hyphen, Unicode hyphens and dashes, the minus sign</summary>
        private static readonly char[] weirdMinus = { '\u00AD', '\u2010', '\u2011', '\u2012', '\u2013', '\u2014', '\u2015', '\u2212' };

        private static Dictionary<string, List<int>> test(string fn, IEnumerable<SheetToColFlat> stcs, System.Func<string, string, bool> fails)
        {
            Dictionary<string, List<int>> d = new Dictionary<string, List<int>>();
            using (ExcelPackage epp = ExEPP.ExEPPOpenFI(fn))
            {
                foreach (SheetToColFlat sc in stcs)
                    foreach (int i in sc.sheets)
                    {
                        ExcelWorksheet ws = epp.getWS(i);
                        List<int> rows = Enumerable.Range(sc.Head + 1, ws.Dimension == null ? 0 : System.Math.Max(0, ws.Dimension.End.Row - sc.Head))
                            .Where(r => fails(ws.Cells[r, sc.cols[0]].Value?.ToString() ?? "", ws.Cells[r, sc.cols[1]].Value?.ToString() ?? ""))
                            .ToList();
                        if (rows.Count > 0)
                            d.Add(ws.Name, rows);
                    }
            }
            return d;
        }

        /// <summary>target texts with a dash other than '-'</summary>
        public static Dictionary<string, List<int>> exEPPTestMinus(string fn, IEnumerable<SheetToColFlat> stcs)
            => test(fn, stcs, (src, tgt) => tgt.IndexOfAny(weirdMinus) >= 0);

        /// <summary>target texts longer than their source</summary>
        public static Dictionary<string, List<int>> exEPPTestLen(string fn, IEnumerable<SheetToColFlat> stcs)
            => test(fn, stcs, (src, tgt) => tgt.Length > src.Length);
    }
}
