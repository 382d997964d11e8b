/*
 * Maps the list document to a common document, and back. Sheet names and ignored column indices
 * travel as encoded document properties. Each row carries its id, its sheet/row key as text and
 * its ignored cells as encoded row properties. Culture cells become common cells under one column
 * per culture. Vers decodes the same property keys that Vice writes.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
	public class CvSPLToCom : CvDocAbs<DocSiemensPL, CommonDoc>
	{
		public static readonly CvSPLToCom Default = new CvSPLToCom();

		public CvSPLToCom() : base(CvConf.getToCommon(FmtEnum.common))
		{ }

		public override CommonDoc Vice(DocSiemensPL d, PrgSinkIF ps, DocHook<DocSiemensPL, CommonDoc> hook = null)
		{
			DocDic prps = new DocDic
			{
				{ DocPrpEnum.sheetnames, PFEscProps.I.EncodeList(d.Sheetnames) },
				{ DocPrpEnum.ignColInds, PFEscProps.I.EncodeList(d.IgnoredCols) }
			};

			List<CommonRow> rows = d.Rows.Select(p => viceRow(p)).ToList();
			List<CommonCol> cols = d.Culs.Select(p=>new CommonCol(null,p)).ToList();
			return CommonDoc.fromFmtOther(prps, d.Src, cols, rows);
		}

		private CommonRow viceRow(RowSiemensPL r)
		{
			RowDic prps = new RowDic
			{
				{ RowPrpEnum.rowid, r.id },
				{ RowPrpEnum.sheetrow, r.key.ToString() },
				{ RowPrpEnum.ignoredCols, PFEscProps.I.EncodeList(r.IgnoredClls) }
			};

			List<CommonCll> clls = r.CultureClls.Select(p => new CommonCll(null, p)).ToList();
			return new CommonRow(prps, clls);
		}

		public override DocSiemensPL Vers(CommonDoc d, PrgSinkIF ps)
		{
			List<RowSiemensPL> rows = d.Rows.Select(p => versRow(p)).ToList();
			return new DocSiemensPL(
				PFEscProps.I.DecodeListInt(d.prps[DocPrpEnum.ignColInds], false),
					d.Culs,
					PFEscProps.I.DecodeListStr(d.prps[DocPrpEnum.sheetnames], true),
				d.Src.First,
				rows);
		}

		private RowSiemensPL versRow(CommonRow r)
		{
			// The key is parsed back from the text that Vice produced with ToString.
			return new RowSiemensPL(
					PFEscProps.I.DecodeListStr(r.prps[RowPrpEnum.ignoredCols], true),
					r.prps[RowPrpEnum.rowid],
					new XlxKey(r.prps[RowPrpEnum.sheetrow]),
					r.Clls.Select(p => p.txt).ToList()
					);
		}
	}
}
