/*
 * Converts comments, texts and their surrounding TagWSXml pair to strings through PFEscProps and
 * back; each item becomes an encoded list of its text followed by its encoded TagWSXml.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
	public static class ExtPFXmlEscProps {


		public static string encodeComs(this List<XCom> com) => PFEscProps.I.EncodeList(com.Select(p => encodeComTxt(p)).ToList());
		public static List<XCom> decodeComs(this string com) => com.exIsNullOrEmpty() ? 
			new List<XCom>() : 
			PFEscProps.I.DecodeListStr(com, true).Select(p => decodeCom(p)).ToList();


		/// <summary>
		/// property-string list representing one XCom instance
		/// </summary>
		public static XCom decodeCom(this string com) {
			// Needs at least two decoded items: the text, then the encoded TagWSXml.
			var L = PFEscProps.I.DecodeListStr(com, true);
			return new XCom(L[0]) { ws = L[1].decodeWS() };
		}
		public static XTxt decodeTxt(this string txt) {
			var L = PFEscProps.I.DecodeListStr(txt, true);
			return new XTxt(L[0]) { ws = L[1].decodeWS() };
		}
		public static string encodeComTxt(this XCom com) => PFEscProps.I.EncodeList(com.Txt, com.ws.encodeWS());
		public static string encodeTxt(this XTxt txt) => PFEscProps.I.EncodeList(txt.Txt, txt.ws.encodeWS());



		public static TagWSXml decodeWS(this string txt) {
			// Pairs with encodeWS, which writes "" for null, so a null TagWSXml comes back as
			// TagWSXml.EMPTY.
			if (txt == "")
				return TagWSXml.EMPTY;
			var L = PFEscProps.I.DecodeListStr(txt, true);
			return new TagWSXml(L[0], L[1]);
		}
		public static string encodeWS(this TagWSXml ws) =>
			ws == null ? "" : PFEscProps.I.EncodeList(ws.Bef, ws.Aft);
	}
}
