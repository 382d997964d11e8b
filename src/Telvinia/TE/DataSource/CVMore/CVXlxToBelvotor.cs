/*
 * Converts between the first sheet of an xlsx aggregate and a DocBelvotor. Vice skips the header
 * row and reads five columns per row (oName, oType, pName, script, numeric id). It takes the
 * source and target texts from the script's eingabe5 and eingabe6 defines. Vers writes a header
 * and then one row per DocBelvotor row in the same column order.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CVXlxToBelvotor : CvIFDoc<XlxDocAgg, DocBelvotor>
    {
        private readonly CulPair cp;
        /// <summary>
        /// These define numbers are always present as keys in viceRow, with a null value when the
        /// script lacks them.
        /// </summary>
        static readonly int[] defs = new int[] { 5,6 };


        public CVXlxToBelvotor(CulPair cp) { 
            this.cp = cp;
        }

        public DocBelvotor Vice(XlxDocAgg dagg, PrgSinkIF ps, DocHook<XlxDocAgg, DocBelvotor> hook = null)
        {
            var d = dagg.First; 
            var rows = new List<RowBelvotor>(); 
            var header = true; 
            foreach(var r in d.Rows)
            {
                if(header) header = false; 
                else {
                    // Skips column 0 and takes columns 1 to 5, so s[0] is oName and s[4] is the
                    // object id.
                    var s = r.GetRange(1, 5); 
                    var vrow = viceRow(s); 
                    rows.Add(vrow); 
                }
            }
            return new DocBelvotor(cp, d.Src.First, rows); 
        }

        public XlxDocAgg Vers(DocBelvotor d, PrgSinkIF ps)
        {
            var dxlx = new List<XlxRow>();
            int i = 1; 
            // The header names follow the order Vice reads back; row keys start at sheet 0, row 1.
            dxlx.Add(new XlxRow(new XlxKey(0, i++), "oName", "oType", "pName", "Val_Script", "oID"));
            foreach(var r in d.Rows)
            {
                dxlx.Add(new XlxRow(new XlxKey(0, i++), r.oName, r.oType, r.pName, r.script, r.ObjectId.ToString())); 
            }
            return new XlxDocAgg(new XlxDoc("qry_Script", null, d.Src.First, dxlx)); 
        }

        public RowBelvotor viceRow(List<string> s)
        {
            var defs = Sylenor.getDefs( s[3]); 

            var allDefs = new SortedDictionary<int,string>(); 
            foreach(var def in CVXlxToBelvotor.defs) {  allDefs.Add(def, null);  }
            foreach(var def in defs.Keys)  { allDefs[def] = defs[def]; }
            // The id must parse as an integer or Parse throws; re-formatting turns "007" into "7".
            int val = System.Int32.Parse(s[4]); 
            // eingabe7 supplies the image and eingabe1 the doc argument; both are null when
            // absent.
            return new RowBelvotor(val.ToString(), s[0], s[1], s[2], allDefs[5], allDefs[6], allDefs.ContainsKey(7) ? allDefs[7] : null, allDefs.ContainsKey(1) ? allDefs[1] : null, s[3]); 
        }
    }
}
