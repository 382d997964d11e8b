/*
 * Converts a TM backup between its XLSX form and the RawTM model, and projects it onto a
 * CommonDoc. CVCsToComRawTM wires together converters whose types chain: a stream source becomes
 * an XlxDocAgg (CvCsToXlx), the workbook becomes a RawTM and back (CvXlxToRawTM), and the RawTM
 * becomes a CommonDoc (CvRawTMToCom). The three sheets are addressed by index. The sheet order,
 * row numbering and column order written by Vers must therefore stay in step with what Vice reads.
 * The CommonDoc direction is one-way, and turning a common document back into a RawTM throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    /// <summary>
    /// the raw tables of a TM database (RawTM: TM backup/restore, .tebak) as XLSX: sheet Meta (tbl_info), Texts
    /// (tbl_tm_texts) and Entries (tbl_tm_entries), each with a header row; dates in round-trip form
    /// </summary>
    public class CVCsToComRawTM : CvCsToComAbs<XlxDocAgg, RawTM>
    {
        public static readonly CVCsToComRawTM I = new CVCsToComRawTM();
        static readonly CvCsToXlx CsToXlxCv = new CvCsToXlx(false);

        CVCsToComRawTM() : base(FileAggregatorSingleFile.I, FileExtEnum.tebak, FmtEnum.rawTM) { }

        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => CsToXlxCv;
        protected override CvIFDoc<XlxDocAgg, RawTM> cvApp => CvXlxToRawTM.I;
        protected override CvIFDoc<RawTM, CommonDoc> cvCom => CvRawTMToCom.I;
    }

    public class CvXlxToRawTM : CvIFDoc<XlxDocAgg, RawTM>
    {
        public static readonly CvXlxToRawTM I = new CvXlxToRawTM();
        /// <summary>
        /// Sheet indices follow the order of the sheet names that Vers passes to XlxDoc: Meta,
        /// Texts, Entries.
        /// </summary>
        const int shMeta = 0, shTxts = 1, shEnts = 2;

        /// <summary>
        /// The "o" format keeps every tick and the DateTime Kind. RoundtripKind on parsing restores
        /// that Kind, so dates survive a write and a read unchanged.
        /// </summary>
        static string d2s(DateTime d) => d.ToString("o", CultureInfo.InvariantCulture);
        static DateTime s2d(string s) => DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

        public RawTM Vice(XlxDocAgg dagg, PrgSinkIF ps, DocHook<XlxDocAgg, RawTM> hook = null)
        {
            var d = dagg.First;
            // Rows are numbered from 1 and row 1 holds the header (see add in Vers), so row > 1
            // keeps only the data rows of the sheet.
            List<List<string>> rows(int sheet) => d.Rows.Where(p => p.k.sheet == sheet && p.k.row > 1).Select(p => p.getStrList()).ToList();
            // Only the first data row of Meta is read. An empty Meta sheet makes First throw, and
            // int.Parse and DateTime.Parse throw FormatException on malformed cells.
            var m = rows(shMeta).First();
            var meta = new RawTMMeta(int.Parse(m[0]), CulFac.FromIETF(m[1]), s2d(m[2]), s2d(m[3]));
            var txts = rows(shTxts).Select(s => new RawTMTxt(Guid.Parse(s[0]), s[1], CulFac.FromIETF(s[2]))).ToList();
            // Cell positions 0 to 10 follow the Entries header written in Vers. bool.Parse accepts
            // the "True"/"False" that bool.ToString writes, in any letter case.
            var ents = rows(shEnts).Select(s => new RawTMEntry(Guid.Parse(s[0]), Guid.Parse(s[1]), Guid.Parse(s[2]), Guid.Parse(s[3]),
                bool.Parse(s[4]), s[5], s[6].toContentType(), s2d(s[7]), s2d(s[8]), s[9], s[10])).ToList();
            return new RawTM(d.Src.First, meta, txts, ents);
        }

        public XlxDocAgg Vers(RawTM d, PrgSinkIF ps)
        {
            var rows = new List<XlxRow>();
            void add(int sheet, IEnumerable<IEnumerable<string>> lines)
            {
                // Each sheet is numbered anew from 1, so the header is row 1 and the data starts
                // at row 2, which is what the row > 1 filter in Vice expects.
                int i = 1;
                foreach (var l in lines)
                    rows.Add(new XlxRow(new XlxKey(sheet, i++), l));
            }
            add(shMeta, new[] { new[] { "Version", "Language", "CreateDate", "ChangeDate" },
                new[] { d.Meta.Version.ToString(), d.Meta.lng.IetfLanguageTag, d2s(d.Meta.crd), d2s(d.Meta.chd) } });
            add(shTxts, new[] { new[] { "ID", "Text", "Culture" } }
                .Concat(d.Txts.Select(p => new[] { p.ID.ToString(), p.Txt, p.cul.IetfLanguageTag })));
            add(shEnts, new[] { new[] { "ID", "GroupID", "SourceID", "TargetID", "Temporary", "Project", "ContentType", "CreateDate", "ChangeDate", "CreateUser", "ChangeUser" } }
                .Concat(d.Entries.Select(p => new[] { p.ID.ToString(), p.GID.ToString(), p.SID.ToString(), p.TID.ToString(), p.tmp.ToString(), p.prj, p.ct.ToString(),
                    d2s(p.crd), d2s(p.chd), p.cru, p.chu })));
            return new XlxDocAgg(new XlxDoc(new List<string> { "Meta", "Texts", "Entries" }, null, d.Name, rows));
        }
    }

    /// <summary>the texts of a raw TM as a common document: one column per culture, one row per entry (source and target text)</summary>
    public class CvRawTMToCom : CvIFDoc<RawTM, CommonDoc>
    {
        public static readonly CvRawTMToCom I = new CvRawTMToCom();

        public CommonDoc Vice(RawTM d, PrgSinkIF ps, DocHook<RawTM, CommonDoc> hook = null)
        {
            // Texts are keyed by ID for the entries' source and target lookups. A duplicate text
            // ID makes ToDictionary throw, and an entry whose SID or TID has no text makes the
            // indexer throw KeyNotFoundException.
            var txts = d.Txts.ToDictionary(p => p.ID);
            // The columns are the distinct cultures, in order of first appearance among the texts.
            var culs = d.Txts.Select(p => p.cul).Distinct().ToList();
            // A cell gets the source text if the source's culture is the column's, else the target
            // text if the target's culture is, else an empty string. For example, with cultures
            // de, en and fr, an entry from a de text to an en text gives [source, target, ""]. If
            // source and target share a culture, only the source text appears.
            var rows = d.Entries.Select(e => new CommonRow(RowDic.FromRowID(e.ID.ToString()),
                culs.Select(c => new CommonCll(null, txts[e.SID].cul.Equals(c) ? txts[e.SID].Txt : txts[e.TID].cul.Equals(c) ? txts[e.TID].Txt : "")).ToList())).ToList();
            return CommonDoc.fromFmtOther(new DocDic(), d.Src, CommonCol.FromCP(culs), rows);
        }

        public RawTM Vers(CommonDoc d, PrgSinkIF ps)
        {
            throw new NotSupportedException("a raw TM is made from its backup file, not from a common document");
        }
    }
}
