/*
 * Converts between a LokDoc and the generic CommonDoc. Each LokRow becomes a CommonRow whose path
 * property holds the encoded path segments and whose cells are the row's texts, each tagged with
 * its file key in the fil property. The columns are one culture column per LokDoc culture. Vers
 * decodes the path property back into a Pth with the '/' separator and rebuilds each row from its
 * cells.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class CvLokToCom : CvDocAbs<LokDoc, CommonDoc>
    {
        public static readonly CvLokToCom I = new CvLokToCom();
        
        public CvLokToCom() : base(CvConf.getToCommon(FmtEnum.lokalise))
        {
        }

        public override CommonDoc Vice(LokDoc d, Telvinia.Component.PrgSinkIF ps, DocHook<LokDoc, CommonDoc> hook = null)
        {
            List<CommonRow> comRows = d.Rows.Select(p => viceRow(p)).ToList();
            DocDic rs = new DocDic();
            var culCells = d.culs.Select(p => new CommonCol(null, p)).ToList();
            // The document property dictionary is passed empty, and the source data is taken from
            // the LokDoc as it is.
            return CommonDoc.fromFmtOther(rs, d.Src, CommonCol.FromCP(d.culs), comRows);
        }

        public override LokDoc Vers(CommonDoc d, Telvinia.Component.PrgSinkIF ps)
        {
            LokDoc doc = new LokDoc(d.Src.Lead, d.Culs);
            foreach(var r in d.Rows)
            {
                // The segments encoded by viceRow are decoded here, so the path survives a round
                // trip as a list of segments rather than a joined string.
                Pth path = new Pth(CvJsonToLok.SEP,
                    PFEscProps.I.DecodeListStr(r.prps[RowPrpEnum.path], true));
                LokRow l = this.versRow(r, path);
                doc.Rows.Add(l);
            }

            return doc;
        }

        private CommonRow viceRow(LokRow r)
        {
            List<CommonCll> cs = new List<CommonCll>();
            cs = r.FileToClls.Select(p => viceCll(p)).ToList();
            return new CommonRow(new RowDic {{RowPrpEnum.path, PFEscProps.I.EncodeList(r.Pth.segs)}}, cs);
        }

        private LokRow versRow(CommonRow comr, Pth pth)
        {
            return new LokRow(comr.Clls.Select(p => this.versCll(p)), pth);
        }

        private CommonCll viceCll(KeyValuePair<string, string> cll)
        {
            return new CommonCll(new CllDic {{CllPrpEnum.fil, cll.Key}}, cll.Value);
        }
        
        private KeyValuePair<string, string> versCll(CommonCll comc)
        {
            // The file key comes from each cell's fil property and not from the cell's position,
            // so the order of the cells does not decide which file a text belongs to.
            string k = comc.prps[CllPrpEnum.fil];
            return new KeyValuePair<string, string>(k, comc.txt);
        }
    }
}
