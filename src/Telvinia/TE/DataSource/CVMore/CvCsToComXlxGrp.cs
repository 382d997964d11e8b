/*
 * Chain for grouped xlsx workbooks: the stored flag and sheet formats configure the reader; cc,
 * the cultures and the same formats configure the grouping converter; and CvXlxGrpToCom produces
 * the common document. Each access to cvRaw, cvApp or cvCom builds a new converter from the stored
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {

    public class CvCsToComXlxGrp : CvCsToComAbs<XlxDocAgg, DocXlxGrp> {
        private readonly SheetToColFlat[] fmts;
        private readonly int cc;
        private readonly List<Cul> culs;

        public bool removeEmptyTrail { get; }

        /// <summary>
        /// Copies the formats into an array and delegates to the constructor below.
        /// </summary>
        public CvCsToComXlxGrp(bool removeEmptyTrail, int cc, List<Cul> culs, IEnumerable<SheetToColFlat> fmts) : this(removeEmptyTrail, cc, culs, fmts.ToArray()) {}

        public CvCsToComXlxGrp(bool removeEmptyTrail, int cc, List<Cul> culs, params SheetToColFlat[] fmts) : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.xlxgrp) {
            this.removeEmptyTrail = removeEmptyTrail;
            this.fmts = fmts;
            this.culs = culs;
            this.cc = cc;
        }

        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => new CvCsToXlx(removeEmptyTrail, fmts);
        protected override CvIFDoc<XlxDocAgg, DocXlxGrp> cvApp => new CvXlxGroup(cc, culs, fmts);
        protected override CvIFDoc<DocXlxGrp, CommonDoc> cvCom => new CvXlxGrpToCom();
    }
}
