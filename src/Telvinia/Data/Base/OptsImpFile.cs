/*
 * Immutable import options; DEFAULT sets CompressAbiguos, CaseSensitive and UseCompression and
 * leaves KeepNumbers false.
 */
namespace Telvinia.Data.Base {
	public class OptsImpFile {
		public static readonly OptsImpFile DEFAULT = new OptsImpFile(true, true, true, false);

		public OptsImpFile(bool ca, bool cs, bool uc, bool kn) {
			CompressAbiguos = ca;
			CaseSensitive = cs;
			UseCompression = uc;
			KeepNumbers = kn;
		}

		public bool CompressAbiguos {
			get;
		}

		public bool CaseSensitive {
			get;
		}

		public bool UseCompression {
			get;
		}

		public bool KeepNumbers {
			get;
		}
	}
}
