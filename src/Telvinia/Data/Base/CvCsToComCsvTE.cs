/*
 * Wires CSV input to the common model in three stages: raw stream to CSV aggregate with the normal
 * CSV settings, CSV aggregate to TE document, then TE document to common document.
 */
namespace Telvinia.Data.Base {

    using Component;

    public class CvCsToComCsvTE : CvCsToComAbs<CSVDocAgg, TEDoc> {
        public static readonly CvCsToComCsvTE I = new CvCsToComCsvTE();

        private CvCsToComCsvTE() : base(FileAggregatorSingleFile.I, FileExtEnum.csv, FmtEnum.te){}

        protected override CvIFDoc<StreamSourceIF, CSVDocAgg> cvRaw =>
                   new CvCSToCsvAdv(CSVConf.norm, AllowEnum.clean);

        protected override CvIFDoc<CSVDocAgg, TEDoc> cvApp => CvTEToCsv.I;
        protected override CvIFDoc<TEDoc, CommonDoc> cvCom => CvTEToCom.I;
    }
}
