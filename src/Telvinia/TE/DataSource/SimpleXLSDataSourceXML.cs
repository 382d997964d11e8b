/*
 * Reads and writes a plain workbook translation file. Open opens the working copy as an xls or
 * xlsx workbook and maps each header cell that is exactly a culture tag to its column in cols, and
 * the base class then moves rows through loadRow and saveRow using that map. Saving writes the
 * chosen cultures into the first sheet, saves the workbook and reopens it, all under the file's
 * write token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Spreadsheet;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// A plain workbook (xls or xlsx): row 1 of the first sheet names the culture of each text column,
    /// the texts follow from row 2 on; other columns are kept as they are.
    /// </summary>
    public class SimpleXLSDataSourceXML : DSXLX<SpreadSheetBase>
    {
        /// <summary>
        /// The format follows the extension, compared without case: ".xls" or ".XLS" gives XLS, any
        /// other extension gives XLSX.
        /// </summary>
        public SimpleXLSDataSourceXML(string fn)
            : base(fn, "SimpleXLSDataSource", ApplicationType.SimpleXLS, Path.GetExtension(fn).ToLowerInvariant() == ".xls" ? FileType.XLS : FileType.XLSX, -1, false, false, false, false)
        {
            // Row 1 holds the culture tags, so texts start on row 2; saveRow adds this offset to
            // the row index.
            FirstLine = 2;
        }

        private void OpenWB()
        {
            setWB(FileType == FileType.XLS ? (SpreadSheetBase)new SpreadsheetXLS(fss.WorkFN) : new SpreadsheetXML(fss.WorkFN));
        }

        public override bool Open(PrgSinkIF ps)
        {
            // The base open runs outside the try, so its errors are not wrapped by the catch
            // below.
            base.Open(ps);

            using (fss.WToken())
                try
                {
                    OpenWB();
                    cols = GetCultures();
                }
                catch (Exception exc)
                {
                    throw new DataSourceException("Error opening workbook", exc);
                }

            return true;
        }

        protected override DSColIndices GetCultures()
        {
            List<CulIndTxt> culs = new List<CulIndTxt>();
            string[] head = sheet0.GetValues(1);
            for (int i = 0; i < head.Length; i++)
            {
                string h = (head[i] ?? "").Trim();
                // A cell counts only when the CUL match covers the whole trimmed cell; i is the
                // zero-based column, so a header "ID | de-DE | en-US" maps de-DE to 1 and en-US to
                // 2 if both tags match.
                if (h.Length > 0 && CulFac.CUL.Match(h).Value == h)
                    culs.Add(new CulIndTxt(CulFac.FromIETF(h), i, h));
            }

            if (culs.Count == 0)
                throw new DataSourceException("Languages could not be found.");

            ExtDSGetTrn.exDSAddCuls(this, culs);
            return new DSColIndices(culs);
        }

        /// <summary>
        /// Highest culture column index: with de-DE at 1 and en-US at 2 this gives 2.
        /// </summary>
        protected override int lrsColCount() => cols.culToCol.Values.Max(p => p.Col);

        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts tts = new TrnTxts(TEContentType.Text);
            foreach (CulIndTxt cit in cols.culToCol.Values)
                tts.Add(cit.Eff, (clls[cit.Col] ?? "").useLF_RN());

            return NewRow(tts, new MiscInfo(rowi, rowi, false));
        }

        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            foreach (CulInd c in culs.Where(p => p.Col != -1))
                sheet0.SetValue(rowi + FirstLine, cols.getCol(c.Eff) + 1, row.getTxtRaw(c.Eff).useLF_N());
        }

        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {
            if (!(data is DataTable)) throw new DataSourceException("SimpleXLSDataSource: SaveTranslationsTo: Wrong data format.");
            if (cultures.Count == 0) return;

            using (fss.WToken())
                try
                {
                    saveRows(ps, (DataTable)data, ExtDSGetTrn.GetCulsToSave(this, cultures));
                    workbook.Save();
                }
                catch (Exception e)
                {
                    // Errors that are already DataSourceException pass unchanged; any other error
                    // is wrapped.
                    if (e is DataSourceException) throw;
                    throw new DataSourceException("Saving the DataSource failed.", e);
                }
                finally
                {
                    // The workbook is reopened after every save attempt, successful or not, so the
                    // data source again holds a workbook on the file as it is now.
                    OpenWB();
                }
        }
    }
}
