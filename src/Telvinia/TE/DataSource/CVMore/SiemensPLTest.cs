/*
 * Conversion step fixed to the shared xlsx-to-common converter instance and one xlsx file named
 * PM_Analyze in a fixed test folder, with no copy operation.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class SiemensPLTest : StepConversionDirect {
        public override CvCsToComIF Conv => CvCsToComSPLXLX.Instance;
        public override ProjektFilesVV vvFiles => ttf1;
        public override TestCopyEnum CopyOp => TestCopyEnum.None;

        /// <summary>
        /// Being static, the file specification is built once and shared by all instances.
        /// </summary>
        private readonly static ProjektFilesVV ttf1 = ProjektFilesVV.PartDSingleF(
            FileExtEnum.xlsx,
            PathBase.getPathS(@"I:\testdateien", "pmlanguagesiemens"),ProjektFilesVVPaths.part4v2,"PM_Analyze"
            );
    }
}
