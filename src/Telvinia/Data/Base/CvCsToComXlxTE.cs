/*
 * Chains three converters for the TE exchange format in XLSX under a single-file aggregator:
 * stream to XlxDocAgg, then to TEDoc, then to CommonDoc.
 */
namespace Telvinia.Data.Base {

    using Component;

    /// <summary>
    /// TE-Austauschformat als XLSX
    /// </summary>
    public class CvCsToComXlxTE : CvCsToComAbs<XlxDocAgg, TEDoc> {
        public static readonly CvCsToComXlxTE FilterNO = new CvCsToComXlxTE(false);

        private readonly CvCsToXlx raw;

        /// <summary>
        /// removeEmptyTrail goes only to the raw XLSX converter; FilterNO passes false.
        /// </summary>
        public CvCsToComXlxTE(bool removeEmptyTrail) : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.te) {
            raw = new CvCsToXlx(removeEmptyTrail);
        }

        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => raw;
        protected override CvIFDoc<XlxDocAgg, TEDoc> cvApp => CvTEToXlx.I;
        protected override CvIFDoc<TEDoc, CommonDoc> cvCom => CvTEToCom.I;
    }
}
