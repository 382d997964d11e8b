/*
 * Collects the files to restore and maps each one to a target directory under a root path.
 */
namespace Telvinia.Data.Base {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Telvinia.Data.Base;
	using Telvinia.Component;

	public class RestoreDataAgg {
		readonly List<RestoreData> rds = new List<RestoreData>();

		public static RestoreDataAgg VerzeichnisStrukturBeruecksichtigen(List<string> files, string path) {
			Pth path2 = PthFac.Split(path, Path.DirectorySeparatorChar);
			// Finds the deepest directory that all files share by starting from the first file's
			// directory and cutting it back to the part it shares with each other file's
			// directory. An empty list fails here.
			Pth wrk = PthFac.Split(files[0], Path.DirectorySeparatorChar).SubtractFromBack(1);
			for (int i = 1; i < files.Count; i++) {
				Pth cur = PthFac.Split(files[i], Path.DirectorySeparatorChar).SubtractFromBack(1);
				int com = BelnerenPth.I.inCommon(wrk, cur);
				wrk = wrk.SubtractFromBack(wrk.Count - com);
			}
			var ret = new RestoreDataAgg(path2);
			for (int i = 0; i < files.Count; i++) {
				Pth pth = PthFac.Split(files[i], Path.DirectorySeparatorChar);
				int com = BelnerenPth.I.inCommon(pth, wrk);
				// For example, with a/b/x.txt and a/c/y.txt the shared part is [a], so x.txt keeps
				// [b] and goes to path/b. When nothing is shared, one leading segment is dropped
				// instead.
				Pth para = pth.SubtractFromFrnt(com == 0 ? 1 : com).SubtractFromBack(1);
				string s = para.conc;
				ret.Add(new DirectoryInfo(Path.Combine(path, para.conc)), new DirectoryInfo(Path.GetDirectoryName(files[i])), Path.GetFileName(files[i]));
			}
			return ret;
		}

		public int Count {
			get {
				return rds.Count;
			}
		}

		public Pth TgtRoot {
			get; private set;
		}

		public RestoreDataAgg(Pth root) {
			TgtRoot = root;
		}

		public void Rem(int index) {
			rds.RemoveAt(index);
		}

		public override string ToString() {
			return TgtRoot.ToString();
		}

		public void Add(DirectoryInfo tgtDI, DirectoryInfo srcDI, string fn) {
			// Add takes the target first, while RestoreData takes the source first, and this call
			// swaps them to match.
			rds.Add(new RestoreData(this, srcDI, tgtDI, fn));
		}

		public RestoreData this[int i] {
			get {
				return rds[i];
			}
		}
	}
}
