/*
 * Holds one EPPlus ExcelPackage, opened from a stream or a file path, and exposes its worksheets
 * as SheetXML wrappers, its custom document properties and saving. A package opened from a path
 * that contains no worksheets gets three empty sheets, Sheet1 to Sheet3. SaveTIA may swap the
 * package for a copy that holds only cell values before writing. Close disposes the package and
 * sets EPP to null, so every member that reads EPP fails after it.
 */
using Telvinia.Data.Base;

using OfficeOpenXml;
using OfficeOpenXml.Style;

using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telvinia.Spreadsheet
{
    #region SpreadsheetXML

    public class SpreadsheetXML : SpreadSheetBase
    {
        public ExcelPackage EPP { get; private set; }

        public SpreadsheetXML(Stream filestream) : base(null)
        {
            EPP = new ExcelPackage(filestream);
        }

        public SpreadsheetXML(string fn) : base(fn)
        {
            _initNewXMLExcelSpreadsheet(fn);
        }

        /// <summary>
        /// EPPlus opens the file if it exists and otherwise starts an empty package for that path.
        /// The three default sheets are added only when the package has no worksheets yet.
        /// </summary>
        private void _initNewXMLExcelSpreadsheet(string fn)
        {
            FileInfo newFile = new FileInfo(fn);
            EPP = new ExcelPackage(newFile);
            try
            {
                if (EPP.Workbook.Worksheets.Count == 0)
                {
                    EPP.Workbook.Worksheets.Add("Sheet1");
                    EPP.Workbook.Worksheets.Add("Sheet2");
                    EPP.Workbook.Worksheets.Add("Sheet3");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override int SheetCount => EPP.Workbook.Worksheets.Count;

        /// <summary>
        /// Each read builds a fresh list of new SheetXML wrappers, reading Worksheets at indexes 1
        /// to SheetCount. The wrappers share the package's worksheets, so changes through them
        /// reach the package.
        /// </summary>
        public override ReadOnlyCollection<SheetBase> Sheets
        {
            get
            {
                List<SheetBase> lss = new List<SheetBase>();
                for (int i = 0; i < SheetCount; i++)
                {
                    lss.Add(new SheetXML(EPP.Workbook.Worksheets[i + 1]));
                }
                return lss.AsReadOnly();
            }
        }

        public override SheetBase FirstSheet
        {
            get
            {
                return new SheetXML(ExEPP.getWS(EPP, 0));
            }
        }

        public object GetCustomPropertyValue(string Name)
        {
            return EPP.Workbook.Properties.GetCustomPropertyValue(Name);
        }

        public void SetCustomPropertyValue(string Name, object Value)
        {
            EPP.Workbook.Properties.SetCustomPropertyValue(Name, Value);
        }

        public void Save(string filename)
        {
            EPP.SaveAs(new FileInfo(filename));
        }

        public void SaveTIA(string filename)
        {
            // The values-only copy is made when the package has exactly one fill style and a fixed
            // author name, or when the custom property TIA_Version equals the string 1.3;
            // otherwise the package is saved as it is.
            if ((EPP.Workbook.Styles.Fills.Count() == 1 && EPP.Workbook.Properties.Author == "Siemens") ||
                "1.3".Equals(EPP.Workbook.Properties.GetCustomPropertyValue("TIA_Version")))
            {
                CorrectTIA1_0();
            }
            Save(filename);
        }

        /// <summary>
        /// Builds a new package with the same sheet names in the same order and copies only
        /// non-null cell values. Styles, number formats, widths and all other sheet settings are
        /// left behind. TIA_Version is carried over, or set to 1.1 when missing, and the author is
        /// replaced. The old package is disposed and EPP then points to the copy, so later Save
        /// calls write the copy.
        /// </summary>
        private void CorrectTIA1_0()
        {
            ExcelPackage EPPIntermediate = new ExcelPackage();
            string s = this.EPP.Workbook.Properties.GetCustomPropertyValue("TIA_Version")?.ToString();
            EPPIntermediate.Workbook.Properties.SetCustomPropertyValue("TIA_Version", s ?? "1.1");
            EPPIntermediate.Workbook.Properties.Author = "TELVINIA Translation Editor";

            foreach (var sheet in this.EPP.Workbook.Worksheets)
            {
                EPPIntermediate.Workbook.Worksheets.Add(sheet.Name);
                // A sheet with no used range is still created in the copy, but it stays empty.
                if (sheet.Dimension == null)
                {
                    continue;
                }
                for (int j = 1; j <= sheet.Dimension.End.Column; j++)
                {
                    for (int k = 1; k <= sheet.Dimension.End.Row; k++)
                    {
                        try
                        {
                            if (sheet.Cells[k, j].Value != null)
                            {
                                EPPIntermediate.Workbook.Worksheets[sheet.Name].Cells[k, j].Value = sheet.Cells[k, j].Value;
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }

            this.EPP.Dispose();
            this.EPP = EPPIntermediate;
        }

        public override void Save()
        {
            EPP.Save();
        }

        public override void Close()
        {
            EPP.Dispose();
            EPP = null;
        }
    }

    #endregion SpreadsheetXML
}
