/*
 * Describes one file to restore: one file name joined to a source directory and to a target
 * directory, with a link back to its RestoreDataAgg.
 */
namespace Telvinia.Data.Base {
	using System.IO;

	public class RestoreData {
		public RestoreDataAgg Agg {
			get; private set;
		}

		public FileInfo SrcFI {
			get; private set;
		}

		public FileInfo TgtFI {
			get; private set;
		}

		public string TgtFull {
			get {
				return TgtFI.FullName;
			}
		}

		public string SrcFull {
			get {
				return SrcFI.FullName;
			}
		}

		public DirectoryInfo SrcDI {
			get; private set;
		}

		public DirectoryInfo TgtDI {
			get; private set;
		}

		public RestoreData(RestoreDataAgg agg, DirectoryInfo s, DirectoryInfo t, string fn) {
			Agg = agg;
			SrcDI = s;
			TgtDI = t;
			SrcFI = new System.IO.FileInfo(Path.Combine(s.FullName, fn));
			TgtFI = new System.IO.FileInfo(Path.Combine(t.FullName, fn));
		}

		public string Name {
			get {
				return Path.GetFileName(SrcFI.FullName);
			}
		}

		public string Key {
			get {
				// The full source path serves as the key, so two entries for the same source file
				// share a key.
				return SrcFI.FullName;
			}
		}
	}
}
