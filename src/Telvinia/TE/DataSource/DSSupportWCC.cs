using System;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Belneren.IOStream;
using Telvinia.Spreadsheet;


namespace Telvinia.TE.DataSource
{
    public class DSSupportWCC
    {

        /// <summary>
        /// Returns a either WinCC7DataSourceTxt or WinCC7DataSourceCSV if the
        /// file <paramref name="fn"/> is a WinCC7 file and null if not.
        /// </summary>
        /// <param name="fn">the file to be tested.</param>
        /// <returns>a new DataSource or null.</returns>
        public static FileDataSource WCC7(string fn, FileExtEnum ext)
        {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                string line = "";
                if (sr.FileEncoding != 
                    FileEncoding.UTF8) return null;

                line = sr.ReadLine();
                if (!WinCC7DataSource.doSkipLine(line)) return null;

                return ext ==
                    FileExtEnum.txt
                    ? new WinCC7DataSourceTxt(fn, WinCC7DataSource.getIsPDL(line))
                    : new WinCC7DataSourceCSV(fn, WinCC7DataSource.getIsPDL(line));
               
            }
        }

       

        /// <summary>
        /// Returns a WinCCTL if the file <paramref name="fn"/> is a WinCCTL file and null if not.
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        /// <remarks>WinCCTL Files are converted and only CSV / UTF8 is supported.</remarks>
        public static FileDataSource WCCTL(string fn)
        {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                string sLine = "";
                bool firstLineOk = false;
                int looC = 0, foundC = 0;
                while (looC < 500)
                {
                    sLine = sr.exDSReadCSVLineThrow();
                        if (sLine == null) break;

                    looC++;

                    if (sLine.Length > 0 && Char.IsDigit(sLine[0])) foundC++;
                    if (looC == 1)
                        firstLineOk = sLine.ToUpperInvariant().IndexOf("TEXT LIBRARY") != -1;
                    if (firstLineOk && foundC >= 2) return new WinCCTLDataSource(fn);
                }

                return foundC >= 2 && firstLineOk ? new WinCCTLDataSource(fn) : null;
            }
        }

        /// <summary>
        /// Returns a WinCCVF if the file <paramref name="fn"/> is a WinCCVF file and null if not.
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static FileDataSource WCCVF(string fn)
        {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                string sLine = "";
                int looC = 0, firstLineCount = 0, foundC = 0;

                while (looC < 500)
                {
                    sLine = sr.exDSReadCSVLineThrow();
                        if (sLine == null) break;

                    looC++;

                    if (sLine.StartsWith("["))
                    {
                        foundC++;
                        if (sLine.StartsWith("[Languages]") ||
                            sLine.StartsWith("[Pictures]") ||
                            sLine.StartsWith("[Picture:") ||
                            sLine.StartsWith("[Header]")) firstLineCount++;
                    }

                    if (foundC > 3 && firstLineCount >= 2) return new WinCCVFDataSource(fn);
                }
                return firstLineCount > 3 && firstLineCount >= 2 ? new WinCCVFDataSource(fn) : null; 
            }
        }


    }
}
