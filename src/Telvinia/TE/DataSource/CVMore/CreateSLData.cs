/*
 * Bundles the settings for one spreadsheet output: a source folder, a file-to-sheet map, a table
 * format and two raw base names. The full file names and FileInfo targets are computed on each
 * read from these stored values, so they follow whatever SourceFolder holds.
 */
using Telvinia.Component;

using Telvinia.Data.Base;
using System.Collections.Generic;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
    

    public class CreateSLData
    {
        public Dictionary<string, string> FileToSheet;
        
        public string TelviniaRawName { get; private set; }
        public string SLRawkde { get; private set; }
        public string TelviniaFileName => TelviniaRawName+ FileExtEnum.xlsx.toDotEnding();
        public string SLkde => SLRawkde + FileExtEnum.xlsx.toDotEnding();

        public TblFmt TableFormat { get; private set; }

        /// <summary>
        /// A new FileInfo is built on every read, placed under SourceFolder.pathout; nothing is
        /// cached between reads.
        /// </summary>
        public FileInfo FileXlxTELVINIA => new FileInfo(System.IO.Path.Combine(SourceFolder.pathout, TelviniaFileName));
        public FileInfo FileXlxKde => new FileInfo(System.IO.Path.Combine(SourceFolder.pathout, SLkde));
        public string  FilePattern => SourceFolder.FilePattern;
        public ProjektFilesFolderSrcTgtAbs SourceFolder { get; private set; }


        public CreateSLData(ProjektFilesFolderSrcTgtAbs pff
            , Dictionary<string, string> fts
            , TblFmt tblfmt
            , string fnRawTELVINIA
            , string fnRawKde)
        {
            this.SourceFolder = pff;
            FileToSheet = fts;
            this.TableFormat = tblfmt;
            SLRawkde = fnRawKde;
            TelviniaRawName = fnRawTELVINIA;
        }


    }
}
