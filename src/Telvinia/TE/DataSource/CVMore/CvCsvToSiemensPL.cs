/*
 * Converts a CSV document into a list document with one column per culture, and back. Reading
 * skips leading resource-name rows and takes the next row as the header. Blank header columns are
 * set aside as ignored columns, whose cells are kept per row, with the first of them used as the
 * row id. Writing puts the ignored cells back at their old positions and rebuilds a header row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource.CVMore
{
	public class CvCsvToSiemensPL : CvDocAbs<CSVDocAgg, DocSiemensPL>
	{
		public static readonly CvCsvToSiemensPL Instance = new CvCsvToSiemensPL();
		private CvCsvToSiemensPL() : base(new CvConf(FileExtEnum.csv, FmtEnum.siemenspl))
		{ }

		/// <summary>
		/// Maps a header name to a culture: "Deutsch" becomes de-DE and "English" becomes en-US. A
		/// specific culture is kept, neutral zh becomes zh-CN, and any other neutral culture
		/// becomes its default culture.
		/// </summary>
		private Cul getCul(string s)
		{
			try
			{
				if (s == "Deutsch")
				{
					s = "de-DE";
				}

				if (s == "English")
				{
					s = "en-US";
				}

				Cul cul = CulFac.FromIETF(s);

				if(!cul.IsNeutralCulture)
				{
					return cul;
				}
				if(cul.LngStr == "zh")
				{
					return CulFac.FromIETF("zh-CN");
				}

				return cul.ToDefaultCulture;
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// ignColInds runs in descending order, so RemoveAt never shifts an index that is still to
		/// be removed. Reversing ss puts the ignored cells in ascending column order, the order in
		/// which versRow reinserts them. Example: cells [K1, Hallo, Hello] with ignored [0] give ss
		/// [K1], id K1 and culture cells [Hallo, Hello].
		/// </summary>
		private RowSiemensPL viceRow(StrRow row, int hc, int i, List<int> ignColInds)
		{
			List<string> newRow = new List<string>(row.Clls);
			newRow.exExpandLength(hc, "");
			List<string> ss = ignColInds.Select(p => newRow[p]).ToList();
			ss.Reverse();
			ignColInds.exForEach(p => newRow.RemoveAt(p));

			return new RowSiemensPL(ss, ss[0], i, newRow);
		}

		public override DocSiemensPL Vice(CSVDocAgg ds, PrgSinkIF upd, DocHook<CSVDocAgg, DocSiemensPL> hook = null)
		{
			CSVDoc d = ds.First;

			List<RowSiemensPL> liste = new List<RowSiemensPL>();
			StrRow s = d.Rows[0];
			while (s.Clls.Contains("Resource Name") && s.Clls.Contains("Resource Value"))
			{
				d.Rows.RemoveAt(0);
				s = d.Rows[0];
			}

			List<string> strs = new List<string>(s.Clls);
			List<int> igncols = new List<int>();
			// Indices are collected from the last column down, so removing them one by one keeps
			// the remaining indices valid.
			for (int i = strs.Count - 1; i > -1; i--)
			{
				if (strs[i].exIsNullOrWS())
				{
					igncols.Add(i);
				}
			}
			// zh-CN is appended behind all existing columns, so it can never sit at an ignored
			// index removed on the next line.
			if (!strs.Any(p => p == "zh" || (p != null && p.StartsWith("zh-"))))
			{
				strs.Add("zh-CN");
			}
			igncols.exForEach(p => strs.RemoveAt(p));
			List<Cul> cs = strs.Select(p => getCul(p)).ToList();

			for (int i = 1; i < d.Rows.Count; i++)
			{
				liste.Add(viceRow(d.Rows[i], s.Count, i, igncols));
			}

			return new DocSiemensPL(igncols, cs, d.Src.First, liste);
		}

		public StrRow versRow(RowSiemensPL row, List<int> ignColInds)
		{
			StrRow ret = new StrRow(row.CultureClls);
			List<int> rl = new List<int>(ignColInds);
			rl.Sort();
			int i = 0;
			// Inserting in ascending order restores the positions: ignored [0,2] with cells [a,b]
			// and culture cells [x,y] give [a,x,y], then [a,x,b,y].
			rl.exForEach(p => ret.Clls.Insert(p, row.IgnoredClls[i++]));

			return ret;
		}

		private StrRow creHeader(List<Cul> culs, List<int> ignCols)
		{
			List<int> rl = new List<int>(ignCols);
			rl.Sort();
			StrRow ret = new StrRow(culs.Select(p => p.LngStr).ToList());
			rl.exForEach(p => ret.Clls.Insert(p, ""));

			return ret;
		}

		public override CSVDocAgg Vers(DocSiemensPL d, PrgSinkIF upd)
		{
			int sheet = -1;
			List<StrRow> rows = new List<StrRow>();
			foreach (RowSiemensPL r in d.Rows)
			{
				if (r.key.sheet > sheet)
				{
					rows.Insert(0, creHeader(d.Culs, d.IgnoredCols));
				}

				sheet = r.key.sheet;
				rows.Add(versRow(r, d.IgnoredCols));
			}

			return new CSVDocAgg(new CSVDoc(d.Src.First, rows));
		}
	}
}
