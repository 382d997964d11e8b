/*
 * Maps optima split rows to common rows and back. Each piece keeps its key and separator as row
 * properties and its source and target texts as two cells. The sheet names travel as one encoded
 * document property.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CvOptToCom : CvDocAbs<OptDoc, CommonDoc>
    {
        private readonly CulPair cp;

        public CvOptToCom(CulPair cp) : base(CvConf.getToCommon(FmtEnum.optima)) {
            this.cp = cp;
        }

        public OptSplitRow VersRow(CommonRow r) {
            var key = new OptKey(r.prps[RowPrpEnum.rowid]);
            var sep = r.prps[RowPrpEnum.Separator];
            return new OptSplitRow(key, sep, r.Clls[0].txt, r.Clls[1].txt);
        }

        public CommonRow ViceRow(OptSplitRow r) {
            var prp = new RowDic();
            // The key is stored as a string and rebuilt by OptKey(string) in VersRow, so both must
            // use the same format.
            prp.Add(RowPrpEnum.rowid, r.key.ToString());
            prp.Add(RowPrpEnum.Separator, r.Sep);
            return new CommonRow(prp, r.culclls.Select(p => new CommonCll(null, p)).ToList());
        }

        public override CommonDoc Vice(OptDoc d, PrgSinkIF upd, DocHook<OptDoc, CommonDoc> hook = null)
        {
            var rows = new List<CommonRow>();
            foreach(var r in d.Rows) { rows.Add(ViceRow(r)); }
            var cols = new CommonHead();
            // Columns are fixed as source then target, matching Clls[0] and Clls[1] in VersRow.
            cols.Add(cp.Src);
            cols.Add(cp.Tgt);
            // The sheet names are packed into one string here and unpacked with DecodeListStr in
            // Vers.
            var sheets = PFEscProps.I.EncodeList(d.Sheetnames);

            var prp = new DocDic();
            prp.Add(DocPrpEnum.sheetnames, sheets);
            return CommonDoc.fromFmtOther(prp, d.Src, cols.Clls, rows);
        }

        public override OptDoc Vers(CommonDoc d, PrgSinkIF upd)
        {
            var sheets = d.Rows.Select(p => VersRow(p)).ToList();
            var sheetnames = PFEscProps.I.DecodeListStr(d.prps[DocPrpEnum.sheetnames], true);
            return new OptDoc(sheetnames, d.Src.First, sheets);
        }
    }
}
