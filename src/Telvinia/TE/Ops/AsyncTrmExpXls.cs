/*
 * Exports the session's selected terminology to a spreadsheet. TrmExpXls takes its file name and
 * flags from ExpOptionsXls. It switches the terminology to the session's effective cultures and
 * turns each relation's terms into a sorted list. The lists are ordered by their first term, then
 * written as a metadata header, a column header row, and one block per relation, with source terms
 * on the left and target terms on the right. Relations that fail the empty and project filters are
 * skipped, and cancelling returns false without saving.
 */
using System;
using System.Data.Common;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Spreadsheet;
using System.Drawing;

namespace Telvinia.TE.Ops
{
    /// <summary>
    /// Background wrapper around TrmExpXls; Error reads the wrapped options to name the file in its
    /// message.
    /// </summary>
    public class AsyncTrmExpXls : BWEventHandlerEmpty
    {
        readonly TrmExpXls d;

        public AsyncTrmExpXls(SessionIF s, ExpOptionsXls o)
        {
            d = new TrmExpXls(s, o);
        }

        public override void Error(ComplArgs e)
        {
            LogError("Terminology export XLS failed.", e.Error);
            MsgError("error.XLSExportError", d.o.FileName);
        }

        public override void Run2(WorkArgs e)
        {
            d.go(e.ps);
        }

    }

    /// <summary>
    /// The options cannot change after construction, because every setter is private.
    /// </summary>
    public class ExpOptionsXls
    {
        public ExpOptionsXls(string filename, bool exportEmpty, bool exportNonProj)
        {
            this.FileName = filename;
            this.exportEmpty = exportEmpty;
            this.exportNonProj = exportNonProj;
        }

        public bool exportNonProj { get; private set; }

        public bool exportEmpty { get; private set; }

        public string FileName { get; private set; }
    }

    class TrmExpXls
    {
        readonly SessionIF s;

        /// <summary>
        /// This is public so AsyncTrmExpXls.Error can read FileName.
        /// </summary>
        public ExpOptionsXls o { get; private set; }

        public TrmExpXls(SessionIF s, ExpOptionsXls o)
        {
            this.s = s;
            this.o = o;
        }

        public void go(PrgSinkIF ps)
        {
            // The boolean result of ExportXLS is discarded, so a cancelled export looks the same
            // to the caller as a finished one.
            this.ExportXLS(o.FileName, o.exportEmpty, o.exportNonProj, s.Terminologies.Selected, ps);
        }

        private bool ExportXLS(string filename, bool exportEmpty, bool exportNonProj, TerminologyIF termi, PrgSinkIF ps)
        {
            // The switch must come first so that TC reflects the session's effective cultures
            // before its relations are read.
            termi.SwitchCul(s.DS.EffCuls, s.DS.IniObject.useChkCul, ps);
            TCIF tc = termi.TC;

            // The dictionary is used as a set of relations, and its null values are never read.
            // Add throws if tc.Rels yields the same relation twice.
            System.Collections.Generic.Dictionary<RelIF, object> d = new System.Collections.Generic.Dictionary<RelIF, object>();
            foreach (RelIF rel in tc.Rels)
            {
                d.Add(rel, null);
            }

            System.Collections.Generic.List<System.Collections.Generic.List<TrmIF>> l = new System.Collections.Generic.List<System.Collections.Generic.List<TrmIF>>();
            foreach (RelIF rel in d.Keys)
            {
                System.Collections.Generic.List<TrmIF> l2 = new System.Collections.Generic.List<TrmIF>();
                foreach (TrmIF drel in rel.Trms)
                {
                    l2.Add(drel);
                }
                // Terms within each relation are ordered by TermComparerOLD before the relations
                // themselves are ordered.
                l2.Sort(new TermComparerOLD());
                l.Add(l2);
            }
            // Relations are ordered by their first term's text, case-insensitively, under the
            // source culture. Each relation therefore needs at least one term, or indexing [0]
            // throws.
            l.Sort(delegate (System.Collections.Generic.List<TrmIF> l1, System.Collections.Generic.List<TrmIF> l2)
            {
                return string.Compare(l1[0].Txt, l2[0].Txt, true, s.DS.EffCuls.Src);
            });

            SpreadSheetBase ss = SpreadSheetFac.OpenOrCreate(filename, true, false);
            // The finally block closes the spreadsheet on success, on cancel and on exception
            // alike.
            try
            {
                SheetBase sheet = ss.FirstSheet;
                BaseFont FBold = sheet.CreateFont();
                FBold.Bold = true;
                BaseFont FBoldGray = sheet.CreateFont();
                FBoldGray.Color = Color.Gray;

                BaseFill f1 = sheet.CreateFill();
                f1.BackgroundColor = Color.White;
                BaseFill f2 = sheet.CreateFill();
                f2.BackgroundColor = Color.LightGray;

                // Rows 1 to 3 hold the terminology name, the current time in "G" format and the
                // user name (empty when null). The column headers go on row 4.
                int line = 1;
                sheet.SetValues(line++, "TermExport", termi.NameShrt);
                sheet.SetValues(line++, "am", DateTime.Now.ToString("G", Resources.LanguageTexts.DefaultTexts.CurrentCulture));
                sheet.SetValues(line++, "von", s.Username ?? "");

                // The ten columns are: 1 relation id, 2 to 4 source text, status and comment, 5 to
                // 7 target text, status and comment, 8 not-term marker, 9 source UID and 10 target
                // UID.
                int c = 1;
                sheet.SetColumnWidth(c, 10); sheet.SetValue(line, c++, "Gruppe");
                sheet.SetColumnWidth(c, 40); sheet.SetValue(line, c++, termi.Culs.src.Name);
                sheet.SetColumnWidth(c, 40); sheet.SetValue(line, c++, termi.Culs.src.Name + " Abk.");
                sheet.SetColumnWidth(c, 40); sheet.SetValue(line, c++, "Kommentar");
                {
                    sheet.SetColumnWidth(c, 40); sheet.SetValue(line, c++, termi.Culs.tgt.Name);
                    sheet.SetColumnWidth(c, 40); sheet.SetValue(line, c++, termi.Culs.tgt.Name + " Abk.");
                    sheet.SetColumnWidth(c, 40); sheet.SetValue(line, c++, termi.Culs.tgt.Name + " Erläuterung");
                    sheet.SetColumnWidth(c, 10); sheet.SetValue(line, c++, "Unwort");
                    sheet.SetColumnWidth(c, 10); sheet.SetValue(line, c++, "QID");
                    sheet.SetColumnWidth(c, 10); sheet.SetValue(line, c++, "ZID");
                }
                // Bold is applied to the header row only, and data starts on the next row.
                sheet.SetFont(line, FBold);
                line++;

                bool isWhite = true;
                // Progress counts one step per relation and is advanced before the cancel check.
                ExPrgSinkIF.Reset(ps, l.Count);
                foreach (System.Collections.Generic.List<TrmIF> l2 in l)
                {
                    ExPrgSinkIF.Inc(ps);
                    // Returning here skips Save, so nothing from this run is written to the file.
                    if (ps.CancellationPending)
                    {
                        return false;
                    }
                    // oldline tracks source rows and newline tracks target rows. Both start at the
                    // block's first row, so the two sides fill in parallel.
                    int oldline = line;
                    // A relation is written if exportEmpty is set, or if some target-language term
                    // has non-empty text.
                    if (exportEmpty || l2.Exists(t => Cul.IsSameLng(t.Cul, termi.Culs.tgt) && !string.IsNullOrEmpty(t.Txt)))
                    {
                        // Without exportNonProj, a relation is written only when at least one
                        // source-language term matches a translation in the session data set.
                        if (!exportNonProj)
                        {
                            bool ok = false;
                            foreach (TrmIF drel in l2)
                            {
                                if (Cul.IsSameLng(drel.Cul, termi.Culs.src))
                                {
                                    if (s.DS.GetTranslationsMatchingTerm(null, drel.Txt, termi.Culs.culs).Count > 0)
                                    {
                                        ok = true;
                                    }
                                }
                            }
                            if (!ok)
                            {
                                // A skipped relation uses no rows and does not flip the fill
                                // colour.
                                continue;
                            }
                        }

                        foreach (TrmIF term in l2)
                        {
                            // Ten empty values are written to the current source row for every
                            // term, including target terms. The target pass runs afterwards, so
                            // its cells are not lost.
                            sheet.SetValues(oldline, "", "", "", "", "", "", "", "", "", "");
                            if (Cul.IsSameLng(term.Cul, termi.Culs.src))
                            {
                                string status = "";
                                string dsc = "";
                                sheet.SetValue(oldline, 1, term.RelID.ToString());
                                sheet.SetFont(oldline, 1, FBoldGray);
                                // StyleSheet text goes to the status column, Description text is
                                // prefixed to the comment, and any other type's text goes to
                                // column 2.
                                if (term.Typ == TermType.StyleSheet)
                                {
                                    status = term.Txt;
                                }
                                else if (term.Typ == TermType.Description)
                                {
                                    dsc = term.Txt;
                                }
                                else
                                {
                                    sheet.SetValue(oldline, 2, term.Txt);
                                }
                                // For a Description term with text "foo" and Dsc "bar", the
                                // comment becomes "foo | bar". Other terms get only their Dsc.
                                if (dsc != "")
                                {
                                    dsc += " | ";
                                }

                                dsc += term.Dsc;
                                sheet.SetValue(oldline, 3, status);
                                sheet.SetValue(oldline, 4, dsc);
                                sheet.SetValue(oldline, 9, term.UID.ToString());
                                sheet.SetFont(oldline, 9, FBoldGray);

                                // Only source-language terms use up a source row.
                                oldline++;
                            }
                        }

                        int newline = line;
                        foreach (TrmIF term in l2)
                        {
                            string status = "";
                            string dsc = "";
                            if (Cul.IsSameLng(term.Cul, termi.Culs.tgt))
                            {
                                sheet.SetValue(newline, 1, term.RelID.ToString());
                                sheet.SetFont(newline, 1, FBoldGray);
                                if (term.Typ == TermType.StyleSheet)
                                {
                                    status = term.Txt;
                                }
                                else if (term.Typ == TermType.Description)
                                {
                                    dsc = term.Txt;
                                }
                                else
                                {
                                    // NotTerm terms also reach this branch, so their text is
                                    // written as well as the "x" in column 8.
                                    sheet.SetValue(newline, 5, term.Txt);
                                }
                                sheet.SetValue(newline, 10, term.UID.ToString());
                                sheet.SetFont(newline, 10, FBoldGray);
                                if (term.Typ == TermType.NotTerm)
                                {
                                    sheet.SetValue(newline, 8, "x");
                                }
                                if (dsc != "")
                                {
                                    dsc += " | ";
                                }

                                dsc += term.Dsc;

                                sheet.SetValue(newline, 6, status);
                                sheet.SetValue(newline, 7, dsc);

                                newline++;
                            }
                        }

                        // The fill covers the longer side. For example, two source terms and three
                        // target terms starting on row 5 fill rows 5 to 7, and the next block
                        // starts on row 8.
                        for (int i = line; i < Math.Max(oldline, newline); i++)
                        {
                            // While isWhite is true, rows get the LightGray fill, so the first
                            // written block is gray.
                            if (isWhite)
                            {
                                sheet.SetFill(i, f2);
                            }
                            else
                            {
                                sheet.SetFill(i, f1);
                            }
                        }
                        isWhite = !isWhite;

                        line = Math.Max(oldline, newline);
                    }
                }
                // Save runs only after every relation has been processed without a cancel.
                ss.Save();
            }
            finally
            {
                ss.Close();
            }
            return true;
        }
    }
}
