/*
 * Checks the statistics: the percent helper, brutto and netto counts from a table shaped like the
 * translation table, the grouping of repeat counts into power-of-two classes, and the netto
 * shares. It also covers the statistics dialog run through the main grid, and the quotation
 * workbook that getDoc lays out and StatsFormatterNettoIntouch then formats and sums. The class
 * belongs to the xUnit collection "LicData", so it never runs in parallel with other tests of that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Client;
using Xunit;

namespace TelviniaTE.Tests
{
    // The statistics: text and word counts (brutto with repeats, netto once), the repeat classes and the quotation workbook.
    [Collection("LicData")]
    public class StatisticsTests
    {
        [Fact]
        public void PercentOfTotal()
        {
            // The second argument is taken as a percent of the first: 50 of 200 gives 25. A total
            // of 0 gives 0, not a division error.
            Assert.Equal(25, ExMath.GetPerc(200, 50));
            Assert.Equal(0, ExMath.GetPerc(0, 5));
            // 1.15 of 1.0 is 115, compared to 6 decimals because of floating-point rounding.
            Assert.Equal(115.0, ExMath.GetPerc(1.0, 1.15), 6);
        }

        static readonly Cul de = CulFac.FromIETF("de-DE"), en = CulFac.FromIETF("en-US");

        // rows as the translation table holds them: texts per culture, repeat count ("compressed"), translatable flag
        static DataTable Rows(params (string src, string tgt, int repeats, bool translatable)[] rows)
        {
            var t = new DataTable();
            t.Columns.Add(de.ColNameText); t.Columns.Add(en.ColNameText);
            t.Columns.Add("compressed", typeof(int)); t.Columns.Add("contenttype"); t.Columns.Add("misc", typeof(object));
            int i = 0;
            foreach (var r in rows)
                t.Rows.Add(r.src, r.tgt, r.repeats, "Text", new MiscInfo(i, i++, false, trnable: r.translatable));
            return t;
        }

        [Fact]
        public void WordsAndTextsBruttoAndNetto()
        {
            // Brutto trace: "Motor  ein" counts 2 words despite the double space, times 3 repeats,
            // giving 3 texts and 6 words. "Pumpe aus" adds 1 text and 2 words, for 4 and 8. The
            // untranslatable row adds 3 words times 2 as hidden, giving 2 texts and 6 words.
            var s = new ExStats().go2(Rows(("Motor  ein", "motor on", 3, true), ("Pumpe aus", "", 1, true), ("Hidden text here", "x", 2, false)), new CulPair(de, en));
            // brutto counts each repeat, netto each row once; untranslated = source without target
            Assert.Equal((4, 8, 2, 6), (s.bruto.text.shown, s.bruto.word.shown, s.bruto.text.hiddn, s.bruto.word.hiddn));
            // Each row counts once: the shown rows give 2 texts and 2 + 2 words; the hidden row
            // gives 1 text and 3 words.
            Assert.Equal((2, 4, 1, 3), (s.netto.text.shown, s.netto.word.shown, s.netto.text.hiddn, s.netto.word.hiddn));
            // "Pumpe aus" is the only shown row with an empty target, so the untranslated count is
            // 1 text and 2 words.
            Assert.Equal((1, 2, 2, 5), (s.trnnon.text.shown, s.trnnon.word.shown, s.trn.text.shown, s.trn.word.shown));
        }

        [Fact]
        public void RepeatsGroupInPowersOfTwo()
        {
            var raw = new KompresscKollRaw();
            foreach (var (rep, texts) in new[] { (1, 5), (3, 6), (4, 4), (2000, 2000) })
                raw.Add(rep, new WordText { text = new ShownHiddn { shown = texts } });
            var g = KomprKlasseKollFac.CreatePower2(raw);
            var classes = g.getResultsText();
            // Every class is returned, including empty ones, so the array length is the fixed
            // groupMax.
            Assert.Equal(KomprKlasseKollFac.groupMax, classes.Length);
            Assert.Equal(("1", 5), (classes[0].Text, classes[0].textSum));
            // Class 1 holds repeat 2. Class 2 covers repeats 3 to 4 and adds 6 + 4 texts.
            Assert.Equal(("3 - 4", 10), (classes[2].Text, classes[2].textSum));
            Assert.Equal((">= 1025", 2000), (classes.Last().Text, classes.Last().textSum));
            // The total is 5 + 6 + 4 + 2000 = 2015 texts.
            Assert.Equal(2015, g.getTotalText);
        }

        [Fact]
        public void NettoSharesOfBrutto()
        {
            var all = new allCount();
            all.bruto.word.shown = 200; all.netto.word.shown = 50;
            all.bruto.text.shown = 40; all.netto.text.shown = 10;
            var st = new StatisticsNetto("plant", new KomprKlasseKollGrouped(), all, 20, 4);
            // Compression is the share saved by counting once: 50 netto words of 200 brutto is 25
            // %, so 75. Texts, 10 of 40, also give 75.
            Assert.Equal((75, 75), (st.pWordKompr, st.pTextKompr));
            // The asserted numbers fit netto minus the constructor's counts: 50 − 20 = 30 words,
            // which is 60 % of 50, and 10 − 4 = 6 texts, which is 60 % of 10.
            Assert.Equal((30, 60, 6, 60), (st.pWordTransl, st.pWordTranslPrc, st.pTextTransl, st.pTextTranslPrc));
            // A null grouping and all-zero counts give 0 instead of a division by zero.
            Assert.Equal(0, new StatisticsNetto("empty", null, new allCount(), 0, 0).pWordKompr);
        }

        // File › Statistics of a file: the counts in the texts of TranslationEditor.xml; translated are the texts with a target
        [Fact]
        public void StatisticsDialogShowsTheCountsOfTheFile()
        {
            // Three rows, the second with an empty target, so 2 of 3 texts and 4 of 6 words are
            // translated.
            string fn = GridMain.TextLibrary("1\tMotor ein\tmotor on\r\n2\tPumpe aus\t\r\n3\tVentil auf\tvalve open\r\n");
            string[] lines = null;
            var ui = new UiAnswers().Form<frmStatistics>(f => { lines = f.txtStatistics.Lines; UiAnswers.Ok(f); });
            GridMain.Run(Path.GetDirectoryName(fn), m => m.call("OpenFile", fn), m => m.Click("mnuFileStatistics"), ui);
            // Two thirds shows as 66, truncated rather than rounded. The two header lines are
            // skipped and runs of spaces are collapsed, so column padding does not matter.
            Assert.Equal(new[] { "Texts: 3", "Words: 6", "Texts translated: 2", "Words translated: 4", "Texts translated (%): 66", "Words translated (%): 66" },
                lines.Skip(2).Select(l => string.Join(" ", l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))));
        }

        // a group cell whose files have an empty place between them (a project without that file) counts all its files
        [Fact]
        public void QuotationGroupCellCountsTheFilesAroundAnEmptyPlace()
        {
            var st = new StatisticsNetto("plant", new KomprKlasseKollGrouped(), new allCount(), 30, 4);
            // By the asserted sums, the first number counts texts and the second counts words.
            st.AddRange(new[] { new StatisticsFile("screens.xml", 10, 50), new StatisticsFile("lib.xml", 3, 9) });
            var trips = new AngebotTextGroups(new List<string> { "Oberfläche" }, new AngebotGroupCols(new List<string> { "Paket A" }),
                new List<AngebotTextGroup> { new AngebotTextGroup(new List<string> { "screens.xml", null, "lib.xml" }) });
            // The null between the two files is skipped: words 50 + 9 = 59, texts 10 + 3 = 13.
            XlxDoc doc = st.getDoc(new CulPair(de, en), "P-1", "ACME", "InTouch", "quotation.xlsx", trips);
            // words in row 11, texts in row 14
            Assert.Equal((59, 13), ((int)doc.Rows.Single(r => r.k.row == 11).get(3), (int)doc.Rows.Single(r => r.k.row == 14).get(3)));
        }

        // the quotation workbook as ActionsDB.CreDBAngebotExpStats writes it (SaveStats2 less the DB query)
        [Fact]
        public void QuotationWorkbookSumsTheGroups()
        {
            string fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var all = new allCount();
            // Only netto shown words are set; they appear in D7.
            all.netto.word.shown = 90;
            var st = new StatisticsNetto("plant", new KomprKlasseKollGrouped(), all, 30, 4);
            st.AddRange(new[] { new StatisticsFile("screens.xml", 10, 50), new StatisticsFile("alarms.csv", 20, 70), new StatisticsFile("lib.xml", 3, 9) });
            var cols = new AngebotGroupCols(new List<string> { "Paket A", "Paket B" });
            // By the asserted cells, each AngebotTextGroup fills one package column, and its lists
            // are the rows in the order of the row names. Paket B has no file for "Oberfläche", so
            // E11 is 0.
            var trips = new AngebotTextGroups(new List<string> { "Oberfläche", "Alarme" }, cols, new List<AngebotTextGroup> {
                new AngebotTextGroup(new List<string> { "screens.xml", "lib.xml" }, new List<string> { "alarms.csv" }),
                new AngebotTextGroup(new List<string>(), new List<string> { "alarms.csv" }) });
            // Three extra rows with one value per package. The first row's 4 + 5 gives F19 = 9,
            // and the last row's 1 + 0 gives F21 = 1.
            var extras = new AngebotExtraGroups(AngebotExtraGroups.Optima, cols, new List<List<object>> { new List<object> { 4, 5 }, new List<object> { 3, 2 }, new List<object> { 1, 0 } });
            var sp = new StatsPossATG(trips);
            // The extras' positions are derived from the text groups' positions, so both must
            // describe the same layout.
            var se = new StatsPossExtras(extras, sp);
            try
            {
                // getDoc lays out the sheet and CvCsToXlx saves it to the path. Each later step
                // works on that saved file, so this write must come first.
                new CvCsToXlx(false).Vers(new XlxDocAgg(st.getDoc(new CulPair(de, en), "P-1", "ACME", "InTouch", fn, trips)), PrgSinkDummy.I).Save(fn);
                StatsFormatterNettoIntouch.SaveExtras(extras, fn, se, PrgSinkDummy.I);
                StatsFormatterNettoIntouch.AngebotAddFmtsHead(PrgSinkDummy.I, fn);
                StatsFormatterNettoIntouch.AngebotAddFmts(PrgSinkDummy.I, fn, cols, sp);
                StatsFormatterNettoIntouch.AngebotAddFmts(PrgSinkDummy.I, fn, cols, se);
                StatsFormatterNettoIntouch.AngebotAddSums(PrgSinkDummy.I, fn, cols, sp);
                StatsFormatterNettoIntouch.AngebotAddSums(PrgSinkDummy.I, fn, se);
                using (var p = new ExcelPackage(new FileInfo(fn)))
                {
                    var ws = p.Workbook.Worksheets["Kalkulationsschema"];
                    // The group sums are formulas, so their values exist only after Calculate.
                    ws.Calculate();
                    double v(string a) => ws.Cells[a].GetValue<double>();
                    Assert.Equal(("P-1 ACME", 90d), (ws.Cells["B3"].Text, v("D7")));
                    // words: Oberfläche 50+9 | 0, Alarme 70 | 70; the check column repeats the sum
                    Assert.Equal((59d, 0d, 140d, 129d, 199d, 199d), (v("D11"), v("E11"), v("F12"), v("D13"), v("F13"), v("G13")));
                    // Texts for Paket A are 10 + 3 + 20 = 33. Paket B has 20 from alarms.csv,
                    // which gives a row total of 53.
                    Assert.Equal((33d, 53d, 53d), (v("D17"), v("F17"), v("G17")));
                    Assert.Equal(("Bildschirme", 9d, 1d), (ws.Cells["B19"].Text, v("F19"), v("F21")));
                    Assert.Equal(("0%", true), (ws.Cells["D8"].Style.Numberformat.Format, ws.Cells["F13"].Style.Font.Bold));
                }
            }
            finally
            {
                // The workbook is deleted whether the assertions pass or fail.
                File.Delete(fn);
            }
        }
    }
}
