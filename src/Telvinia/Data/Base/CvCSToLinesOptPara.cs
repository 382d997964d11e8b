/*
 * Converts between a character stream source and a set of line lists, one per key. Vice reads each
 * key's stream into a LinesDoc, and Vers writes each document's Ori back under its key as UTF-8.
 */
namespace Telvinia.Data.Base {
	using System.Collections.Generic;
	using System.Linq;
	using Telvinia.Component;

	public class CvCSToLinesOptPara : CvDocAbs<StreamSourceIF, LinesDocAgg> {
		public CvCSToLinesOptPara(int i) : this() {
			Lines = i;
		}

		public int Lines {
			get;
		}

		public bool CountLines {
			get {
				// This is true only above one line, and it is false after the parameterless
				// constructor, which leaves Lines at 0.
				return Lines > 1;
			}
		}

		private static readonly CSVConf CSVConfSimple = new CSVConf(null, '\0', "\r\n", '\0');

		public CvCSToLinesOptPara() : base(CvConf.getFromCS(FileExtEnum.csv)) {

		}

		public override StreamSourceIF Vers(LinesDocAgg d, PrgSinkIF ps) {
			StreamSinkMem fs = StreamSinkMem.FromAppKeys(d.Keys);
			CharSinkIF writer = fs.CreCharSinkUTF8();
			foreach (string key in d.Keys) {
				writer.Write(d[key].Ori, key);
			}
			return fs.CreateSrc();
		}

		public override LinesDocAgg Vice(StreamSourceIF ss, PrgSinkIF ps, DocHook<StreamSourceIF, LinesDocAgg> hook = null) {
			var ret = new Dictionary<string, LinesDoc>();
			using (var r = ss.CreCharSource()) {
				foreach (string key in ss.Keys) {
					var lns = r.ReadUntilNL(key, CSVConfSimple, false).exNilJoin().TrimEnd("\r\n".ToArray()).exToList(); //1st
					while (true) {
						var read = r.ReadUntilNL(key, CSVConfSimple).exNilJoin(); //allowempty = true
						// Trailing CR and LF characters are cut off, so the stored lines hold no
						// line breaks.
						var ln = read.TrimEnd("\r\n".ToArray());
						// A key ends only when the read returned no characters and its position
						// reads 0; a read of just "\r\n" still adds an empty line.
						if (read.Length < 1 && r.Curr[key] == 0 /*EOF*/) {
							ret.Add(key, new LinesDoc(key, lns));
							break;
						}
						lns.Add(ln);
					}
				}
			}
			return new LinesDocAgg(ret);
		}
	}
}
