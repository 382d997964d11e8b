/*
 * Plain holders for data loaded per culture: a decoration made of two TagWSXml values and a
 * comment list, generic wrappers that carry such a decoration, a cell variant that adds text, a
 * presence flag and a NumFmtEnum, and a document that keys these by string.
 */
using System.Collections.Generic;

using Telvinia.Component;

namespace Telvinia.Data.Base {
	public class XmlComWSDeko {
		public XmlComWSDeko(
			TagWSXml ws1, TagWSXml ws2, List<XCom> commentWS) {
			WS1 = ws1;
			WS2 = ws2;
			comments = commentWS;
	}
		public TagWSXml WS2 { get; private set; }
		public TagWSXml WS1 { get; private set; }

		public List<XCom> comments { get; private set; }
	}
	#region DATA - PODKLADY PRO DOPLŇOVÁNÍ KONKRÉTNÍCH FORMÁTŮ
	public class XmlDataBase<T> where T: XmlComWSDeko {
		public XmlDataBase(T deko) { this.deko = deko; }

		public T deko { get; private set; }
	}
	public class XBraberixCollData : XmlDataBase<XmlComWSDeko> {
		public XBraberixCollData(XmlComWSDeko deko) : base(deko) { }
	}
	public class XmlComWSDekoBraberix : XmlComWSDeko {
		public XmlComWSDekoBraberix(
			bool pres,
			NumFmtEnum hex,
			TagWSXml ws1, TagWSXml ws2, List<XCom> commentWS) : base(ws1, ws2, commentWS) {
			this.pres = pres;
			this.hex = hex;
		}
		public NumFmtEnum hex { get; private set; }
		public bool pres { get; private set; }
	}
	public class XBraberixCellData : XmlDataBase<XmlComWSDekoBraberix> {
		public XBraberixCellData(string txt, XmlComWSDekoBraberix deko) : base(deko) { this.txt = txt; }
		public string txt { get; private set; }
		/// <summary>
		/// Prints the presence flag first, e.g. pres true and txt "abc" give "Y abc".
		/// </summary>
		public override string ToString() => "{1} {0}".exFmt(txt, deko.pres ? "Y" : "N");
	}
	public class XBraberixDoc : DocAbs<XBraberixCellData> { // obecný PF pro načtení dat XML

		public Dictionary<string, XBraberixCollData> CollData { get; private set; }
		public Dictionary<string, XBraberixCellData> data { get; private set; }
		public Cul Cul { get; private set; }
		/// <summary>
		/// The document's text form is just its culture.
		/// </summary>
		public override string ToString() => Cul.ToString();
		/// <summary>
		/// The base receives a one-item list holding the IETF tag of the culture's default culture,
		/// together with the format FmtEnum.xnaber.
		/// </summary>
		public XBraberixDoc(
			Cul cul,
			Dictionary<string, XBraberixCellData> data,
			Dictionary<string, XBraberixCollData> colldata)
			: base(cul.ToDefaultCulture.IetfLanguageTag.exToList(), FmtEnum.xnaber) {
			this.CollData = colldata;
			this.data = data;
			this.Cul = cul;
		}
	}
	#endregion
}
