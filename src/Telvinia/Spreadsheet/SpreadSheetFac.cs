using Telvinia.Component;
using System;
using System.IO;

namespace Telvinia.Spreadsheet
{
    public static class SpreadSheetFac
    {

        public static SpreadSheetBase OpenOrCreate(string file, bool overwrite, bool isreadonly)
        {
            if (overwrite)
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            var pathrest = getRealExt(file);
            if (pathrest == FileExtEnum.xls.toDotEnding())
                return new SpreadsheetXLS(file);
            if (pathrest == FileExtEnum.xlsx.toDotEnding())
                return new SpreadsheetXML(file);

            throw new ArgumentException("Unsupported extension");
        }

        public static string getRealExt(string fn)
        {
            var tmpe = Path.GetExtension(fn);
            if (tmpe == FileExtEnum.gz.toDotEnding())
                tmpe = Path.GetExtension(fn.Substring(0, fn.Length - tmpe.Length));
            return tmpe.ToLower();
        }

        public static SpreadsheetXML OpenOrCreateXML(string file, bool overwrite, bool isreadonly)
        {
            if (overwrite)
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            if (getRealExt(file) == FileExtEnum.xlsx.toDotEnding())
                return new SpreadsheetXML(file);

            throw new ArgumentException("Unsupported extension");
        }

        public static SpreadsheetXLS OpenOrCreateXLS(string file, bool overwrite)
        {
            if (overwrite)
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            if (getRealExt(file) == FileExtEnum.xls.toDotEnding())
                return new SpreadsheetXLS(file);

            throw new ArgumentException("Unsupported extension");
        }
    }
}
