/*
 * Maps the grouped workbook document to the common document and back. Sheet names travel as one
 * encoded document property, the header cultures become columns, and each row's key text is stored
 * as its row id beside its cell texts.
 */
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CvXlxGrpToCom : CvDocAbs<DocXlxGrp, CommonDoc> {
        public CvXlxGrpToCom() : base(CvConf.getToCommon(FmtEnum.xlxgrp)) { }

        public override CommonDoc Vice(DocXlxGrp d, PrgSinkIF ps, DocHook<DocXlxGrp, CommonDoc> hook = null) {
            DocDic dd = new DocDic();
            dd.Add(DocPrpEnum.sheetnames, PFEscProps.I.EncodeList(d.SheeetNames));

            var rows = d.Rows.Select(p => viceRow(p)).ToList();
            var cols = d.Head.Select(p=>new CommonCol(null,p)).ToList();
            return CommonDoc.fromFmtOther(dd, d.Src, cols, rows);
        }
        private CommonRow viceRow(RowDocXlx r) {
            RowDic d = new RowDic();
            d.Add(RowPrpEnum.rowid, r.id);
            var clls = r.culclls.Select(p => new CommonCll(null, p)).ToList();
            return new CommonRow(d, clls);
        }
        public override DocXlxGrp Vers(CommonDoc d, PrgSinkIF ps) {
            var rows = d.Rows.Select(p => versRow(p)).ToList();
            // The column count is set to int.MinValue here rather than read from the common
            // document.
            return new DocXlxGrp( int.MinValue, d.Culs, d.Src.First, PFEscProps.I.DecodeListStr(d.prps[DocPrpEnum.sheetnames], true), rows);
        }

        private RowDocXlx versRow(CommonRow r) {
            // Trim removes colons at both ends of the stored id before it is parsed back into a
            // key.
            var rowKey = new XlxKey(r.prps[RowPrpEnum.rowid].Trim(':'));
            var cellTexts = r.Clls.Select(p => p.txt).ToList();
            return new RowDocXlx(rowKey, cellTexts);
        }
    }
}
