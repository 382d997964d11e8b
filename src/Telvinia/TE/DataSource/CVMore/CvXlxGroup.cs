/*
 * Converts between a workbook aggregate keyed by file name and one flat grouped document whose
 * rows keep only selected columns. Vice applies every sheet-to-column format to every file and
 * joins the rows into one list. Vers rebuilds a single workbook, putting each row's key text in
 * front of its cells and adding header rows of culture tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CvXlxGroup : CvDocAbs<XlxDocAgg, DocXlxGrp> {
        private readonly SheetToColFlat[] fmts;
        private readonly int colcnt;
        private readonly List<Cul> culs;

        public CvXlxGroup(int colcnt, List<Cul> culs, SheetToColFlat[] fmts) : base(new CvConf(FileExtEnum.xlsx, FmtEnum.xlxgrp)) {
            this.fmts = fmts;
            this.culs = culs;
            this.colcnt = colcnt;
        }

        public override DocXlxGrp Vice(XlxDocAgg ds, PrgSinkIF upd, DocHook<XlxDocAgg, DocXlxGrp> hook = null) {
            var rv = new List<RowDocXlx>();
            foreach (var fn in ds.Keys)
                foreach (var f in fmts)
                    rv.AddRange(viceFmt(fn, ds[fn], f));
            // Source name and sheet names come from the first workbook only, even when several
            // files were read.
            return new DocXlxGrp(colcnt, culs, ds.First.Src.First, ds.First.sheetnames, rv);
        }

        private List<RowDocXlx> viceFmt(String fn, XlxDoc d, SheetToColFlat f) {
            var rv = new List<RowDocXlx>();
            foreach (var sheet in f.sheets) {
                var rows = d.Rows.Where(p => p.k.sheet == sheet).ToList();
                // Starting at index 1 drops the first row listed for each sheet, and the rowIgn
                // test also drops low row numbers: with rowIgn 3, rows numbered 1 to 3 are
                // skipped.
                for (var ii = 1; ii < rows.Count; ii++) {
                    if (rows[ii].k.row > f.rowIgn)
                        rv.Add(viceRow(fn, rows[ii], f[sheet]));
                }
            }
            return rv;
        }

        public RowDocXlx viceRow(String fn, XlxRow row, IEnumerable<int> cols)
            => new RowDocXlx(row.k, cols.Select(p => row.getStr(p)).ToArray());

        public XlxRow versRow(RowDocXlx row) {
            var rv = new XlxRow(row.key, row.culclls);
            rv.InsertFront(row.key.ToString());
            return rv;
        }

        private XlxRow creHeader(int sheet, List<Cul> culs) {
            var rv = new XlxRow(new XlxKey(sheet, 1), culs.Select(p => p.IetfLanguageTag));
            rv.InsertFront("Ignore");
            return rv;
        }

        public override XlxDocAgg Vers(DocXlxGrp d, PrgSinkIF upd) {
            var iv = -1;
            var rv = new List<XlxRow>();
            foreach (var row in d.Rows) {
                // A header goes in at list position 0 only when the sheet number rises above every
                // number seen so far, so rows must arrive sorted by sheet to get one header per
                // sheet.
                if (row.key.sheet > iv)
                    rv.Insert(0, creHeader(iv = row.key.sheet, d.Head));
                rv.Add(versRow(row));
            }
            return new XlxDocAgg(new XlxDoc(d.SheeetNames, null, d.Src.First, rv));
        }
    }
}
