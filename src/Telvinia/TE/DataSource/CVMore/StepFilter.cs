/*
 * Base step for filtering exported files against a sheet list. It first copies every file from the
 * input folder to the output folder. It then loads the list from SourceLanguage, turning each row
 * into a key with the subclass's RowToKey and mapping names with filenameModifikator. Finally,
 * each file pair is converted through the row filter hook.
 */
using System;
using System.Linq;
using Telvinia.Component;
using System.IO;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource.CVMore {
    public abstract class StepFilter<D> : StepBaseCv where D:FilterSLData {
        /// <summary>
        /// Turns one sheet row into the key the filter matches on; each subclass defines it.
        /// </summary>
        public abstract string RowToKey(XlxRow r);

        public CvCsToComIF Converter { get; private set; }
        public Func<string, string> filenameModifikator { get; private set; }
        public D FilterSettings { get; protected set; }
        public StepFilter(PluginCvIF cv,  D d, Func<string, string> f) {
            this.FilterSettings = d;
            this.filenameModifikator = f;
            // The converter is created once and then serves as both reader and writer for every
            // file pair.
            this.Converter = cv.CvCre();
        }
        public string Streichliste { get; private set; }
        public override void go(PrgSinkIF ps) {
            //Copying files
            var srcfiles = Directory.GetFiles(this.FilterSettings.FileCollection.pathin);
            ps.ResetF("Copying Files", srcfiles.Count());
            foreach (var item in srcfiles) {
                // The target path comes from replacing pathin with pathout inside the full path,
                // and the Overwrite setting decides whether existing files are replaced.
                File.Copy(item, item.Replace(this.FilterSettings.FileCollection.pathin, this.FilterSettings.FileCollection.pathout), this.FilterSettings.FileCollection.Overwrite);
                ps.Inc();
            }

            var fs = new StreamSourceFile(this.FilterSettings.SourceLanguage, FileAggregatorSingleFile.I);
            ps.Reset("Loading Blackwhitelist");
            var bwl = new CvCsToComXlxBwl(RowToKey, this.FilterSettings.TableFormat, this.filenameModifikator).ViceApp(fs, ps);
            var filePairs = this.FilterSettings.FileCollection.getFilePairs();
            ps.Reset("Filtering Files", filePairs.Count);
            var dh = new DocHookRowFilterSL(bwl, this.FilterSettings.MatchOptions);
            foreach (var item in filePairs) {
                // Cancellation is checked only between file pairs here; the copy loop above does
                // not check it.
                if (ps.CancellationPending) {
                    return;
                }
                this.frToChars(this.Converter, this.Converter, item, ps, dh);
            }
        }
    }
}
