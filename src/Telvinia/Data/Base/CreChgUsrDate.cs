/*
 * Immutable creation and change dates and users; the parameterless constructor leaves both dates
 * at default and both users null.
 */
namespace Telvinia.Data.Base {
	using System;

	public class CreChgUsrDate {
		public CreChgUsrDate() {
		}

		public CreChgUsrDate(DateTime chd, DateTime crd, string chu, string cru) {
			Chd = chd;
			Crd = crd;
			Chu = chu;
			Cru = cru;
		}

		public DateTime Chd {
			get;
		}

		public DateTime Crd {
			get;
		}

		public string Chu {
			get;
		}

		public string Cru {
			get;
		}
	}
}
