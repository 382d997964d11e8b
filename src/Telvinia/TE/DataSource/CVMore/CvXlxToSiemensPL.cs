/*
 * Converts a workbook whose first column holds row ids, followed by one column per culture, into
 * the list document and back. Vice takes the cultures from the first row's cells after the first
 * cell and skips row 1 of every sheet. Vers writes an "Ignore" header with IETF tags and puts each
 * row's id in front of its cells. No columns are ignored in this format.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
	public class CvXlxToSiemensPL : CvDocAbs<XlxDocAgg, DocSiemensPL>
	{
		public static readonly CvXlxToSiemensPL Instance = new CvXlxToSiemensPL();
		private CvXlxToSiemensPL() : base(new CvConf(FileExtEnum.xlsx, FmtEnum.siemenspl))
    {
    }

		public override DocSiemensPL Vice(XlxDocAgg ds, PrgSinkIF upd, DocHook<XlxDocAgg, DocSiemensPL> hook = null)
		{
			XlxDoc d = ds.First;

			List<RowSiemensPL> liste = new List<RowSiemensPL>();

			List<Cul> cs = d.Rows[0].GetRangeFromStart(1).Select(p => CulFac.FromIETF(p)).ToList();

			for (int i = 0; i < d.Rows.Count; i++)
			{
				XlxRow row = d.Rows[i];
				if (row.k.row != 1)
				{
					// Cell 1 is the id; the key keeps the sheet and row, so viceRow writes each
					// row back to the same place.
					liste.Add(new RowSiemensPL(new List<string>(), row.getStr(1), new XlxKey(row.k.sheet, row.k.row), row.GetRangeFromStart(1)));
				}
			}

			return new DocSiemensPL(new List<int>(), cs, d.sheetnames, d.Src.First, liste);
		}

		public XlxRow viceRow(RowSiemensPL row)
		{
			XlxRow ret = new XlxRow(row.key, row.CultureClls);
			ret.InsertFront(row.id);
			return ret;
		}

		private XlxRow creHeader(int sheet, List<Cul> culs)
		{
			XlxRow hr = new XlxRow(new XlxKey(sheet, 1), culs.Select(p=>p.IetfLanguageTag));
			hr.InsertFront("Ignore");

			return hr;
		}

		public override XlxDocAgg Vers(DocSiemensPL d, PrgSinkIF upd)
		{
			int sheet = -1;
			List<XlxRow> rows = new List<XlxRow>();
			foreach (RowSiemensPL r in d.Rows)
			{
				if (r.key.sheet > sheet)
				{
					rows.Insert(0, creHeader(sheet = r.key.sheet, d.Culs));
				}

				rows.Add(viceRow(r));
			}

			return new XlxDocAgg(new XlxDoc(d.Sheetnames, null, d.Src.First, rows));
		}
	}
}
