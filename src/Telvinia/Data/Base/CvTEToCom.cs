/*
 * Converts between the TE document layout and the common document model, in both directions. In TE
 * form every row starts with an encoded property string, followed by cells stored as text/property
 * pairs. The first row carries the column cultures as IETF tags in that same pair layout. The
 * second row carries the document properties and the head cells. Property strings are encoded and
 * decoded through PFEscProps.
 */
#pragma warning disable CS1587
#pragma warning disable CS1572
namespace Telvinia.Data.Base {

    using System.Collections.Generic;
    using System.Linq;
    using Telvinia.Component;

    public class CvTEToCom : CvDocAbs<TEDoc, CommonDoc> {
        public static readonly CvTEToCom I = new CvTEToCom();

        private CvTEToCom() : base(CvConf.getToCommon(FmtEnum.te)) {}

        /// <summary>
        /// Pairs the head cells read from the second row with the cultures read from the first row,
        /// index by index. Both rows are read from position 1 in steps of two, so after the leading
        /// cell each must hold whole pairs, and the first row needs no more pairs than the second.
        /// Example: second row [p, "Term", ""] and first row [Ignore, "de-DE", Ignore] give one
        /// column with text "Term" and culture de-DE.
        /// </summary>
        public List<CommonCol> ViceCols(StrRow meta, StrRow raw) {
            var rcp = 1;
            var row = new List<CommonCll>();
            while (rcp < raw.Clls.Count) {
                var txt = raw.Clls[rcp++];
                var prps = raw.Clls[rcp++];
                row.Add(new CommonCll(new CllDic(VicePrps<CllPrpEnum>(prps)), txt));
            }
            rcp = 1;
            var i = 0;
            var ret = new List<CommonCol>();
            while (rcp < meta.Clls.Count)      {
                var c = meta.Clls[rcp++];
                var p = meta.Clls[rcp++];
                ret.Add(new CommonCol(row[i], CulFac.FromIETF(c, false)));
                i++;
            }
            return ret;
        }

        public string VersPrps<T>(IDictionary<T, string> all) where T: struct =>
                       PFEscProps.I.EncodeDic(all);

        public Dictionary<T, string> VicePrps<T>(string all) where T: struct =>
                              PFEscProps.I.DecodeDic<T>(all);

        /// <summary>
        /// Cell 0 becomes the row properties and the rest is read as text/property pairs, so
        /// [props, "a", "", "b", ""] yields two cells.
        /// </summary>
        public CommonRow ViceRow(StrRow row) {
            var rcp = 1;
            var cll = new List<CommonCll>();
            var prp = new RowDic(this.VicePrps<RowPrpEnum>(row.Clls[0]));
            while (rcp < row.Clls.Count) {
                var txt = row.Clls[rcp++];
                var prps = row.Clls[rcp++];
                cll.Add(new CommonCll(new CllDic(this.VicePrps<CllPrpEnum>(prps)), txt));
            }
            return new CommonRow(prp, cll);
        }

        /// <summary>
        /// Inverse of ViceRow. A null cell is written as empty text with null properties, so the
        /// later cells keep their pair positions.
        /// </summary>
        public StrRow VersRow(CommonRow row) {
            var ls = new List<string>() { this.VersPrps(row.prps) };
            foreach (var p in row.Clls) {
                ls.Add(p == null ? "" : p.txt);
                ls.Add(p == null ? null : this.VersPrps(p.prps));
            }
            return new StrRow(ls);
        }

        public List<CommonRow> ViceRows(List<StrRow> rows) =>
                               rows.Select(p => this.ViceRow(p)).ToList();

        public List<StrRow> VersRows(List<CommonRow> rows) =>
                              rows.Select(p => this.VersRow(p)).ToList();

        /// <summary>
        /// Decodes the document properties from the second row's first cell, takes every data row
        /// as it is, and builds the columns from the two header rows. The src entry is dropped from
        /// the decoded properties before they reach the common document, and the source is passed
        /// separately as doc.Src.
        /// </summary>
        public override CommonDoc Vice(TEDoc doc, PrgSinkIF ps, DocHook<TEDoc, CommonDoc> hook = null) {
            var first = doc.First;
            var second = doc.Second;
            var prpsDoc = new DocDic(this.VicePrps<DocPrpEnum>(second.Clls[0]));
            var it = 0;
            #region normal rows
            var rows = new List<StrRow>(doc.Rows.GetRange(it, doc.Rows.Count - it));
            #endregion
            var name = prpsDoc[DocPrpEnum.src]
                               .Split('|')[0].Split(',');
            prpsDoc.Remove(DocPrpEnum.src);
            return CommonDoc.fromFmtTE(prpsDoc, doc.Src, this.ViceCols(first, second), this.ViceRows(rows));
        }

        public override TEDoc Vers(CommonDoc d, PrgSinkIF ps) {
            // Writes each column's culture tag followed by a placeholder, so the first row keeps
            // the pair layout that ViceCols reads.
            var firstCells = new List<string>() { "Ignore" };
            foreach (var p in d.Head.Clls) {
                firstCells.Add(p.Cul.IetfLanguageTag);
                firstCells.Add("Ignore");
            }
            var firstRow = new StrRow(firstCells);
            // Copies the document properties, or an empty set if they are null, and adds the
            // source text under src. Because the initializer uses Add, the copied properties must
            // not already hold src, or the key collision throws.
            var pd = new SortedDictionary<DocPrpEnum, string>(d.prps ?? new SortedDictionary<DocPrpEnum, string>()){
                { DocPrpEnum.src, d.Src.ToString()}
            };
            var secondCells = new List<string>() { this.VersPrps(pd) };
            foreach (var p in d.Head.Clls) {
                // A missing head cell still takes two empty slots so the later columns stay
                // aligned.
                if (p.cll == null) {
                    secondCells.Add("");
                    secondCells.Add("");
                }
                else {
                    secondCells.Add(p.cll.txt);
                    secondCells.Add(this.VersPrps(p.cll.prps));
                }
            }
            var secondRow = new StrRow(secondCells);
            var rows = this.VersRows(d.Rows);
            return new TEDoc(d.Src, firstRow, secondRow, rows);
        }
    }
}
