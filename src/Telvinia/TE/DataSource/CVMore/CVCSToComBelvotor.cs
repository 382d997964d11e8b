/*
 * Builds the three-stage conversion chain for NV_Z9 xlsx files: stream to spreadsheet, spreadsheet
 * to DocBelvotor, and DocBelvotor to CommonDoc. CVBelvotorToCom maps each row's identity and
 * script fields into row properties and its source and target texts into two cells. Its Vers goes
 * the other way and writes an edited target text back into the script's eingabe6 define.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CVCSToComBelvotor : CvCsToComAbs<XlxDocAgg, DocBelvotor>
    {
        private readonly CulPair cp;
        /// <summary>
        /// These converters are static and shared by every instance; the spreadsheet-to-row
        /// converter is created per instance because it holds the culture pair.
        /// </summary>
        public static CvCsToXlx CsToXlxCv = new CvCsToXlx(false);
        public static CVBelvotorToCom BelvotorToComCv = new CVBelvotorToCom();
        public  CVXlxToBelvotor XlxToBelvotorCv; 

        public  CVCSToComBelvotor(CulPair cp ) : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.NV_Z9) { 
            this.cp = cp;
            XlxToBelvotorCv = new CVXlxToBelvotor(this.cp);
        }

        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => CsToXlxCv ;
        protected override CvIFDoc<XlxDocAgg, DocBelvotor> cvApp => XlxToBelvotorCv ;
        protected override CvIFDoc<DocBelvotor, CommonDoc> cvCom => BelvotorToComCv;
    }
    public class CVBelvotorToCom : CvIFDoc<DocBelvotor, CommonDoc>
    {

        public CommonDoc Vice(DocBelvotor d, PrgSinkIF ps, DocHook<DocBelvotor, CommonDoc> hook = null)
        {
            var cCols = new List<CommonCol>(
                d.Cultures.asList.Select(p => new CommonCol(new CommonCll(null, p.IetfLanguageTag), p) ) );
            var cRows = new List<CommonRow>();
            foreach(var r in d.Rows)
            {
                cRows.Add(viceRow(r) ); 
            }
            return CommonDoc.fromFmtOther(new DocDic(), d.Src, cCols, cRows);
        }

        public DocBelvotor Vers(CommonDoc d, PrgSinkIF ps)
        {
            var dbdRows = new List<RowBelvotor>(); 
            foreach(var r in d.Rows)
            {
                dbdRows.Add(versRow(r)); 
            }
            // d.Culs needs at least two entries: index 0 becomes the source culture and index 1
            // the target.
            return new DocBelvotor(new CulPair(d.Culs[0], d.Culs[1]), d.Src.First, dbdRows);
        }

        private CommonRow viceRow(RowBelvotor r) 
        {
            var rowprps = new SortedDictionary<RowPrpEnum, string>(){ {RowPrpEnum.script, r.script}, {RowPrpEnum.oID, r.ObjectId},
                {RowPrpEnum.oTyp, r.oType}, {RowPrpEnum.oName, r.oName}, {RowPrpEnum.pName, r.pName} };
            // The image property is added only when present, which is why versRow checks
            // ContainsKey before reading it.
            if(r.Image != null) rowprps.Add(RowPrpEnum.image,  r.Image);

            return new CommonRow(new RowDic(rowprps), r.CultureCells.Select(p => new CommonCll(null, p)).ToList());
        }

        private RowBelvotor versRow(CommonRow r)
        {
            var script = r.prps[RowPrpEnum.script];
            var defs = Sylenor.getDefs( script);    
            // Rejects the row with a NullReferenceException (throw null) when the script's
            // eingabe5 value is non-empty and differs from cell 0, so the source text cannot be
            // edited through this path.
            if( defs.ContainsKey(5) && defs[5].exIsNotNullOrEmpty() && defs[5] != r.Clls[0].txt) throw null; 

            var eingabe6 = "#define eingabe6 \"";
            if(defs.ContainsKey(6) )
            {
                // Replaces the define's prefix plus old value and keeps the closing quote. For
                // example, `#define eingabe6 "Pumpe "` with cell 1 "Pump" becomes `#define
                // eingabe6 "Pump"`. Only the single-space spelling matches.
                script = script.Replace(eingabe6 + defs[6], eingabe6 + r.Clls[1].txt) ;
            }
            // Re-parses the rewritten script. A non-empty target must now equal the eingabe6
            // value; if there is no eingabe6 define, the indexer throws.
            if( !(r.Clls[1].txt.exIsNullOrEmpty() || Sylenor.getDefs(script)[6] == r.Clls[1].txt ))
            {
                throw null; 
            }
            var RowBelvotor = new RowBelvotor(r.prps[RowPrpEnum.oID], r.prps[RowPrpEnum.oName], r.prps[RowPrpEnum.oTyp], r.prps[RowPrpEnum.pName],
                r.Clls[0].txt, r.Clls[1].txt, r.prps.ContainsKey(RowPrpEnum.image) ? r.prps[RowPrpEnum.image] : null,  null , script);
            return RowBelvotor;
        }
    }
}
