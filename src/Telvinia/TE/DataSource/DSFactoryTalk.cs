/*
 * Reads and writes FactoryTalk translation sheets stored as XLSX. Data starts at sheet row 2, and
 * the sheet has two culture columns whose position depends on whether the header has a REF column.
 * Open loads the workbook and works out the culture columns from header row 1. The base class then
 * passes each row's cells to loadRow and each changed row to saveRow. saveRow writes into the
 * in-memory sheet, and SaveTranslations then stores the workbook and reloads it.
 */
using System;
using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Spreadsheet;
using Telvinia.Str;
using System.Linq;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class DSFactoryTalk : DSXLX<SpreadsheetXML>
    {
        public const int COL1 = 5;
        public DSFactoryTalk(string fn) : base(fn, null, ApplicationType.FacTalk, FileType.XLSX, int.MinValue, false, false, false, false) { FirstLine = 2; }

        public override bool Open(PrgSinkIF ps)
        {
            base.Open(ps);

            try
            {
                // The workbook must be set before GetCultures runs, because GetCultures reads
                // header cells through sheet0.
                setWB(new SpreadsheetXML(fss.WorkFS));
                cols = GetCultures();
            }
            catch (Exception ex)
            {
                throw new DataSourceException("Error opening xlsx file", ex);
            }

            return true;

        }
        /// <summary>
        /// The header cell at row 1, column COL1 decides which column layout is used.
        /// </summary>
        public bool hasRefs { get { return sheet0.GetValue(1, COL1).Equals("REF"); } }
        /// <summary>
        /// For example, with "REF" in row 1, column 5, the cultures sit in columns 6 and 8;
        /// otherwise they sit in columns 5 and 6.
        /// </summary>
        private (int, int) ColInds { get { return hasRefs ? (COL1 + 1, COL1 + 3) : (COL1, COL1 + 1); } }

        protected override DSColIndices GetCultures()
        {

            var culsl = new List<CulIndTxt>() {
             new CulIndTxt(sheet0.GetValue(1, ColInds.Item1), ColInds.Item1),
             new CulIndTxt(sheet0.GetValue(1, ColInds.Item2), ColInds.Item2)
           };

            ExtDSGetTrn.exDSAddCuls(this, culsl);
            return new DSColIndices(culsl, 2, 3, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
        }

        protected override int lrsColCount() {
            // loadRows asks for this count plus one, which is 8 cells. That covers column 8, the
            // highest culture column, which loadRow reads at index Col-1.
            return 7;
        }

        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {
            if (!(data is DataTable)) throw new DataSourceException("TIAV11DataSource: SaveTranslationsTo: Wrong data format.");


            if (cultures.Count == 0) return;

            DataTable dt = (DataTable)data;

            List<CulInd> culs = ExtDSGetTrn.GetCulsToSave(this, cultures);

            saveRows(ps, dt, culs);


            try
            {
                using (fss.WToken())
                {
                    workbook.Save(fss.WorkFN);
                }
            }
            catch (Exception e)
            {
                // A DataSourceException is passed on unchanged; any other exception is wrapped in
                // one.
                if (e is DataSourceException) throw;
                throw new DataSourceException("Saving the DataSource failed.", e);
            }
            finally
            {
                // This runs even when saving fails, so the workbook and RowCount0 are always
                // rebuilt from the work stream.
                setWB(new SpreadsheetXML(fss.WorkFS));
            }
        }


        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts tts = new TrnTxts(TEContentType.FacTalk);
            bool isRefT;

            foreach (Cul cl in cols.Culs)
                tts.Add(cl, clls[((CulInd)cols.culToCol[cl]).Col-1].useLF_RN());

            // A row is marked non-translatable only when every culture text is a reference; a row
            // that mixes reference and plain texts throws.
            var ra = cols.Culs.Select(p => StringOpsFacTalk.isRef(tts[p].FF)).ToList();
            isRefT = ra.All(p => p);

            if (ra.Any(p => !p) & ra.Any(p => p))
                throw new DataSourceException("");

            return NewRow(tts, new MiscInfo(rowi, rowi, false, cols, clls) { Translatable = !isRefT });
        }
        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            foreach (var (in_, txt) in culs
                 .Where(p => p.Col != -1)
                 .Select(p => (p.Col, row.getTxtRaw(p.Eff.isRef ? p.Eff.unRefered : p.Eff))))
            {
                string ustr = txt;
                if (!StringOpsFacTalk.isRef(ustr))
                {
                    ustr = ustr.useLF_N();
                    // A Col of 0 goes to the first culture column and any other to the second.
                    // Rows are offset by FirstLine, and reference texts are skipped and not
                    // written.
                    int newCol = in_ == 0 ? ColInds.Item1 : ColInds.Item2;
                    sheet0.SetValue(rowi + FirstLine, newCol, ustr);
                }
            }
        }
    }
}
