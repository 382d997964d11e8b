/*
 * Converts an Intouch document to the common cache document and back. Vice turns each IntRow into
 * a two-cell CommonRow, source then target, with context and phrase ID as row properties. It
 * stores the array attributes and the optional header as escaped document properties, and builds
 * two columns whose cultures come from language IDs. Vers reverses each step using the same keys
 * and positions.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.TE.DataSource.IntouchXml
{
    internal class CvIntToCom : CvDocAbs<IntDoc, CommonDoc>
    {
        /// <summary>
        /// Both Intouch formats share the intouchxmlwin common-format configuration.
        /// </summary>
        private CvIntToCom()
          : base(CvConf.getToCommon(FmtEnum.intouchxmlwin))
        {
        }

        private CllDic viceCllAtts(IntCll c)
        {
            CllDic cllDic = new CllDic();
            // The language ID is stored as decimal text, so 1033 becomes "1033", and VersCell
            // parses it back with int.Parse.
            cllDic.Add(CllPrpEnum.cul, c.langid.ToString());
            // Cells without a font, such as alarm cells, get no fnt entry, so VersCell restores
            // them with a null font.
            if (c.font != null)
            {
                cllDic.Add(CllPrpEnum.fnt, c.font.ToString());
            }

            return cllDic;
        }

        private RowDic viceRowAtts(IntRow intr)
        {
            RowDic rowDic = new RowDic();
            rowDic.Add(RowPrpEnum.ctx, intr.Context);
            rowDic.Add(RowPrpEnum.rowid, intr.PhraseID);
            return rowDic;
        }

        private CommonCll ViceCell(IntCll cll)
        {
            return new CommonCll(this.viceCllAtts(cll), cll.text);
        }

        private IntCll VersCell(CommonCll cll)
        {
            // Needs a numeric cul entry; if it is missing or not a number, VersCell throws.
            return new IntCll(cll.txt, cll.prps.ContainsKey(CllPrpEnum.fnt) ? new FontSimpleEx(cll.prps[CllPrpEnum.fnt]) : (FontSimpleEx)null, int.Parse(cll.prps[CllPrpEnum.cul]));
        }

        private CommonRow viceRow(IntRow intr)
        {
            // Cell order is fixed: index 0 is the source and index 1 the target, and VersRow
            // relies on this.
            return new CommonRow(this.viceRowAtts(intr), new List<CommonCll>()
      {
        this.ViceCell(intr.src),
        this.ViceCell(intr.tgt)
      });
        }

        private IntRow VersRow(CommonRow d)
        {
            return new IntRow(this.VersCell(d.Clls[0]), this.VersCell(d.Clls[1]), d.prps[RowPrpEnum.ctx], d.prps[RowPrpEnum.rowid]);
        }

        public override CommonDoc Vice(IntDoc d, PrgSinkIF ps, DocHook<IntDoc, CommonDoc> hook = null)
        {
            ps.Reset("Converting Intouch Rows to Cache ", d.Rows.Count);
            List<CommonRow> rows = d.Rows.Select(p => this.viceRow(p)).ToList();
            ps.Reset("Decoding Intouch Props...", d.Rows.Count);
            // The array element's attributes travel as a single escaped string under aop, which
            // Vers decodes back into a dictionary.
            string encDicStr = PFEscProps.I.EncodeDicStr((IDictionary<string, string>)d.aopPrps);
            DocDic docPrps = new DocDic();
            docPrps.Add(DocPrpEnum.aop, encDicStr);
            ps.Reset("Converting Intouch Header...", d.Rows.Count);
            if (d.Head != null)
            {
                // The header list order is PhraseID then Context; Vers reads them back as
                // headParts[0] and headParts[1].
                string encList = PFEscProps.I.EncodeList((IEnumerable<string>)new List<string>()
        {
          d.Head.PhraseID.ToString(),
          d.Head.Context.ToString()
        });
                docPrps.Add(DocPrpEnum.head, encList);
            }

            List<CommonCol> cols;
            if (d.Head != null)
            {
                cols = new List<CommonCol>();
                // Column culture comes from the first row's language ID, falling back to the
                // header cell's own ID when there are no rows.
                cols.Add(new CommonCol(this.ViceCell(d.Head.src), CulFac.FromLCID(d.Rows.Count > 0 ? d.Rows.First<IntRow>().src.langid : d.Head.src.langid, false)));
                cols.Add(new CommonCol(this.ViceCell(d.Head.tgt), CulFac.FromLCID(d.Rows.Count > 0 ? d.Rows.First<IntRow>().tgt.langid : d.Head.tgt.langid, false)));
            }
            else
            {
                cols = new List<CommonCol>();
                // Without a header, the columns have no header cell and need at least one row,
                // since First throws on an empty list.
                cols.Add(new CommonCol((CommonCll)null, CulFac.FromLCID(d.Rows.First<IntRow>().src.langid, false)));
                cols.Add(new CommonCol((CommonCll)null, CulFac.FromLCID(d.Rows.First<IntRow>().tgt.langid, false)));
            }

            return CommonDoc.fromFmtOther(docPrps, d.Src, cols, rows);
        }

        public override IntDoc Vers(CommonDoc d, PrgSinkIF ps)
        {
            ps.Reset("Converting Cache to Intouch ", d.Rows.Count);
            List<IntRow> rows = d.Rows.Select<CommonRow, IntRow>(p =>
            {
                ps.Inc();
                // Cancellation is checked after each increment, so ps.Index names the row being
                // converted.
                if (ps.CancellationPending)
                {
                    this.ThrowCancelVers(d.Src.First, ps.Index);
                }

                return this.VersRow(p);
            }).ToList<IntRow>();
            ps.Reset("Encoding Intouch Props...", d.Rows.Count);
            IntRowHead head = null;
            if (d.prps.ContainsKey(DocPrpEnum.head))
            {
                List<string> headParts = PFEscProps.I.DecodeListStr(d[DocPrpEnum.head], true);
                // The header cells come from the column header cells; the decoded list supplies
                // only PhraseID and Context.
                head = new IntRowHead(this.VersCell(d.Head.Clls[0].cll), this.VersCell(d.Head.Clls[1].cll), headParts[1], headParts[0]);
            }

            // Requires an aop property, which Vice always writes.
            Dictionary<string, string> aopPrps = PFEscProps.I.DecodeDicStr(d[DocPrpEnum.aop]);
            return new IntDoc(d.Src.First, aopPrps, head, rows);
        }

        public static readonly CvIntToCom I = new CvIntToCom();
    }
}
