/*
 * Builds the optima xlsx conversion chain. The same sheetToColDiff goes to both the raw reader and
 * CvXlxToOpt, so the sheet-to-column mapping agrees when reading and when writing back.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CvCsToComOpt : CvCsToComAbs<XlxDocAgg, OptDoc> 
    {
        private readonly CvCsToXlx cvcstoxlx;
        private readonly CvXlxToOpt cvxlxtoopt;
        
        
        public CulPair CulPair { get; private set; }

        public CvCsToComOpt(bool rem, CulPair cp, sheetToColDiff stc)
                                            : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.optima)
        {
            this.CulPair = cp;
            cvcstoxlx = new CvCsToXlx(rem, stc);
            cvxlxtoopt = new CvXlxToOpt(stc);
        }



        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => cvcstoxlx; 
        protected override CvIFDoc<XlxDocAgg, OptDoc> cvApp => cvxlxtoopt; 
        /// <summary>
        /// Each access creates a new CvOptToCom from the current CulPair.
        /// </summary>
        protected override CvIFDoc<OptDoc, CommonDoc> cvCom => new CvOptToCom(CulPair); 
    }


}
