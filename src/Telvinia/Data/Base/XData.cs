/*
 * Models spreadsheet documents. XlxDoc holds rows, sheet names and custom properties; XlxDocAgg
 * gathers one or more documents under the xml format. XlxKey identifies a row by sheet and row
 * number, and BelnerenXlxKey sorts keys by sheet and then row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public class XlxDocAgg : DocAgg<XlxDoc> {
		/// <summary>
		/// A single document is added under the first entry of its source list.
		/// </summary>
		public XlxDocAgg(XlxDoc root) : base(FmtEnum.xml, root.Src.First, root) {
		}
		public XlxDocAgg(IDictionary<String, XlxDoc> dic) : base(FmtEnum.xml, dic) {
		}
	}
	public class XlxDoc : DocAbs<XlxRow> {
		public List<custprop> CustomProps {
			get; protected set;
		}

		public List<string> sheetnames {
			get; protected set;
		}

		public XlxDoc(string sheetname, List<custprop> cps, string name, List<XlxRow> rows) : this(new List<String>() { sheetname }, cps, name, rows) {
		}

		/// <summary>
		/// The document name becomes the single-entry source list, and the format is xlsx.
		/// </summary>
		public XlxDoc(List<string> sheetnames, List<custprop> cps, string name, List<XlxRow> rows) : base(name.exToList(), FmtEnum.xlsx) {
			this.sheetnames = sheetnames;
			this.CustomProps = cps;
			this.Rows = rows;
		}
	}
	public class XlxKey : SheetRow {
		public XlxKey(string s) {
			// For "3::12", the double colon becomes one, giving sheet 3 and row 12. Parts after
			// the second are ignored, and non-numeric parts make int.Parse throw.
			var j = s.Replace("::", ":").Split(':').Select(p => int.Parse(p)).ToArray();
			this.sheet = j[0];
			this.row = j[1];
		}
		public XlxKey(int sheet, int row) {
			this.sheet = sheet;
			this.row = row;
		}
	}
	public class BelnerenXlxKey : BelnerenAbsInvertibleCls<XlxKey> {
		public BelnerenXlxKey() : base(true) {
		}

		public int cmpsheet(XlxKey x, XlxKey y) => x.sheet.CompareTo(y.sheet);

		public int cmprow(XlxKey x, XlxKey y) => x.row.CompareTo(y.row);

		/// <summary>
		/// Keys are ordered by sheet first and by row within a sheet.
		/// </summary>
		public override int belneren(XlxKey x, XlxKey y) => belnerenPrp(x, y, this.cmpsheet, cmprow);

	}
}
