/*
 * Conversion step that pairs a supplied converter with a single-file specification built from
 * folder, file name and extension under the part4v2 layout, with no copy operation.
 */
using System;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class SiemensPLRun : StepConversionDirect {
        private readonly ProjektFilesVV ttf;

        public SiemensPLRun(CvCsToComAbs<CSVDocAgg, DocSiemensPL> cv, String fl, String fn, FileExtEnum fe = FileExtEnum.pmLanguage) {
            this.ttf = ProjektFilesVV.PartDSingleF(fe, fl, ProjektFilesVVPaths.part4v2, fn);
            this.cv = cv;
        }

        public override CvCsToComIF Conv => cv;
        public override ProjektFilesVV vvFiles => ttf;
        public override TestCopyEnum CopyOp => TestCopyEnum.None;

        private readonly CvCsToComAbs<CSVDocAgg, DocSiemensPL> cv;
    }
}
