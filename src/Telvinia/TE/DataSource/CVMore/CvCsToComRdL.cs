/*
 * Builds the converter chain for RDL reports: cvRaw reads a stream into an XML aggregate, cvApp
 * turns that into a DocRDL, and cvCom maps DocRDL to and from the shared CommonDoc. The Src flag
 * picks the culture of the pair that is handled. Vers reads that culture's column out of a common
 * document and makes RDL rows. Vice builds a two-column common document with the source text
 * filled in and the target cell left empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CVCSToComRDL : CvCsToComAbs<XROOTAgg,DocRDL>
    {
        public bool Src { get; }
        public CulPair Culs { get; }

        /// <summary>
        /// True selects the source culture of the pair, false the target; the result is passed on
        /// to CVXmlToRDL2.
        /// </summary>
        public Cul TreatCul => Src ? Culs.Src : Culs.Tgt;

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw { get;} 
            = new CvCsToXml(XmlWsEnum.Restore, 
                XMLConf.Std, new List<string>());

        public CVCSToComRDL(CulPair c, bool src) : base(
            FileAggregatorSingleFile.I,
            FileExtEnum.rdl, FmtEnum.rdl)
        {
            Culs = c;
            Src = src;
            // cvCom and cvApp are get-only, so they are set here, and only after Culs and Src,
            // which both converters read.
            cvCom = new CVRDLToCom(Culs, Src);
            cvApp = new CVXmlToRDL2(TreatCul);
        }

        protected override CvIFDoc<XROOTAgg, DocRDL> cvApp { get; } 

        protected override CvIFDoc<DocRDL, CommonDoc> cvCom { get; }
    }

    public class CVRDLToCom : CvIFDoc<DocRDL,CommonDoc>
    {
        public bool Src { get; }
        public CulPair Culs { get; }

        public Cul TreatCul => Src ? Culs.Src: Culs.Tgt;

        public CVRDLToCom(CulPair cp, bool src) {Src = src; Culs = cp; }

        public DocRDL Vers(CommonDoc d, PrgSinkIF ps)
        {
            var cpx = new CulPair(d.Culs[0], d.Culs[1]);
            // Column index of the treated culture, looked up by its IETF language tag.
            var coli = d.getCulMappping()[this.TreatCul.IetfLanguageTag];

            // Select is deferred, so versRow runs when the DocRDL enumerates the rows.
            var rows = d.Rows.Select(p => versRow(p,coli));

            // The culture is taken from the document's own pair: the first entry when Src is true,
            // otherwise the second.
            return new DocRDL(Src? d.Culs[0] : d.Culs[1], d.Src.First, rows);
        }

        RowRDL versRow(CommonRow r, int coli)
        {
            // The stored path goes through PFEscXPSegs.Vers, the reverse of the Vice call in
            // viceRow.
            var xp = PFEscXPSegs.I.Vers(r
                .prps[RowPrpEnum.path]);
            return new RowRDL(xp, 
                r.Clls[coli].txt);
        }

        public CommonDoc Vice(DocRDL d, PrgSinkIF ps, 
            DocHook<DocRDL, CommonDoc> hook = null)
        {
            // Progress is reset to the row count and advanced once per row below.
            ExPrgSinkIF.Reset(ps, d.Rows.Count);

            // Source column first, then target, matching the cell order built in viceRow.
            var csc = new List<CommonCol>() { new CommonCol(this.Culs.Src), new CommonCol(Culs.Tgt) };
            var rsc = new List<CommonRow>();
            foreach (var r in d.Rows)
            {
                var x = viceRow(r);
                rsc.Add(x);
                ExPrgSinkIF.Inc(ps);
            }

            return CommonDoc.fromFmtOther(new DocDic(), d.Src, csc, rsc);
        }

        CommonRow viceRow(RowRDL r)
        {
            var xp = PFEscXPSegs.I.Vice(r.Path);

            var rd = new RowDic(new Dictionary<RowPrpEnum, string>(){
                {RowPrpEnum.path, xp }});

            var cc = new CommonCll(null, r.Txt);
            // The target cell starts with no text.
            var ce = new CommonCll(null,null);

            var cs = new List<CommonCll>() { cc, ce };

            return new CommonRow(rd,cs);

        }
    }

}
