/*
 * Workbook backed by an olexlsf XLSFileObjectClass. The constructor loads Filename when that file
 * exists, and Save writes back to the same name with SaveAs. The library numbers sheets from 1, so
 * FirstSheet wraps Sheets[1] and list position i in Sheets maps to Sheets[i + 1]. Every access
 * builds new SheetXLS wrappers over the library's sheets.
 */
using System.Collections.Generic;
using olexlsf;
using Telvinia.Spreadsheet;
using System.Collections.ObjectModel;

namespace Telvinia.Spreadsheet
{
    public class SpreadsheetXLS : SpreadSheetBase
    {
        private XLSFileObject xlsFile__;

        public SpreadsheetXLS(string fn):base(fn)
        {
            xlsFile__ = new XLSFileObjectClass();

            var xlsfile = xlsFile__.XLSFile;
            if (System.IO.File.Exists(Filename))
                xlsfile.OpenFile(Filename);
        }

        public override int SheetCount
        {
            get
            {
                return xlsFile__.XLSFile.Workbook.Sheets.Count;
            }
        }

        public override SheetBase FirstSheet
        {
            get
            {
                return new SheetXLS(xlsFile__.XLSFile.Workbook.Sheets[1]);
            }
        }

        public override ReadOnlyCollection<SheetBase> Sheets
        {
            get
            {
                List<SheetBase> sheets = new List<SheetBase>();

                for (int i = 0; i < xlsFile__.XLSFile.Workbook.Sheets.Count; i++)
                {
                    sheets.Add(new SheetXLS(xlsFile__.XLSFile.Workbook.Sheets[i + 1]));
                }
                return sheets.AsReadOnly();
            }
        }

        public override void Save()
        {
            xlsFile__.XLSFile.SaveAs(Filename);
        }

        public override void Close()
        {
            // Drops the library object, so later use of SheetCount, the sheet properties or Save
            // dereferences null and throws NullReferenceException.
            xlsFile__ = null;
        }
    }
}
