/*
 * Builds the Telvinia sheet list by merging the image lists of every file in the source folder
 * into one list and writing that list to a single workbook.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.TE.DataSource.CVMore {
    public class StepCreateSL : StepBase {
        public FileAggregatorIF agg => FileAggregatorSingleFile.I;

        public CreateSLData Data { get; set; }
        public StepCreateSL(CreateSLData csl) {
            this.Data = csl;
        }
        public void go(PrgSinkIF ps) {
            var fis = this.Data.SourceFolder.getFilesIn();
            // An empty source folder stops the step before anything is written.
            if (fis.Count < 1) {
                throw new ExcFldEmpty(this.Data.SourceFolder.pathin);
            }
            var bwles = new List<BlackWhiteListEntry>();
            foreach (var fi in fis) {
                var ss = new StreamSourceFile(fi, this.agg);
                var cd = CvCsToComIntImgLst.cvcsv.Vice(ss, ps);
                var bwl = CvCsvToIntImgLst.I.Vice(cd, ps);
                // Rows from all files are collected in file order into one combined list.
                bwles.AddRange(bwl.Rows);
            }

            // The combined list takes the name of the output folder.
            var bwlsum = new BlackWhiteList(Path.GetFileName(this.Data.SourceFolder.pathout), bwles);
            // Sheet names come from FileToSheet when a map is set; otherwise the file name is used
            // as it is.
            CvCsToComXlxBwl cx = new CvCsToComXlxBwl(null, this.Data.TableFormat, null, (s) => { return this.Data.FileToSheet == null ? s :  this.Data.FileToSheet[s]; });
            ExtStreamIF.SaveStreams(cx.VersApp(bwlsum, ps), this.Data.FileXlxTELVINIA.exToList());
            // Runs after saving, because it works on the saved file: it formats the header at size
            // 12 and sets column widths of 40, 120 and 40.
            ExEPP.exEPPHeaderBlackList(this.Data.FileXlxTELVINIA.FullName, new FontSimpleEx(null, 12f, true, false, false, false), new int[] { 40, 120, 40 });
        }
    }
}
