/*
 * Holds one custom document property: its XML attributes, the name of its value element and the
 * value text. It is built from a property XTag, from an escaped dictionary string, or preset by
 * custpropTiaVer. toTag writes it back as a "property" element with one value child. ToString
 * writes the escaped string form that the string constructor reads back.
 */
using Telvinia;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public class custpropTiaVer : custprop {
		public custpropTiaVer(string n) {
			this.valtyp = "vt:lpwstr";
			this.valtxt = n;
			// The TIA_Version property is preset with a fixed fmtid, its name and pid 2, and holds
			// the given text as a vt:lpwstr value.
			this.xmlprops = new XCollAtt(new[] { new XAtt("fmtid", "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"), new XAtt("name", "TIA_Version"), new XAtt("pid", "2") });
		}
	}
	public class custprop {
		public XCollAtt xmlprops;
		public string valtyp;
		public string valtxt;

		protected custprop() {
		}
		public custprop(string s) {
			// The string is decoded in two levels: the outer dictionary holds "tag", "txt" and
			// "prp", and "prp" is itself an escaped dictionary of the attributes, as written by
			// ToString.
			var d = PFEscProps.I.DecodeDicStr(s);
			var d2 = PFEscProps.I.DecodeDicStr(d["prp"]);
			this.xmlprops = new XCollAtt(d2.Select(p => new XAtt(p.Key, p.Value)).ToArray());
			this.valtyp = d["tag"];
			this.valtxt = d["txt"];
		}
		public custprop(XTag tag) {
			// Only the first child is read, as the value element; any further children are
			// ignored.
			var x = tag.getChild(0);
			this.valtyp = x.Name;
			this.valtxt = x.Value;
			this.xmlprops = tag.Atts;
		}

		public XTag toTag() {
			var _valattx = new XTag(valtyp, valtxt);
			var r = new XTag("property", xmlprops);
			r.Add(_valattx);
			return r;
		}

		public override string ToString() {
			var u = PFEscProps.I.EncodeDicStr(this.xmlprops.toDic());
			var f = new Dictionary<string, string>() { { "tag", valtyp }, { "txt", valtxt }, { "prp", u } };
			return PFEscProps.I.EncodeDicStr(f);
		}

		/// <summary>
		/// All four tag names map to noNewLines, so the writer below emits each property on one
		/// line.
		/// </summary>
		private static readonly SortedDictionary<string, XMLNewLineEnum> XCustomPropsTagPref = new SortedDictionary<string, XMLNewLineEnum>() { { "xml", XMLNewLineEnum.noNewLines }, { "Properties", XMLNewLineEnum.noNewLines }, { "property", XMLNewLineEnum.noNewLines }, { "vt:lpwstr", XMLNewLineEnum.noNewLines } };

		public static CvCsToXml XCustomProps = new CvCsToXml(XmlWsEnum.None, XCustomPropsTagPref, XMLConf.Compact);
	}
}
