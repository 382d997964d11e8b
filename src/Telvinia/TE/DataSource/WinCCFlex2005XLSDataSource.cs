/*
 * Reads and writes the spreadsheet export of WinCC Flex 2005. Open and GetCultures read the head
 * rows of the first sheet to find the cultures, a global text length and FirstLine, the first text
 * row. getTrnBefHook and getTrnAftHook open and close the workbook around loading, and during
 * loading loadRow turns sheet rows into translation texts. SaveTranslations reads from sheet0 and
 * writes into a second copy of the file through saveRows and saveRow, which need newsheet to be
 * set.
 */
namespace Telvinia.TE.DataSource
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text.RegularExpressions;

    using Telvinia.Component;
    using Telvinia.Data.Base;
    using Telvinia.Resources;
    using Telvinia.Spreadsheet;

    public class WinCCFlex2005XLSDataSource : DSXLX<SpreadsheetXLS>
    {
        private SheetBase newsheet;

        public WinCCFlex2005XLSDataSource(string filename)
            : base(filename, "WinCCFlex2005XLSDataSource", ApplicationType.WinCCFlex2005, FileType.XLS, 3, false, false, true, false) { }


        private void OpenXLS(string filename)
        {
            setWB(new SpreadsheetXLS(filename));
        }


        private void CloseXLS()
        {
            this.workbook.Close();
        }


        public bool doSkipLine(string cll)
        {
            return exDSFlex.exFlexIsCom(cll) || exDSFlex.exFlexIsTyp(cll);
        }


        protected override DSColIndices GetCultures()
        {
            int i = 1;
            List<CulIndTxt> __targetCils = null;

            // Rows are 1-based and column 1 holds the markers. A length row or a language row also
            // uses up the row after it through the extra i++. The cultures come from that
            // following row, read by GetValues(i, 2).
            for (; i <= RowCount0; i++)
            {
                string tmp = this.sheet0.GetValue(i, 1);
                var match = FlexConstants.textLengthDeRegex.Match(tmp);
                if (!match.Success)
                {
                    match = FlexConstants.textLengthEnRegex.Match(tmp);
                }

                if (match.Success)
                {
                    var info = LengthInfo.FromMaxChars(int.Parse(match.Groups[1].Value));
                    LengthInfos.Add(GlobalLenInfo = info.ID, info);
                    i++;
                }
                else if (doSkipLine(tmp))
                {
                    // do nothing
                }
                else if (exDSFlex.exFlexIsLng(tmp))
                {
                    i++;
                    __targetCils = exDSFlex.getCulIndTxtFlex(this.sheet0.GetValues(i, 2));
                }
                else
                {
                    // The first row that is not a length, comment, type or language row stops the
                    // scan and becomes FirstLine. Its third cell decides whether column index 2
                    // holds a path.
                    break;
                }
            }

            this.FirstLine = i;

            var __culToCol = new DSColIndices
            (
                __targetCils,
                -1,
                -1,
                exDSFlex.exDSFlexHasPath(this, sheet0.GetValue(this.FirstLine, 3)) ? 2 : -1
            );
            foreach (var cil in __targetCils)
            {
                ExtDSGetTrn.exDSAddCul(this, cil);
            }

            return __culToCol;
        }


        public override bool Open(PrgSinkIF ps)
        {
            // The cultures are read under the file's write token, and any exception comes back
            // wrapped in a DataSourceException.
            base.Open(ps);

            using (var token = fss.WToken()) // File provides its own threadsafety
                try
                {
                    OpenXLS(fss.WorkFN);
                    cols = GetCultures();
                }
                catch (Exception exc)
                {
                    throw new DataSourceException("Error opening xls file", exc);
                }

            return true;
        }


        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {
            if (!(data is DataTable))
            {
                throw new DataSourceException("WinCCFlex2005XLSDataSource: SaveTranslationsTo: Wrong data format.");
            }

            // With no cultures, the file is left untouched.
            if (cultures.Count == 0)
            {
                return;
            }

            DataTable ByCulTable = (DataTable)data;

            #region copypasted

            using var token = fss.WToken(); // File provides its own threadsafety

            OpenXLS(fss.WorkFN);
            // The file is opened twice. workbook supplies sheet0 as the source, and newbook's
            // first sheet receives the head rows, the changed rows and the remaining columns, in
            // that order, before newbook is saved.
            var newbook = new SpreadsheetXLS(fss.WorkFN);
            this.newsheet = newbook.FirstSheet; // just copy first sheet
            var __maxCols = sheet0.GetMaxCols();

            /// needed to perserve the order when adding new languages
            List<CulInd> culstosave = ExtDSGetTrn.GetCulsToSave(this, cultures);

            if (!sheet0.Name.Equals(newsheet.Name))
            {
                newsheet.Name = sheet0.Name;
            }

            ExtDSGetTrn.exDSCopyLinesSave(this, sheet0, newsheet, __maxCols);

            saveRows(ps, ByCulTable, culstosave);

            ExtDSGetTrn.exDSCopyColsSave(this, sheet0, newsheet, RowCount0, __maxCols);

            newbook.Save();

            CloseXLS();

            #endregion

            newsheet = null;
        }


        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            // Table rows map one to one onto sheet rows from FirstLine on, so textrow advances for
            // every row, changed or not. Only changed rows are written, and cancelling leaves the
            // later rows unwritten.
            int textrow = FirstLine; // base 1

            ExPrgSinkIF.Reset(ps, table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                ExPrgSinkIF.Inc(ps);

                if (ps.CancellationPending)
                {
                    return;
                }

                if (ExDataRow.getChg(row))
                {
                    saveRow(row, culs, null, textrow);
                }

                textrow++;
            }
        }


        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            // An unchanged row copies its first CulCol.Count cells from sheet0 and skips null
            // cells.
            if (!ExDataRow.getChg(row))
            {
                for (int i = 0; i < CulCol.Count; i++)
                {
                    string text = sheet0.GetValue(rowi, i + 1);
                    if (text != null)
                    {
                        newsheet.SetValue(rowi, i + 1, text);
                    }
                }

                return;
            }

            // Sheet columns follow the order of culs and are 1-based. With culs de (Col 0) and en
            // (Col -1), column 1 gets the new de text after line-feed conversion and column 2
            // keeps its old value.
            int j = 0; // cannot use the enumerator variable - might not be sequential
            foreach (var cil in culs)
            {
                if (cil.Col != -1)
                {
                    string txt = ExDataRow.getTxtRaw(row, cil.Eff);
                    newsheet.SetValue(rowi, j + 1, ExtDSGetTrn.exDSRepLFFLexSave(txt));
                }
                else
                {
                    string txt = sheet0.GetValue(rowi, j + 1);
                    newsheet.SetValue(rowi, j + 1, txt);
                }

                j++;
            }
        }


        public override int GetTextCount(PrgSinkIF ps)
        {
            using var token = fss.WToken(); // File provides its own threadsafety
            OpenXLS(fss.WorkFN);

            // FirstLine and RowCount0 are both 1-based, so 10 rows with FirstLine 4 give 7 texts.
            return this.RowCount0 - FirstLine + 1;
        }


        protected override void getTrnBefHook()
        {
            using var token = fss.WToken(); // File provides its own threadsafety
            OpenXLS(fss.WorkFN);
        }


        protected override void getTrnAftHook()
        {
            CloseXLS();
        }


        protected override int lrsColCount()
        {
            // One column for each culture, plus one for the path when there is one.
            return this.CulCol.Count + (cols.hasPth ? 1 : 0);
        }


        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts txts = null;

            foreach (var culi in this.CulCol.getAllCuls())
            {
                int coli = cols.getCol(culi.Eff);
                // Empty cells arrive as null and are read as empty text. Each text is passed to
                // exDSXMLCheckThrow together with its row and column.
                string text = clls[coli] ?? "";
                text = ExtDSGetTrn.exDSRepLFFlexLoad(text);

                ExtDSGetTrn.exDSXMLCheckThrow(text, rowi, coli);

                // The first culture's text creates the TrnTxts container, and every text is then
                // added under its effective culture.
                if (txts == null)
                {
                    txts = ExtDSGetTrn.exDSGetTrnTxts(text);
                }

                txts.Add(culi.Eff, text);
                coli++;
            }

            // Both the row id and the visible line are the sheet row number. The length reference
            // is the global one read from the head, if any.
            return NewRow
            (
                tts: txts,
                mi: new MiscInfo
                (
                    id: rowi,
                    visLine: rowi,
                    rowNew: false,
                    wn: null,
                    obj: null,

                    pth: cols.hasPth ? clls[cols.colPth] : null,
                    lenRef: hasGlobalLenInfo ? GlobalLenInfo : null
                )
            );
        }
    }
}
