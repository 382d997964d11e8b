/*
 * Chooses a file data source from a file's extension and opens it. CreateFileDatasource first
 * rejects empty files, then lets getDS try format detectors in a fixed order per extension, and
 * finally opens the chosen source. If opening fails with a DataSourceException, the source is
 * closed. Unknown extensions and files that no detector accepts both end in DataSourceException.
 */
using System;
using System.IO;

using Telvinia.Component;
using Telvinia.Resources;

using Telvinia.Data.Base;
using Telvinia.Belneren.IOStream;

namespace Telvinia.TE.DataSource
{
    public class DSFac
    {
        private static FileDataSource getDS(string fn, bool forDB, PrgSinkIF ps)
        {
            FileDataSource fds = null;

            // The extension is lowercased, so ".CSV" and ".csv" select the same branch.
            FileExtEnum fee = ExFileExtEnum.toEnumFileExt(Path.GetExtension(fn).ToLowerInvariant(), true);

            switch (fee)
            {
                case FileExtEnum.csv:
                    // Detectors are tried left to right with ??, so the first one returning a
                    // source wins and their order sets precedence.
                    fds = DSSupportWCC.WCC7(fn, fee) ?? DSSupportOther.Intouch(fn) ?? DSSupportOther.EPLANNeu(fn);
                    break;

                case FileExtEnum.txt:
                    fds = DSSupportWCC.WCC7(fn, fee) ?? DSSupportOther.Intouch(fn) ?? DSSupportWCC.WCCTL(fn) ?? DSSupportWCC.WCCVF(fn) ?? DSSupportFlex.Flex05CSV(fn) ?? DSSupportOther.CSVSimple(fn);
                    break;

                case FileExtEnum.xml:
                    fds = DSSupportOther.IntouchWin(fn, ps) ?? DSSupportOther.IntouchAlm(fn, ps) ?? DSSupportOther.LanguageTexts(fn);
                    break;

                case FileExtEnum.xls:

                    // .xls files are checked for openability before any detector runs.
                    if (!DSHelpers.CheckCanOpenXLS(fn))
                        throw new DataSourceException(ExLngTxts.ExlngDefTxt("session.FileOpenXLSError"));

                    fds = DSSupportFlex.WCF05XLS(fn) ?? DSSupportOther.SimpleXLX(fn);
                    break;

                case FileExtEnum.xlsx:
                    fds = DSSupportOther.FacTalk(fn) ?? DSSupportOther.TIA(fn, forDB) ?? DSSupportOther.SimpleXLX(fn);
                    break;

                case FileExtEnum.plc: //Eplan 5
                    fds = DSSupportOther.EPLAN5(fn);
                    break;
            }

            if (fds is null) throw new DataSourceException(ExLngTxts.ExlngDefTxt("session.FileTypeError"));

            return fds;
        }


        public static (FileDataSource, ProjectPropsFile) CreateFileDatasource(string fn, bool isreadonly, bool forDB, PrgSinkIF ps = null)
        {
            ps ??= PrgSinkDummy.I;
            using (FileReaderWriter frw = new FileReaderWriter(fn, isreadonly))
            {
                // The reader only tests for emptiness and is disposed before detection opens the
                // file again.
                if (frw.IsEmpty)
                {
                    throw new DataSourceException(ExLngTxts.ExlngDefTxt("session.FileEmpty"));
                }
            }

            FileDataSource fds = getDS(fn, forDB, ps);

            try
            {
                fds.IsReadOnly = isreadonly;

                fds.Open(ps);

                return (fds, new ProjectPropsFile());
            }
            catch (DataSourceException)
            {
                if (fds != null)
                    fds.Close();

                throw;
            }
        }
    }
}
