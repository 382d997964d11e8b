/*
 * Creates a spreadsheet wrapper chosen by file extension: the xls extension of FileExtEnum gives
 * SpreadsheetXLS, the xlsx extension gives SpreadsheetXML, and anything else throws
 * ArgumentException. When overwrite is set, an existing file is deleted before the extension is
 * checked. The file is therefore gone even if the extension then turns out to be unsupported. The
 * typed variants accept only their own extension.
 */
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
            var ext = getRealExt(file);
            if (ext == FileExtEnum.xls.toDotEnding())
                return new SpreadsheetXLS(file);
            if (ext == FileExtEnum.xlsx.toDotEnding())
                return new SpreadsheetXML(file);

            throw new ArgumentException("Unsupported extension");
        }

        /// <summary>
        /// Only one gz layer is peeled off: the extension before it is used instead, so a name
        /// ending in .XLSX plus the gz extension yields .xlsx. The gz comparison runs before
        /// lowercasing, so it is case-sensitive, while the returned value is always lowercased.
        /// </summary>
        public static string getRealExt(string fn)
        {
            var ext = Path.GetExtension(fn);
            if (ext == FileExtEnum.gz.toDotEnding())
                ext = Path.GetExtension(fn.Substring(0, fn.Length - ext.Length));
            return ext.ToLower();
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
