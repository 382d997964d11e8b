/*
 * Writes a TMX 1.4 file from a list of translation units as soon as an AdaTMX is constructed. The
 * constructor stores its inputs, init builds the tmx root with its header attributes and an empty
 * body, and fill appends one tu element per unit. The document is then saved to fn, so no other
 * call is needed.
 */
namespace Telvinia.Data.Base {
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml;
	using Telvinia.Component;

	public class AdaTMX {
		readonly List<TUIF> data;
		readonly LoggerIF l;
		readonly XmlDocument doc = new XmlDocument();
		XmlElement ebody, ehead, etmx;

		public string datatype {
			get; private set;
		}

		public string srclang {
			get; private set;
		}

		public string creationtool {
			get; private set;
		}

		public string fn {
			get; private set;
		}

		public class S {
			public const string tu = "tu";
			public const string tuv = "tuv";
			public const string seg = "seg";
			public const string tmx = "tmx", body = "body", header = "header", version = "version", version14 = "1.4";
		}

		public AdaTMX(LoggerIF l, string fn, string srclang, List<TUIF> data) {
			this.l = l;
			this.fn = fn;
			this.data = data;
			this.srclang = srclang;
			// These two must be set before init runs, because init copies them into the header.
			this.datatype = "PlainText";
			this.creationtool = "TE";
			init();
			fill();
			doc.Save(this.fn);
		}

		void init() {
			etmx = doc.CreateElement(S.tmx);
			doc.AppendChild(etmx);
			addAtt(etmx, S.version, S.version14);
			ehead = doc.CreateElement(S.header);
			etmx.AppendChild(ehead);
			addAtt(ehead, "srclang", srclang);
			addAtt(ehead, "datatype", datatype);
			addAtt(ehead, "creationtool", creationtool);
			ebody = doc.CreateElement(S.body);
			etmx.AppendChild(ebody);
		}

		void fill() {
			int c = 1;
			foreach (TUIF tu in data) {
				appTU(tu);
				// Reports a running count after each unit, starting at 1.
				l.logProgMed(c++);
			}
		}

		public string getCulStr(Cul c) {
			return c.IetfLanguageTag;
		}

		void appTU(TUIF tu) {
			var etu = doc.CreateElement(S.tu);
			ebody.AppendChild(etu);
			foreach (Cul c in tu.Culs) {
				// A culture gets a tuv only when it has a non-null entry with non-empty text, so a
				// unit that has none still leaves an empty tu in the body.
				if (tu.hasCul(c) && tu[c] != null && !string.IsNullOrEmpty(tu[c].txt)) {
					var etuv = doc.CreateElement(S.tuv);
					addAtt(etuv, "xml:lang", getCulStr(c));
					addAtt(etuv, "changedate", tu[c].chd.ExTMXToString());
					etu.AppendChild(etuv);
					var eseg = doc.CreateElement(S.seg);
					etuv.AppendChild(eseg);
					eseg.InnerText = tu[c].txt;
				}
			}
		}

		void addAtt(XmlElement e, string k, string v) {
			var a = doc.CreateAttribute(k);
			a.Value = v;
			e.Attributes.Append(a);
		}
	}
}
