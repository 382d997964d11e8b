/*
 * Runs file conversions between StepBaseCv.te and a given converter, in either direction. The vice
 * helpers pass the converter as the first argument of frToStreams or frToChars and te as the
 * second, and the vers helpers swap them. vvDirect runs both directions in process, while vvShell
 * runs them as two separate convert commands through CLIDispatcher.
 */
namespace Telvinia.Component {
	using System.Collections.Generic;
	using Telvinia.Data.Base;
	using Telvinia.Component;

	public abstract class StepConversion : Step {
		/// <summary>
		/// Wraps the converter in a new CvFile on each call.
		/// </summary>
		public static CvFileIF getCVFile(CvCsToComIF cv) {
			return new CvFile(cv);
		}

		protected void versStream(CvCsToComIF vers, FilePairIO fp, PrgSinkIF ps, FileMapperIF fm = null) {
			frToStreams(StepBaseCv.te, vers, fp, ps, null, fm);
		}

		protected void viceStream(CvCsToComIF vice, FilePairIO fp, PrgSinkIF ps, FileMapperIF fm = null) {
			frToStreams(vice, StepBaseCv.te, fp, ps, null, fm);
		}

		protected void versChar(CvCsToComIF vers, FilePairIO fp, PrgSinkIF ps, FileMapperIF fm = null) {
			frToChars(StepBaseCv.te, vers, fp, ps, null, fm);
		}

		protected void viceChar(CvCsToComIF vice, FilePairIO fp, PrgSinkIF ps, FileMapperIF fm = null) {
			frToChars(vice, StepBaseCv.te, fp, ps, null, fm);
		}

		protected void vers(CvCsToComIF cv, ProjektFilesVV tf, PrgSinkIF ps) {
			// Converters that work on characters go through frToChars with the getFM2 mapper; all
			// others go through frToStreams with a single mapping from teopart to apipart.
			if (cv.UseChars) {
				versChar(cv, tf.pfVers.getFilePair(), ps, getFM2(tf));
			} else {
				versStream(cv, tf.pfVers.getFilePair(), ps, new FileMapperSingle(tf.teopart, tf.apipart));
			}
		}

		protected void vice(CvCsToComIF cv, ProjektFilesVV tf, PrgSinkIF ps, FileMapperIF fm = null) {
			// The vice direction always takes the stream path, and a mapper passed in is used
			// instead of getFM1.
			viceStream(cv, tf.pfVice.getFilePair(), ps, fm ?? getFM1(tf));
		}

		internal protected void vvDirect(CvCsToComIF cv, ProjektFilesVV tf, PrgSinkIF ps, TestCopyEnum copy = TestCopyEnum.None, TestCompEnum comp = TestCompEnum.None, FileMapperIF fm = null) {
			// The order matters: vice runs first, Copy acts on its result, vers then converts the
			// other way, and Comp runs last; copy and comp default to None.
			vice(cv, tf, ps, fm);
			Copy(tf, copy);
			vers(cv, tf, ps);
			Comp(tf, comp);
		}

		internal protected void vvShell(ProjektFilesVV vv, FmtEnum fmt) {
			vvShell(vv.names, vv.paths, fmt);
		}

		internal protected void vvShell(ProjektFilesVVNames vvn, ProjektFilesVVPaths vvp, FmtEnum fmt) {
			List<string> args = null;
			// The first command reads APO and writes TEI in the vice direction, and the second
			// reads TEO and writes API in the vers direction. Both run in the wrk folder and use
			// the format's enum name.
			args = new List<string> { "convert", "-path", vvp.wrk, "-infile", vvn.APO, "-otfile", vvn.TEI, "-format", fmt.ToString(), "-direction", "vice" };
			CLIDispatcher.I.Full(args);
			args = new List<string> { "convert", "-path", vvp.wrk, "-infile", vvn.TEO, "-otfile", vvn.API, "-format", fmt.ToString(), "-direction", "vers" };
			CLIDispatcher.I.Full(args);
		}
	}
}
