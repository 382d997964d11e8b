/*
 * Converts a list of translation units between a one-sheet XLSX table and the TUList model, and
 * between TUList and CommonDoc. CVCsToComTUList chains a stream-to-workbook converter,
 * CvXlxToTUList and CvTUListToCom by their types. In both tables the culture columns are the
 * distinct cultures of all units in order of first appearance, and a unit lacking a culture gets
 * an empty cell. Reading back adds a variant for every culture column, so such a cell returns as a
 * variant with empty text. The CommonDoc direction keeps only IDs and texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    /// <summary>a TUList as XLSX: one sheet, header ID, ContentType, Temporary and the cultures (IETF), one row per TU</summary>
    public class CVCsToComTUList : CvCsToComAbs<XlxDocAgg, TUList>
    {
        public static readonly CVCsToComTUList I = new CVCsToComTUList();
        static readonly CvCsToXlx CsToXlxCv = new CvCsToXlx(false);

        CVCsToComTUList() : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.tulist) { }

        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => CsToXlxCv;
        protected override CvIFDoc<XlxDocAgg, TUList> cvApp => CvXlxToTUList.I;
        protected override CvIFDoc<TUList, CommonDoc> cvCom => CvTUListToCom.I;
    }

    public class CvXlxToTUList : CvIFDoc<XlxDocAgg, TUList>
    {
        public static readonly CvXlxToTUList I = new CvXlxToTUList();
        /// <summary>
        /// ID, ContentType and Temporary come before the culture columns.
        /// </summary>
        const int fixedCols = 3;

        public TUList Vice(XlxDocAgg dagg, PrgSinkIF ps, DocHook<XlxDocAgg, TUList> hook = null)
        {
            var d = dagg.First;
            // The first row is the header, and each of its cells after the fixed columns is read
            // as an IETF tag.
            var culs = d.Rows[0].getStrList().Skip(fixedCols).Select(p => CulFac.FromIETF(p, false)).ToList();
            var tus = new List<TUIF>();
            foreach (var r in d.Rows.Skip(1))
            {
                // Cells 0 to 2 hold the unit's GUID, content type and temporary flag. Guid.Parse
                // and bool.Parse throw on anything else.
                var s = r.getStrList();
                var ct = s[1].toContentType();
                TUIF tu = new TUTMX(Guid.Parse(s[0]), ct, bool.Parse(s[2]));
                // The text of culture i sits at column fixedCols + i. Dates are left at their
                // default and the other metadata at null.
                for (int i = 0; i < culs.Count; i++)
                    tu.Add(culs[i], TUV.FromPG(ct, s[fixedCols + i], default(DateTime), null, default(DateTime), null, null));
                tus.Add(tu);
            }
            return new TUList(d.Src.First, tus);
        }

        public XlxDocAgg Vers(TUList d, PrgSinkIF ps)
        {
            // For example, units with de, en and en, fr give the columns de, en, fr.
            var culs = d.Rows.SelectMany(p => p.Culs).Distinct().ToList();
            // The header goes in row 1 of sheet 0, and data rows are numbered from 2 as each unit
            // is added.
            var rows = new List<XlxRow> { new XlxRow(new XlxKey(0, 1), new[] { "ID", "ContentType", "Temporary" }.Concat(culs.Select(p => p.IetfLanguageTag))) };
            int i = 2;
            foreach (var tu in d.Rows)
                rows.Add(new XlxRow(new XlxKey(0, i++), new[] { tu.tuid.ToString(), tu.ct.ToString(), tu.tmp.ToString() }
                    .Concat(culs.Select(c => tu.hasCul(c) ? tu[c].txt : ""))));
            return new XlxDocAgg(new XlxDoc("TUs", null, d.Src.First, rows));
        }
    }

    public class CvTUListToCom : CvIFDoc<TUList, CommonDoc>
    {
        public static readonly CvTUListToCom I = new CvTUListToCom();

        public CommonDoc Vice(TUList d, PrgSinkIF ps, DocHook<TUList, CommonDoc> hook = null)
        {
            var culs = d.Rows.SelectMany(p => p.Culs).Distinct().ToList();
            var rows = d.Rows.Select(tu => new CommonRow(RowDic.FromRowID(tu.tuid.ToString()),
                culs.Select(c => new CommonCll(null, tu.hasCul(c) ? tu[c].txt : "")).ToList())).ToList();
            return CommonDoc.fromFmtOther(new DocDic(), d.Src, CommonCol.FromCP(culs), rows);
        }

        public TUList Vers(CommonDoc d, PrgSinkIF ps)
        {
            var tus = new List<TUIF>();
            foreach (var r in d.Rows)
            {
                // The row ID must parse as a GUID, as Vice writes it from tuid. Content type and
                // temporary flag are not carried in the common document, so they are fixed here to
                // Text and false.
                TUIF tu = new TUTMX(Guid.Parse(r.prps[RowPrpEnum.rowid]), TEContentType.Text, false);
                // Cell i belongs to culture column i, matching the column order that Vice builds.
                for (int i = 0; i < d.Culs.Count; i++)
                    tu.Add(d.Culs[i], TUV.FromPG(TEContentType.Text, r.Clls[i].txt, default(DateTime), null, default(DateTime), null, null));
                tus.Add(tu);
            }
            return new TUList(d.Src.First, tus);
        }
    }
}
