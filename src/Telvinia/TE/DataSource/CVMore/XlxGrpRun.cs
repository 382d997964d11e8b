/*
 * Runs a grouped Excel converter as a direct conversion step bound to one project file. The
 * instance only exposes the converter and the file to the base step. The static helpers build a
 * step and run Vice or Vers at once. They differ only in how the file is given (an existing
 * ProjektFilesVV, or extension, folder and name under the part4v2 path) and how cultures are
 * given. Every helper passes the same fixed second argument to CvCsToComXlxGrp.
 */
using System.Collections.Generic;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class XlxGrpRun : StepConversionDirect
    {
        readonly ProjektFilesVV ttf1;
        readonly CvCsToComXlxGrp cv;

        public override CvCsToComIF Conv => cv;

        public override ProjektFilesVV vvFiles => ttf1;

        public override TestCopyEnum CopyOp => TestCopyEnum.None;

        /// <summary>
        /// This overload always uses the xlsx extension and the part4v2 path part.
        /// </summary>
        public XlxGrpRun(string fld, string fn, CvCsToComXlxGrp cv)
            : this(ProjektFilesVV.PartDSingleF(FileExtEnum.xlsx, fld, ProjektFilesVVPaths.part4v2, fn), cv)
        {
        }

        public XlxGrpRun(ProjektFilesVV vv, CvCsToComXlxGrp cv)
        {
            ttf1 = vv;
            this.cv = cv;
        }

        /// <summary>
        /// The step exists only for this call; nothing about it is kept.
        /// </summary>
        public static void RunVice(bool rem, List<SheetToColFlat> fmtsm, CulPair cp, ProjektFilesVV vv, PrgSinkIF ps)
        {
            var c = new XlxGrpRun(vv, new CvCsToComXlxGrp(rem, 2, cp.asList, fmtsm));
            c.Vice(ps);
        }

        /// <summary>
        /// The parameters take fn before folder, while PartDSingleF takes folder before fn, so the
        /// order is swapped here.
        /// </summary>
        public static void RunVice(bool rem, List<SheetToColFlat> fmtsm, FileExtEnum ext, CulPair cp, string fn, string folder, PrgSinkIF ps)
        {
            var c = new XlxGrpRun(ProjektFilesVV.PartDSingleF(ext, folder, ProjektFilesVVPaths.part4v2, fn),
                new CvCsToComXlxGrp(rem, 2, cp.asList, fmtsm));
            c.Vice(ps);
        }

        public static void runXlxgrpVers(bool rem, List<SheetToColFlat> fmtsm, CulPair cp, ProjektFilesVV vv, PrgSinkIF ps)
        {
            var c = new XlxGrpRun(vv, new CvCsToComXlxGrp(rem, 2, cp.asList, fmtsm));
            c.Vers(ps);
        }

        public static void runXlxgrpVers(bool rem, List<SheetToColFlat> fmtsm, FileExtEnum ext, CulPair cp, string fn, string folder, PrgSinkIF ps)
        {
            var c = new XlxGrpRun(ProjektFilesVV.PartDSingleF(ext, folder, ProjektFilesVVPaths.part4v2, fn),
                new CvCsToComXlxGrp(rem, 2, cp.asList, fmtsm));
            c.Vers(ps);
        }

        /// <summary>
        /// Takes an explicit culture list instead of a pair and always uses the xlsx extension.
        /// </summary>
        public static void runXlxgrpVers(bool rem, List<SheetToColFlat> fmtsm, List<Cul> culs, string fn, string folder, PrgSinkIF ps)
        {
            var c = new XlxGrpRun(ProjektFilesVV.PartDSingleF(FileExtEnum.xlsx, folder, ProjektFilesVVPaths.part4v2, fn),
                new CvCsToComXlxGrp(rem, 2, culs, fmtsm));
            c.Vers(ps);
        }
    }
}
