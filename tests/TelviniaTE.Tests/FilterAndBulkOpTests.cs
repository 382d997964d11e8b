/*
 * Checks which rows each grid filter keeps and how each bulk operation rewrites rows, on a
 * translation table held in memory. MemDS builds a two-culture table and adds rows through the
 * data source's own NewRow and AddTranslation. Kept runs a filter over a snapshot of those rows
 * and returns the source texts of the rows it keeps, in order, so every filter assertion compares
 * source texts. Bulk operations run through the BulkDelegateCallBacksShell that Shell builds
 * around a Session bound to the same MemDS, and their changes are read back from ds.Rows. MemTM
 * supplies a loaded translation memory, and NumberCache supplies the grid's row cache, for the
 * tests that need them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.AutoTranslation;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.SpellCheck;
using Telvinia.Str;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.DataSource;
using Telvinia.UIForms;
using Xunit;

namespace TelviniaTE.Tests
{
    // Filters of the translation grid (which rows a filter keeps) and bulk operations (how each
    // changes the target text, edit state or flags of the rows), on a data source held in memory.
    public class FilterAndBulkOpTests
    {
        // A translation table in memory (source de-DE, target en-US unless given) on the project's DataSourceBase.
        private sealed class MemDS : DataSourceBase
        {
            /// <summary>
            /// Each culture gets three columns: text (default empty), edit state (default
            /// "NotEdited") and flags (long, default 0). A row added with only its texts set
            /// therefore starts unedited and with no flags. The project languages are set to the
            /// same source and target cultures before SetSourceAndTargetCulturesFromIni is called.
            /// </summary>
            public MemDS(string tgt = "en-US")
            {
                Tbl = CreateTranslationDataTable();
                foreach (Cul c in new[] { CulFac.FromIETF("de-DE"), CulFac.FromIETF(tgt) })
                {
                    CulCol.AddInternalCulture(c, c.Name);
                    Tbl.Columns.Add(new DataColumn(c.ColNameText, typeof(string)) { DefaultValue = "" });
                    Tbl.Columns.Add(new DataColumn(c.ColNameES, typeof(string)) { DefaultValue = "NotEdited" });
                    Tbl.Columns.Add(new DataColumn(c.ColNameFlags, typeof(long)) { DefaultValue = 0L });
                }
                // Row-wide boolean marks, false unless a test sets them (RowMarkFilters marks
                // single rows with setAmb and setUBelneren).
                Tbl.Columns.Add(new DataColumn("isambiguous", typeof(bool)) { DefaultValue = false });
                Tbl.Columns.Add(new DataColumn("uncompressed", typeof(bool)) { DefaultValue = false });
                // LengthRef stays null unless a test gives the row a length key with setLenRef;
                // misc holds the MiscInfo each row is created with.
                Tbl.Columns.Add("LengthRef", typeof(string));
                Tbl.Columns.Add("misc", typeof(MiscInfo));
                IniObject.Language.setLngSrc(CulFac.FromIETF("de-DE"));
                IniObject.Language.setLngTgt(CulFac.FromIETF(tgt));
                SetSourceAndTargetCulturesFromIni();
            }

            public DataRow Add(string src, string tgt, TEContentType ct = TEContentType.Text)
            {
                // The current row count is passed as both positions, so rows get 0, 1, 2 … in the
                // order they are added.
                DataRow r = NewRow(new MiscInfo(Tbl.Rows.Count, Tbl.Rows.Count, false));
                r.setTxtRaw(EffSrcCul, src);
                r.setTxtRaw(EffTgtCul, tgt);
                // The content type is stored by its enum name and is Text unless the caller gives
                // another.
                r["contenttype"] = ct.ToString();
                AddTranslation(r);
                return r;
            }

            /// <summary>
            /// Builds a fresh list on each call, in table order, so ds.Rows[1] is always the second
            /// row added.
            /// </summary>
            public List<DataRow> Rows => Tbl.Rows.Cast<DataRow>().ToList();
            protected override IniObject CreatNewIniObject() => new IniObjectDummy();
            /// <summary>
            /// Returns the live table rather than a copy, so changes made by bulk operations show
            /// up on it directly.
            /// </summary>
            public override DataTable GetTranslations(PrgSinkIF ps) => Tbl;
            protected override HistIF GetHistoryObject() => throw new NotSupportedException();
            public override ApplicationType ApplicationType => throw new NotSupportedException();
            public override FileType FileType => throw new NotSupportedException();
            /// <summary>
            /// Only two cultures. The capability flags allow new records but no import, export,
            /// save or font change.
            /// </summary>
            public override int MaxCultures => 2;
            public override bool CanImport => false;
            public override bool CanExport => false;
            public override bool CanSave => false;
            public override bool CanAddNewRecords => true;
            public override bool CanChangeFonts => false;
            public override bool SupportsWinCCTags => false;
            public override bool SupportsContextInformation => false;
            public override bool Open(PrgSinkIF ps) => true;
            public override void Close() { }
            public override void Dispose() { }
            public override ColDefGrp GetTranslationColumns() => throw new NotSupportedException();
            public override int GetTextCount(PrgSinkIF ps) => Tbl.Rows.Count;
            public override List<ImportedFileInfo> ImportedFiles => throw new NotSupportedException();
            /// <summary>
            /// No row has a file name. LockCell always grants the lock and UnlockCell does nothing;
            /// the other unsupported members throw NotSupportedException.
            /// </summary>
            public override string getFileName(DataRow row) => null;
            public override List<KeyValuePair<TEContentType, TxtPair>> getRawTxts(PrgSinkIF ps) => throw new NotSupportedException();
            public override int ImportTranslations(TranslationMemoryIF tm, PrgSinkIF ps, List<DataRow> rows, TMRawCacheIF tmc, bool overwrite, List<Cul> usedTgts, bool updTM) => throw new NotSupportedException();
            public override void ImportData(PrgSinkIF ps, DataTable tbl, Cul src, Cul tgt) => throw new NotSupportedException();
            public override bool LockCell(string tbl, object id, string col, string cul) => true;
            public override void UnlockCell(string tbl, object id, string col, string cul) { }
            public override ValueValidationType IsValidValue(string col, object val) => throw new NotSupportedException();
            public override int GetTermCount(string t) => throw new NotSupportedException();
            public override Dictionary<string, DictionaryType> GetTrmList() => throw new NotSupportedException();
            public override List<SimTrnDS> GetTranslationsMatchingTerm(PrgSinkIF ps, string src, CulPair cp) => throw new NotSupportedException();
            public override string[] GetStatisticsText(Cul c) => throw new NotSupportedException();
        }

        // A translation memory that only holds its loaded entries.
        private sealed class MemTM : TranslationMemoryIF
        {
            /// <summary>
            /// Wraps a TMRawCache that a test builds from its own entries. The three events accept
            /// and drop any handler, HasTemporaryEntries is always false, and the other lookups and
            /// edits throw NotSupportedException.
            /// </summary>
            public MemTM(TMRawCacheIF tm) { LoadedTM = tm; }
            public TMRawCacheIF LoadedTM { get; }
            public event EventHandler DataChanged { add { } remove { } }
            public event DataSourceWarningHandler DataSourceWarning { add { } remove { } }
            public event TMDataChangedEventHandler DataChangedEx { add { } remove { } }
            public void RemoveEntry(Guid uid) => throw new NotSupportedException();
            public List<string> toRawTxts(PrgSinkIF ps, CulPair cp, bool useCulOnly) => throw new NotSupportedException();
            public List<TxtPair> toRawTxtPairs(PrgSinkIF ps, CulPair cp, bool useCulOnly) => throw new NotSupportedException();
            public void Open(PrgSinkIF ps) { }
            public void Open2(PrgSinkIF ps, CulPair cp) { }
            public string Name => "tm";
            public bool LockChanges { get; set; }
            public void UpdateEntry(TxtPair tp, TEContentType ct, CulPair cp, string n) => throw new NotSupportedException();
            public DictionaryType Type => DictionaryType.PGTM;
            public void PrepareTranslationMemory(Cul src) { }
            public int CreateEntries(PrgSinkIF ps, string prj, CulPair cp2, List<KeyValuePair<TEContentType, TxtPair>> doc) => throw new NotSupportedException();
            public Cul LoadMainCul => throw new NotSupportedException();
            public CulPair cp => throw new NotSupportedException();
            public void ConvertTemporaryEntries(PrgSinkIF ps, string fn) => throw new NotSupportedException();
            public bool HasTemporaryEntries(string fn) => false;
            public void ImportTmx(PrgSinkIF ps, TmxBody tmx) => throw new NotSupportedException();
            public TmxBody ExportTmx() => throw new NotSupportedException();
            public List<SimTrnTM> GetSimilarTranslations(PrgSinkIF ps, string text, TEContentType ct, CulPair cp2, bool Culonly, string prj) => throw new NotSupportedException();
            public void Reload(PrgSinkIF ps, bool useChkCul) { }
            public void Dispose() { }
        }

        /// <summary>
        /// Carries the callback shell that BulkOpAutoTranslate reaches through WinTrans in
        /// AutoTranslationStopsWithTheServicesMessage.
        /// </summary>
        private sealed class Win : IBulkDelegateCallbackSource
        {
            public BulkDelegateCallBacksBase Callback { get; set; }
        }

        // the source texts of the rows a filter keeps
        private static List<string> Kept(MemDS ds, FilterAbs<DataRow> f) =>
            f.ApplyFilter(PrgSinkDummy.I, ds.Rows).Select(r => r.getTxtRaw(ds.EffSrcCul)).ToList();

        /// <summary>
        /// Binds a new Session, with the given user settings (null by default), to ds before the
        /// shell is built, so the session and the operation work on the same table.
        /// </summary>
        private static BulkDelegateCallBacksShell Shell(MemDS ds, TEUserSettingsIF us = null)
        {
            var s = new Session(us);
            s.Set(ds, null);
            return new BulkDelegateCallBacksShell(s, ds, null);
        }

        [Fact]
        public void SourceAndTargetMustAgree()
        {
            var ds = new MemDS();
            ds.Add("Motor 12 an.", "Motor 13 on.");
            ds.Add("Pumpe 7: aus", "Pump 7 off");
            ds.Add("Ventil", "Ventil");
            ds.Add("Motor", "Engine");
            ds.Add("Motor", "Motor");
            ds.Add("Zeile a\r\nZeile b", "Line a");

            // Each FilterSimilarity keeps rows whose source and target differ in the chosen items.
            // With digits, "12" against "13" keeps the first row, while both sides of the pump row
            // contain 7. With the ':' character, only "Pump 7 off" lacks the colon. With the
            // string "an", only "Motor 12 an." has it without its target having it.
            Assert.Equal(new[] { "Motor 12 an." }, Kept(ds, new FilterSimilarity(SimilarityType.Digits, null, null, ds.EffCuls, true)));
            Assert.Equal(new[] { "Pumpe 7: aus" }, Kept(ds, new FilterSimilarity(SimilarityType.Characters, new List<char> { ':' }, null, ds.EffCuls, true)));
            Assert.Equal(new[] { "Motor 12 an." }, Kept(ds, new FilterSimilarity(SimilarityType.Strings, null, new List<string> { "an" }, ds.EffCuls, true)));
            // Adding "Motor" brings in the "Motor"/"Engine" row. "Motor"/"Motor" has the word on
            // both sides and "an" on neither, so it stays out.
            Assert.Equal(new[] { "Motor 12 an.", "Motor" }, Kept(ds, new FilterSimilarity(SimilarityType.Strings, null, new List<string> { "Motor", "an" }, ds.EffCuls, true)));
            // FilterEqualTranslations keeps rows whose target equals the source ("Ventil" and the
            // second "Motor"). FilterSimilarTranslations keeps both "Motor" rows: they share a
            // source but have the targets "Engine" and "Motor".
            Assert.Equal(new[] { "Ventil", "Motor" }, Kept(ds, new FilterEqualTranslations(ds.EffCuls)));
            Assert.Equal(new[] { "Motor", "Motor" }, Kept(ds, new FilterSimilarTranslations(ds.EffCuls)));
            // Keeps the row with two source lines and one target line.
            Assert.Equal(new[] { "Zeile a\r\nZeile b" }, Kept(ds, new FilterLineCount(ds.EffCuls)));
        }

        [Fact]
        public void FormatsAndTagsMustAgree()
        {
            var ds = new MemDS();
            ds.Add("<text>Motor <b>an</b></text>", "<text>Motor on</text>", TEContentType.WinCCFlex);
            ds.Add("<text>Motor <field type=\"tag\"><handle>7</handle><length>4</length></field></text>", "<text>Motor</text>", TEContentType.WinCCFlex);
            ds.Add("<text>Motor <b>an</b></text>", "<text>Motor <b>on</b></text>", TEContentType.WinCCFlex);
            ds.Add("<b>an</b>", "on");

            // Row 0 drops the <b> format in its target and is kept, while row 2 keeps the format.
            // The Text row "<b>an</b>" is not kept even though its target has no format.
            Assert.Equal(new[] { "<text>Motor <b>an</b></text>" }, Kept(ds, new FilterXMLFormats(ds.EffCuls)));
            // Row 1's source holds a field of type tag that its target lacks, so both tag filters
            // keep only that row. Its source is read back from the row rather than retyped.
            Assert.Equal(new[] { ds.Rows[1].getTxtRaw(ds.EffSrcCul) }, Kept(ds, new FilterXMLTagHasTag(ds.EffCuls)));
            Assert.Equal(new[] { ds.Rows[1].getTxtRaw(ds.EffSrcCul) }, Kept(ds, new FilterXMLTagsMismatch(ds.EffCuls)));
        }

        [Fact]
        public void LengthFilters()
        {
            var ds = new MemDS();
            ds.Add("Motor", "Motor on");
            ds.Add("Pumpe aus", "Pump");
            ds.Add("Ein\r\nAus", "Switched\r\noff");
            // "max5" allows 5 characters, and the target "Motor on" has 8.
            ds.Rows[0].setLenRef("max5");
            ds.LengthInfos.Add("max5", new LengthInfo("max5", 5));
            // a width limit in pixels, measured with the font stored for it (6 pixels a character)
            ds.Rows[1].setLenRef("w20");
            // The font maps each letter of "Pump" to 6 by 10 pixels, so "Pump" measures 4 × 6 = 24
            // pixels against the 20 allowed.
            ds.LengthInfos.Add("w20", new LengthInfo("w20", w: 20, fc: new Telvinia.TE.Forms.FontCalcCSV("f6", "Pump".ToDictionary(c => c, c => new System.Drawing.Size(6, 10)))));

            // Taken whole, only the third target is over 10 characters: "Switched\r\noff" counts
            // 13 with its line break. With the last argument true, no row is kept, which fits
            // measuring each line separately (8 and 3).
            Assert.Equal(new[] { "Ein\r\nAus" }, Kept(ds, new FilterLengthAbsolute(ds.EffTgtCul, 10, OrdRel.gt, false)));
            Assert.Empty(Kept(ds, new FilterLengthAbsolute(ds.EffTgtCul, 10, OrdRel.gt, true)));
            // At 250%, no whole text qualifies: 13/8 is about 162% and 8/5 is 160%. With the flag
            // true, the line "Ein" (3) against "Switched" (8) gives about 267%, so that row is
            // kept.
            Assert.Empty(Kept(ds, new FilterLengthRelative(ds.EffCuls, 250, false)));
            Assert.Equal(new[] { "Ein\r\nAus" }, Kept(ds, new FilterLengthRelative(ds.EffCuls, 250, true)));
            // Rows 0 and 1 exceed their LengthInfo limits. Row 2 has no length key and is not
            // kept.
            Assert.Equal(new[] { "Motor", "Pumpe aus" }, Kept(ds, new FilterLengthInfo(ds.EffTgtCul, ds.LengthInfos)));

            // the line-count filter on the first column (the source) of its dialog
            var data = new dataFilterLineTarget(new List<string> { "de", "en" }, new List<string> { ds.EffSrcCul.ColNameText, ds.EffTgtCul.ColNameText }) { index = 0, rel = OrdRel.eq, count = 2 };
            // With rel eq and count 2, only the row whose source text has exactly two lines
            // passes.
            Assert.Equal(new[] { "Ein\r\nAus" }, Kept(ds, new FilterLineCountSingle(data.rel, data.spalte as string, data.count)));
        }

        [Fact]
        public void TargetTextProperties()
        {
            var ds = new MemDS();
            ds.Add("Motor", "MOTOR ON");
            ds.Add("Pumpe", "Pump OFF");
            ds.Add("Ventil", "vallve ÿ");
            ds.Add("Fehler", "errror");
            // Marks code points 32 to 126, the printable ASCII range, as allowed.
            var ascii = Enumerable.Range(32, 95).ToDictionary(p => (char)p, p => true);

            // The result fits a minimum share of 0.5 upper-case letters. "Pump OFF" has 4 of 7
            // letters upper-case (about 57%) and is kept with "MOTOR ON", while the all-lower-case
            // targets are not.
            Assert.Equal(new[] { "Motor", "Pumpe" }, Kept(ds, new FilterUppercase(ds.EffTgtCul, 0.5)));
            // Only "vallve ÿ" contains a character outside the map (ÿ is 255). With the last
            // argument true, the choice flips to the other three rows.
            Assert.Equal(new[] { "Ventil" }, Kept(ds, new FilterCodepage(ascii, ds.EffTgtCul.ColNameText, false)));
            Assert.Equal(new[] { "Motor", "Pumpe", "Fehler" }, Kept(ds, new FilterCodepage(ascii, ds.EffTgtCul.ColNameText, true)));
            // This test needs the en_US Hunspell dictionary and affix files at these paths.
            // "vallve" and "errror" are the targets with misspelt words.
            using (var sc = new SpellCheck("/usr/share/hunspell/en_US.dic", "/usr/share/hunspell/en_US.aff"))
                Assert.Equal(new[] { "Ventil", "Fehler" }, Kept(ds, new FilterSpelling(ds.EffTgtCul, sc)));
        }

        [Fact]
        public void RowMarkFilters()
        {
            var ds = new MemDS();
            ds.Add("a", "a").setAmb(true);
            ds.Add("b", "b").setUBelneren(true);
            ds.Add("c", "c").setES(ds.EffTgtCul, EditState.Question);
            // Row d carries flag bits 0b110, and row e carries only 0b010.
            ds.Add("d", "d").setFlags(ds.EffTgtCul, 0b110);
            ds.Add("e", "e").setFlags(ds.EffTgtCul, 0b010);

            Assert.Equal(new[] { "a" }, Kept(ds, new FilterAmbiguousCompression()));
            Assert.Equal(new[] { "b" }, Kept(ds, new FilterUncompressed()));
            Assert.Equal(new[] { "c" }, Kept(ds, new FilterEditState(new List<EditState> { EditState.Question }, ds.EffTgtCul)));
            // The expected result shows the first mask must be set and the second clear: row d
            // also has 0b100 and is dropped, while row e is kept.
            Assert.Equal(new[] { "e" }, Kept(ds, new FilterFlags(0b010, 0b100, ds.EffTgtCul)));
        }

        [Fact]
        public void TranslationMemoryFilters()
        {
            var ds = new MemDS();
            ds.Add("Motor an", "motor on");
            ds.Add("Motor aus", "engine off");
            ds.Add("Pumpe", "pump");
            ds.Add("Ventil", "valve");
            // The memory holds "Motor an" and "Motor aus" once each; "motor off" differs from that
            // row's target "engine off". It holds "Pumpe" twice, with the targets "pump" and
            // "pumps", and has no entry for "Ventil".
            var tus = new[] { ("Motor an", "motor on"), ("Motor aus", "motor off"), ("Pumpe", "pump"), ("Pumpe", "pumps") }
                .Select(p => (TUIF)new TUTE(Guid.NewGuid(), new TxtPair(p.Item1, p.Item2), ds.EffCuls, TEContentType.Text, null, false)).ToList();
            var tm = new MemTM(new TMRawCache("tm", false, ds.EffCuls, tus));
            var opts = new FilterTMopts { Threshold = 1.0, caseSens = true };

            // With the fifth argument false, only "Motor aus" is kept: its source is in the memory
            // but its target matches no stored translation. "Ventil", absent from the memory, is
            // not kept either way.
            Assert.Equal(new[] { "Motor aus" }, Kept(ds, new FilterNoTranslationMemoryMatch(ds.EffCuls, true, tm, opts, false, null)));
            // With the fifth argument true, the rows whose target equals a stored translation are
            // kept instead.
            Assert.Equal(new[] { "Motor an", "Pumpe" }, Kept(ds, new FilterNoTranslationMemoryMatch(ds.EffCuls, true, tm, opts, true, null)));
            // "Pumpe" is the only source with two memory entries.
            Assert.Equal(new[] { "Pumpe" }, Kept(ds, new FilterTMMultiMatchesCache(ds.EffCuls, tm, null)));
        }

        // the filters that spread the rows over threads (BGWMulti) keep the same rows in the same order
        private sealed class ThreadedEqual : IFilter
        {
            private readonly CulPair cp;
            public ThreadedEqual(CulPair cp) : base(true, 3, 4) { this.cp = cp; }
            /// <summary>
            /// Decides a single row: kept when its source and target texts are identical.
            /// </summary>
            public override bool lineDelegate(DataRow row) => row.getTxtRaw(cp.Src) == row.getTxtRaw(cp.Tgt);
        }

        [Fact]
        public void ThreadedFilteringKeepsRowsInOrder()
        {
            var ds = new MemDS();
            for (int i = 0; i < 50; i++)
                ds.Add(i.ToString(), i % 3 == 0 ? i.ToString() : "x");
            Assert.Equal(Enumerable.Range(0, 50).Where(i => i % 3 == 0).Select(i => i.ToString()), Kept(ds, new ThreadedEqual(ds.EffCuls)));
        }

        // the grid's row cache (DataRowCacheTrn) on a table with a number column
        private static DataRowCacheTrn NumberCache(params object[] numbers)
        {
            // "nr" is the key column handed to the cache and is filled 1, 2, 3 …; "n" holds the
            // given values, and DBNull leaves a cell empty.
            var t = new DataTable();
            t.Columns.Add("nr", typeof(int));
            t.Columns.Add("n", typeof(int));
            for (int i = 0; i < numbers.Length; i++) t.Rows.Add(i + 1, numbers[i]);
            var cds = new ColDefGrp();
            // One ColDef per table column, named after the column.
            foreach (DataColumn c in t.Columns) cds.Add(new ColDef(c.ColumnName, ColDefTbl.Trns, c.ColumnName, "", "", false));
            return new DataRowCacheTrn(t, cds, "nr", () => false, true);
        }

        [Fact]
        public void RowCacheFindsTheShownRowsAfterASort()
        {
            var cache = NumberCache(5, 9, 1);
            // A descending sort on column 1 ("n") orders 9, 5, 1, which is nr 2, 1, 3. GetRowIndex
            // turns each nr into its shown position: nr 1 → 1, nr 2 → 0, nr 3 → 2.
            cache.Sort(1, SortOrderEnum.Descending, false);
            Assert.Equal(new[] { 1, 0, 2 }, new[] { 1, 2, 3 }.Select(cache.GetRowIndex));
        }

        [Fact]
        public void RowCacheSortsANumberColumnWithEmptyCells()
        {
            var cache = NumberCache(5, DBNull.Value, 1);
            // In ascending order, the empty cell of nr 2 comes before 1 (nr 3) and 5 (nr 1), and
            // the sort runs on DBNull without throwing.
            cache.Sort(1, SortOrderEnum.Ascending, false);
            Assert.Equal(new[] { 2, 3, 1 }, cache.RowsFiltered.Select(r => (int)r["nr"]));
        }

        [Theory]
        [InlineData("mnuFormatTextUpperCasing", "Motor an", "motor start", "MOTOR START")]
        [InlineData("mnuFormatTextLowerCasing", "Motor an", "Motor START", "motor start")]
        [InlineData("mnuFormatTextChangeCasing", "Motor an", "Motor Start", "mOTOR sTART")]
        [InlineData("mnuFormatTextCapitalizeAll", "Motor an", "motor start", "Motor Start")]
        [InlineData("mnuFormatTextCapitalizeFirst", "Motor an", "motor start", "Motor start")]
        [InlineData("mnuFormatTextKanaFullwidth", "Motor an", "ｶﾀｶﾅ", "カタカナ")]
        [InlineData("mnuFormatTextKanaHalfwidth", "Motor an", "カタカナ", "ｶﾀｶﾅ")]
        [InlineData("mnuFormatTextAsianFullToASCII", "Motor an", "ＡＢＣ１２３", "ABC123")]
        [InlineData("mnuFormatInsertRLE", "Motor an", "a\nb", "\u202Ba\n\u202Bb")]
        [InlineData("mnuFormatDeleteRLE", "Motor an", "\u202Ba\n\u202Bb", "a\nb")]
        [InlineData("mnuEditTextRemoveTrailingSpaces", "Motor an", " motor \r\n start ", " motor\r\n start")]
        [InlineData("mnuEditTextRemoveLeadingSpaces", "Motor an", " motor \r\n start ", "motor \r\nstart ")]
        [InlineData("mnuEditTextCopySource1Target", "Motor an", "x", "Motor an")]
        [InlineData("mnuEditTextClearTarget", "Motor an", "motor on", "")]
        public void BulkOperationChangesTheTargetOfEveryRow(string key, string src, string tgt, string expected)
        {
            // Two identical rows show the operation reaches every row, not only the first. The
            // source text matters only in the copy case. Start is expected to return false.
            var ds = new MemDS();
            ds.Add(src, tgt);
            ds.Add(src, tgt);
            Assert.False(BulkDelegateInitFact.CreateBulkOpDelegateShell(key, Shell(ds)).Start());
            Assert.All(ds.Rows, r => Assert.Equal(expected, r.getTxtRaw(ds.EffTgtCul)));
        }

        // clearing a WinCC flexible target keeps its fields, each once
        [Fact]
        public void ClearTargetKeepsTheFields()
        {
            // One field of type tag and one of type placeholder, set between plain words in the
            // target.
            const string tag = "<field type=\"tag\"><handle>7</handle><length>4</length></field>", ph = "<field type=\"placeholder\"><index>1</index></field>";
            var ds = new MemDS();
            ds.Add("<text>Motor</text>", "<text>Motor " + tag + " an " + ph + "</text>", TEContentType.WinCCFlex);
            BulkDelegateInitFact.CreateBulkOpDelegateShell("mnuEditTextClearTarget", Shell(ds)).Start();
            // The words "Motor " and " an " go, and the two fields remain side by side in their
            // original order.
            Assert.Equal("<text>" + tag + ph + "</text>", ds.Rows[0].getTxtRaw(ds.EffTgtCul));
        }

        [Fact]
        public void BulkOperationsOnEditStatesFlagsAndMarks()
        {
            var ds = new MemDS();
            DataRow row = ds.Add("a", "b");
            void run(string key) => BulkDelegateInitFact.CreateBulkOpDelegateShell(key, Shell(ds)).Start();

            // Each key sets the target's edit state outright, whatever it was before, ending back
            // at NotEdited.
            foreach (var (key, es) in new[] { ("mnuEditStateEdited", EditState.Edited), ("mnuEditStateQuestion", EditState.Question),
                ("mnuEditStateNeedsCorrection", EditState.NeedsCorrection), ("mnuEditStateTranslated", EditState.Translated),
                ("mnuEditStateApproved", EditState.Approved), ("mnuEditStateNotEdited", EditState.NotEdited) })
            {
                run(key);
                Assert.Equal(es, row.getEditState(ds.EffTgtCul));
            }

            // The flags build up on the one row. Imported sets bit 0 (1), Set1 adds bit 1 (0b11)
            // and Set5 adds bit 5 (0b100011). Clear1 removes bit 1 (0b100001), ClearAll drops the
            // numbered bits but keeps bit 0 (0b1), and NotImported clears bit 0 (0).
            foreach (var (key, flags) in new[] { ("mnuCustomFlagsImported", 0b1L), ("mnuCustomFlagsSet1", 0b11L), ("mnuCustomFlagsSet5", 0b100011L),
                ("mnuCustomFlagsClear1", 0b100001L), ("mnuCustomFlagsClearAll", 0b1L), ("mnuCustomFlagsNotImported", 0L) })
            {
                run(key);
                Assert.Equal(flags, row.getFlags(ds.EffTgtCul));
            }

            // The mark is set by hand first, so the assertion shows the operation clearing it.
            row.setUBelneren(true);
            run("mnuEditTextUnsetUncompressed");
            Assert.False(row.getUBelneren());
        }

        [Fact]
        public void DummyTranslationFillsTargetsWithSampleText()
        {
            var ds = new MemDS();
            ds.Add("Motor an", "");
            // The sample text fills the empty target of "Motor an", and the expected result is its
            // first three words.
            var model = new DummytranslateModelWord("Lorem ipsum dolor sit amet", 150, true, true);
            // Built from BareDummyTranslate and the key's init object instead of through
            // CreateBulkOpDelegateShell, so the test can hand in its own model.
            new BulkOpGenericShell(new BareDummyTranslate(() => model), BulkDelegateInitFact.CreateIniObject("mnuEditTextDummyTranslate"), Shell(ds)).Start();
            Assert.Equal("Lorem ipsum dolor", ds.Rows[0].getTxtRaw(ds.EffTgtCul));
        }

        [Fact]
        public void AutoTranslationStopsWithTheServicesMessage()
        {
            var ds = new MemDS("ja-JP");
            ds.Add("Motor an", "");
            // The target culture is ja-JP, and the user settings are created with "Te".
            var op = new BulkOpAutoTranslate { WinTrans = new Win { Callback = Shell(ds, new TEUserSettings("Te")) } };
            op.PrepareDialog();
            op.PrepareStart();
            // The row delegate is called directly on the first row after PrepareDialog and
            // PrepareStart.
            var e = Assert.Throws<AutoTranslateException>(() => op.Operation.rowDel(ds.Rows[0], op));
            // The exception carries the text of a __cultureUnavailable__ TranslationResult, and
            // the target is left empty.
            Assert.Equal(new TranslationResult(TranlateResultEnum.__cultureUnavailable__).ErrorTxt(), e.Message);
            Assert.Equal("", ds.Rows[0].getTxtRaw(ds.EffTgtCul));
        }

        [Fact]
        public void MenuTextsOfABulkOperation()
        {
            BulkDelegateInit ini = BulkDelegateInitFact.CreateIniObject("mnuFormatTextUpperCasing");
            // For a key, the init object gives "frmMain." plus the key as menu text key, the key
            // itself as item name, and "progress.Convert" as description.
            Assert.Equal(("frmMain.mnuFormatTextUpperCasing", "mnuFormatTextUpperCasing", "progress.Convert"),
                (ini.MenuParas.MenuTextKey, ini.MenuParas.MenuItemName, ini.MenuParas.Description));
            Assert.Equal(("info.AskFormatAll", "info.AskFormatAllTitle", "info.AutoRevConverttoUpperBefore", "info.AutoRevConverttoUpperAfter"),
                (ini.YNBoxKey, ini.YNHeader, ini.AutoRevisionKeyBefore, ini.AutoRevisionKeyAfter));
            // A toolbar key keeps its name as the item name as well.
            Assert.Equal("tsbQSDigits", BulkDelegateInitFact.CreateIniObject("tsbQSDigits").MenuParas.MenuItemName);
        }
    }
}
