/*
 * Pairs a culture with a column index; ToString prints NONE when the culture is null.
 */
namespace Telvinia.Data.Base {
	using Telvinia.Component;

	public class CulInd {
		public override string ToString() {
			return ExString.exFmt("{0}: {1}", Col, Eff?.IetfLanguageTag ?? "NONE");
		}

		public int Col {
			get; private set;
		}

		public CulInd(Cul c, int i) {
			Col = i;
			Eff = c;
		}

		public Cul Eff {
			get; private set;
		}
	}
}
