/*
 * Writes the heading block of a terminology or translation memory export into an EPPlus package.
 * The block has a title line with the database name, a date line in the signature rows, a
 * formatted header row, alternating shading for the data rows and a width setting for columns 1 to
 * columnCount. The public overload casts the SpreadSheetBase to SpreadsheetXML and passes its
 * ExcelPackage to the private worker. The worker builds an XLXValList and an XlxDocFmt, then
 * injects the values and then the formats into that same package.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using OfficeOpenXml;
using OfficeOpenXml.ConditionalFormatting;
using OfficeOpenXml.DataValidation;
using System;
using System.Drawing;

namespace Telvinia.Spreadsheet
{
    public class FormatterXlsxTMExport
    {
        public const int SigRow = 2;
        public const int headrow = 5;
        public const int startrow = 6;

        static (XLXValList, XlxDocFmt) All(ExcelPackage epp, string dbn, bool term, int columnCount, int count)
        {
            var values = new XLXValList();
            values.Add(1, SigRow, "Export " + (term ? "Terminologie:" : "Translation memory:"));
            values.Add(2, SigRow, dbn);

            values.Add(1, SigRow + 1, "Datum");
            values.Add(2, SigRow + 1, DateTime.Now.ToString("dd.MM.yyyy"));

            var headRange = new XlxRange(1, headrow, columnCount, 1);

            var formats = new XLXFmtList(new XLXAddFmt[] {
                 new XLXAddFmt(headRange, new XLXFmt(default(System.Drawing.Color), FontFlags.B, EnumLineType.solid, null, EnumTxtAlign.Center, EnumTxtAlign.VOID)),
                 new XLXAddFmt(new XlxRange(1, SigRow, 2, 2), FontFlags.BI)
            });

            // Shading is only added when count is below 65535, so larger exports get no per-row
            // formats at all. Even row numbers keep the default colour and odd ones get light
            // grey. For example, count 3 covers rows 6, 7 and 8, which get default, grey and
            // default.
            if (count < 65535)
                for (int i = startrow; i < startrow + count; i++)
                    formats.Add(new XlxRange(1, i, columnCount, 1), new XLXFmt((i % 2 == 0 ? default(System.Drawing.Color) : System.Drawing.Color.LightGray)));

            var xlxDocFmt = new XlxDocFmt(formats, true);
            xlxDocFmt.AddColWidthsRange(32, 1, columnCount);

            new ExtracInjecXlxEPP(null).Inject(epp, values, PrgSinkDummy.I);
            new ExtracInjecXlxFmtEPP(null).Inject(epp, xlxDocFmt, PrgSinkDummy.I);
            return (values, xlxDocFmt);

        }
        public static void All(SpreadSheetBase outFile, string dbn, bool term, int columnCount, int count)
        {
            // The as cast gives null for any SpreadSheetBase that is not a SpreadsheetXML, and
            // reading EPP on that null then throws NullReferenceException.
            var xoutFile = (outFile as SpreadsheetXML);
            All(xoutFile.EPP, dbn, term, columnCount, count);
        }
    }
}
