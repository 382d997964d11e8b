/*
 * A culture and column pair built from a CultureEntry's Eff culture, which keeps the entry itself.
 */
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base {
	public class CulInfoEntry : CulInd {
		public CultureEntry CulEntry {
			get;
			private set;
		}

		public CulInfoEntry(CultureEntry c, int pos) : base(c.Eff, pos) {
			CulEntry = c;
		}
	}
}
