/*
 * Adds text to a culture and column pair; the text defaults to the culture's Name, and a string is
 * resolved as an IETF tag.
 */
namespace Telvinia.Data.Base {
	using Telvinia.Component;

	public class CulIndTxt : CulInd {
		public string Txt {
			get; private set;
		}

		public CulIndTxt(string c, int i) : this(CulFac.FromIETF(c, false), i) {

		}

		public CulIndTxt(Cul c, int i) : this(c, i, c.Name) {

		}

		public CulIndTxt(Cul c, int i, string s) : base(c, i) {
			Txt = s;
		}
	}
}
