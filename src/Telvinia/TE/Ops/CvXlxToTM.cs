/*
 * Converts between a spreadsheet and a translation memory, in both directions. On import, getCuls1
 * reads the row-3 headers to find the language and ContentType columns, getCuls2 picks the columns
 * that match the session's effective source and target languages, and getTM turns rows from row 4
 * down into translation units. On export, vers writes headers with PrepareSheet and then the units
 * with ExportRows, adding per-row length checks through setRowLength. Both directions share one
 * layout: header labels in row 3 and data from row 4, with source, target and content type in the
 * first columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Spreadsheet;

namespace Telvinia.TE.Ops
{
    public class CvXlxToTM
    {
        /// <summary>
        /// Session that supplies the effective cultures, user settings, the ini display values and
        /// the table behind hasLenRef.
        /// </summary>
        private readonly SessionIF s;
        public CvXlxToTM(SessionIF s)
        {
            this.s = s;
        }
        public Color highlightcol => s.UserSettings.HighlightColor;
        public bool hasLenRef => s.DS.Tbl.hasLenRef();

        /// <summary>
        /// Matches language only, through Cul.IsSameLng, so a header culture counts if its language
        /// matches the effective culture. When several headers match, the last one enumerated wins.
        /// A side that finds no match keeps index -1 and a null Cul.
        /// </summary>
        public (int srci, Cul src, int tgti, Cul tgt) getCuls2(Dictionary<Cul, int> tmCuls)
        {
            Cul usrcCul = null;
            Cul utgtCul = null;
            int srci = -1;
            int tgti = -1;
            foreach (KeyValuePair<Cul, int> kv in tmCuls)
            {
                if (Cul.IsSameLng(kv.Key, s.DS.EffSrcCul))
                {
                    usrcCul = kv.Key;
                    srci = kv.Value;
                }

                if (Cul.IsSameLng(kv.Key, s.DS.EffTgtCul))
                {
                    utgtCul = kv.Key;
                    tgti = kv.Value;
                }
            }

            return (srci, usrcCul, tgti, utgtCul);
        }
        /// <summary>
        /// Reads the header row, row 3, from column 1 to column 200, and returns each distinct
        /// culture with its column plus the ContentType column, or -1 if there is none. If
        /// ContentType appears twice, the later column wins.
        /// </summary>
        public (Dictionary<Cul, int>, int) getCuls1(SheetBase xlssheet)
        {
            int cti = -1;
            Dictionary<Cul, int> tmCuls = new Dictionary<Cul, int>();
            for (int i = 1; i <= 200; i++)
            {
                string txt = xlssheet.GetValue(3, i);
                if (!string.IsNullOrEmpty(txt))
                {
                    if (txt == "ContentType")
                    {
                        cti = i; // column for content type
                    }
                    else if (txt == "MaxChars")
                    {
                        // length checking columns, ignore
                    }
                    else
                    {
                        // Header text that CulFac cannot parse as a culture is skipped. For a
                        // culture that repeats, only the first column is kept.
                        try
                        {
                            Cul c = CulFac.FromIETFRef(txt);
                            if (!tmCuls.ContainsKey(c))
                            {
                                tmCuls.Add(c, i);
                            }
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }
            }

            return (tmCuls, cti);
        }
        public TMRawCacheIF getTM(SpreadSheetBase sheet, PrgSinkIF ps)
        {
            SheetBase xlssheet = sheet.FirstSheet;
            (Dictionary<Cul, int> tmCuls, int cti) = getCuls1(xlssheet);
            (int srci, Cul src, int tgti, Cul tgt) = getCuls2(tmCuls);
            // Both languages and the ContentType column are required before any row is read.
            if (srci == -1 || tgti == -1)
            {
                throw new DataSourceException(ExLngTxts.ExlngDefTxt("frmMainFile.ImportXLSWrongLanguages"));
            }

            if (cti == -1)
            {
                throw new DataSourceException(ExLngTxts.ExlngDefTxt("frmMainFile.ImportXLSMissingContentType"));
            }
            // All units from one import get the same timestamp.
            DateTime dt = DateTime.Now;
            List<TUIF> tus = new List<TUIF>();

            ps.Reset(xlssheet.RowCount);
            for (int i = 4; i <= ps.Max; i++)
            {
                if (ps.CancellationPending)
                {
                    // On cancellation, the import returns null instead of a partial cache.
                    return null;
                }
                ps.Inc();
                string ttx = xlssheet.GetValue(i, srci);
                // Rows with an empty source cell are skipped; an empty target is still imported.
                if (!ttx.exIsNullOrEmpty())
                {
                    string otx = xlssheet.GetValue(i, tgti);
                    TxtPair tp = new TxtPair(ttx.useLF_RN2(), otx.useLF_RN2());
                    tus.Add(TUTE.FromTranslatorFile(tp, s.DS.EffCuls, xlssheet.GetValue(i, cti).toContentType(), dt));
                }
            }

            return new TMRawCache(sheet.Filename, false, new CulPair(src, tgt), tus);
        }

        /// <summary>
        /// Row 1 holds the length-check settings: "MaxLength%" with the percentage in column 3 for
        /// comparative mode, or "Max" otherwise. Row 3 holds the column headers that getCuls1 reads
        /// back on import.
        /// </summary>
        private void PrepareSheet(SpreadSheetBase doc, tmWithLength tm)
        {
            SheetBase sheet = doc.FirstSheet;
            sheet.SetColumnWidth(1, 80);
            sheet.SetColumnWidth(2, 80);
            sheet.SetColumnWidth(3, 20);

            if (tm.hl.lengthcheck)
            {
                if (tm.hl.lengthcheckMode == HighlightMode.Comparative)
                {
                    sheet.SetValues(1, new[]
                    {
                        "MaxLength%", "", tm.hl.highlightPercent.ToString()
                    });
                    sheet.SetValues(3, new[]
                         { tm.tm.Culs.src.Name, tm.tm.Culs.tgt.Name, "ContentType" });
                }
                else
                {
                    sheet.SetValues(1, new[]
                    {
                        "Max"
                    });
                    // MaxChars gets a header column only in non-comparative length-check modes; on
                    // import that column is ignored.
                    sheet.SetValues(3, new[]
                         { tm.tm.Culs.src.Name, tm.tm.Culs.tgt.Name, "ContentType", "MaxChars" });
                }
            }
            else
            {
                sheet.SetValues(3, new[]
                     { tm.tm.Culs.src.Name, tm.tm.Culs.tgt.Name, "ContentType" });
            }

            BaseFont bf = sheet.CreateFont();
            bf.Bold = true;
            sheet.SetFont(3, bf);
            BaseFill bief = sheet.CreateFill();
            bief.BackgroundColor = Color.LightGray;
            sheet.SetFill(3, bief);
        }

        /// <summary>
        /// Writes one unit per row from row 4 on. A cancelled export returns early and leaves the
        /// rows written so far in the sheet.
        /// </summary>
        private void ExportRows(tmWithLength tm, PrgSinkIF ps, SpreadSheetBase doc)
        {
            ps.Reset(tm.tm.Rows.Count);
            SheetBase sheet = doc.FirstSheet;
            int i = 4;
            foreach (TUTE ut in tm.tm.Rows)
            {
                if (ps.CancellationPending)
                {
                    return;
                }
                ps.Inc();
                sheet.SetValue(i, 1, ut.TxtPair.Src);
                sheet.SetValue(i, 2, ut.TxtPair.Tgt);
                sheet.SetValue(i, 3, ut.ct.ToString());

                // Only units that have a length reference get a length check.
                if (tm.tuToLenRef.ContainsKey(ut))
                {
                    setRowLength(sheet, tm.hl, i, tm.tuToLenRef[ut]);
                }

                i++;
            }
        }
        /// <summary>
        /// Always adds the check to the target cell in column 2. Absolute mode uses the
        /// HighlightAbsolute ini value, comparative mode compares against the source cell in the
        /// same row, and LengthInfo mode uses the limit carried in the unit's length reference.
        /// </summary>
        private void setRowLength(SheetBase sheet, Highlighting hl, int rowi, string lenRef)
        {
            if (hl.lengthcheck)
            {
                if (hl.lengthcheckMode == HighlightMode.Absolute)
                {

                    object abs = s.DS.IniObject.Display.get("HighlightAbsolute");
                    if (abs != null)
                    {
                        sheet.SetLengthCheck(rowi, 2, Convert.ToInt32(abs), highlightcol);
                    }
                    // else no absolute highlight value->nothing to do
                }
                else if (hl.lengthcheckMode == HighlightMode.Comparative)
                {
                    sheet.SetLengthCheck(rowi, 2, rowi, 1, highlightcol);
                }
                else if (hl.lengthcheckMode == HighlightMode.LengthInfo &&
                    hasLenRef && !lenRef.exIsNullOrEmpty() &&
                    lenRef.StartsWith("maxchars"))
                {
                    // "maxchars" is eight characters long, so for "maxchars42" the Substring call
                    // gives "42" and the limit 42.
                    sheet.SetLengthCheck(rowi, 2,
                        Convert.ToInt32(lenRef.Substring(8)), highlightcol);
                }
            }
        }
        /// <summary>
        /// On success the workbook stays open and the caller must close it. On any exception it is
        /// closed and the exception rethrown.
        /// </summary>
        public SpreadSheetBase vers(tmWithLength tm, PrgSinkIF ps, string fn)
        {
            SpreadSheetBase doc = SpreadSheetFac.OpenOrCreate(fn, true, false);
            try
            {
                PrepareSheet(doc, tm);
                ExportRows(tm, ps, doc);
            }
            catch
            {
                doc.Close();
                throw;
            }
            return doc;
        }
    }
    /// <summary>
    /// Column numbers start at 1 and count up in order, so SRC is 2 and TGTID is 10.
    /// </summary>
    public enum XLSColumns { GROUP = 1, SRC, SRCABB, SRCCOMMENT, TGT, TGTABB, TGTCOMMENT, TGTNOWORD, SRCID, TGTID }
}
