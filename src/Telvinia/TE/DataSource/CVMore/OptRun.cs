/*
 * Defines a conversion step whose public constructors all chain into one private constructor. That
 * constructor stores the culture pair, builds a CvCsToComOpt converter from the removal flag, the
 * cultures and the column mapping, and keeps the project file set. The overloads differ only in
 * how the columns and the file location are given.
 */
using System.Collections.Generic;
using Telvinia.Component;

using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class OptRun : StepConversionDirect
    {

 /// <summary>
 /// A single start column becomes two adjacent columns, so startcol 3 gives {3, 4}.
 /// </summary>
 public OptRun(bool rem, CulPair cp, int startcol, string file, string r, params string[] folder)
            : this(rem, cp, new int[] { startcol, startcol + 1 }, file, r, folder) { }
        public OptRun(bool rem, CulPair cp, int[] cols, string file, string r, params string[] folder)
            : this(rem, cp, cols, ProjektFilesVV.PartDSingleF(FileExtEnum.xlsx, PathBase.getPathS(r, folder), ProjektFilesVVPaths.part4v2, file)) { }

        public OptRun(bool rem, CulPair cp, IEnumerable<SheetToColFlat> flats, string file, string r, params string[] folder)
          : this(rem, cp, flats, FileExtEnum.xlsx, file, r, folder)
        { }
        public OptRun(bool rem, CulPair cp, IEnumerable<SheetToColFlat> flats, FileExtEnum ext, string file, string root, params string[] folder)
          : this(rem, cp, new sheetToColDiff(flats)
                , ProjektFilesVV.PartDSingleF(ext, PathBase.getPathS(root, folder), ProjektFilesVVPaths.part4v2, file)) { }

        /// <summary>
        /// The column array is wrapped as the only flat mapping of a sheetToColDiff.
        /// </summary>
        private OptRun(bool rem, CulPair cp, int[] cols, ProjektFilesVV vv) : this(rem, cp, new sheetToColDiff(new[] { new SheetToColFlat(cols) }), vv) { }

        private OptRun(bool rem, CulPair cp, sheetToColDiff stc, ProjektFilesVV vv)
        {
            this.Cultures = cp;
            this.Conv = new CvCsToComOpt(rem, cp, stc);
            vvFiles = vv;
        }

        public CulPair Cultures { get; }

        public override CvCsToComIF Conv { get; }
        public override ProjektFilesVV vvFiles { get; }
        public override TestCopyEnum CopyOp => TestCopyEnum.DelEx;
    }

}
