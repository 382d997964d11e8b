/*
 * xUnit tests that write sample documents through the converters and read them back, comparing
 * cell texts, cultures, file bytes or written markup. xUnit builds a new instance for each test,
 * so each test gets its own temporary folder, which Dispose deletes afterwards. Doc builds a fresh
 * two-culture, two-row document for every call. Texts flattens a document into nested string
 * arrays so that an original and a reloaded document compare by value. The other tests feed
 * hand-written JSON, XAML, TBX, TMX or window-list text to the loaders and check the parsed
 * values, the rewritten output or the exception type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;
using Xunit;

namespace TelviniaTE.Tests
{
    // Conversion (Telvinia.Data.Base): the editor's own JSON model, the TE-CSV/TE-XLSX exchange files, the "convert" command line and the
    // round-trip harness, Lokalise JSON, XBraberix XAML, TBX and TMX, the InTouch strike list.
    public class ConversionTests : IDisposable
    {
        /// <summary>
        /// A random 32-hex-digit name under the temp path keeps tests that run in parallel from
        /// sharing files.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "teconv" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// The recursive delete also removes the 01 to 04 and a/b subfolders that some tests
        /// create.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// One cell holds a semicolon, double quotes, an umlaut and a CRLF, so quoting, encoding
        /// and line breaks are all tested at once.
        /// </summary>
        const string Tricky = "Motor läuft; \"an\"\r\nZeile 2";

        /// <summary>
        /// The name becomes the document's single source file; tests that save under another name
        /// pass that name, such as In.csv or plant.xlsx.
        /// </summary>
        static CommonDoc Doc(string name = "plant.csv")
        {
            var de = CulFac.FromIETF("de-DE");
            var en = CulFac.FromIETF("en-US");
            // Every row lists its cells in this column order, so Clls[0] is German and Clls[1] is
            // English throughout the file.
            var cols = new List<CommonCol> { new CommonCol(new CommonCll(new CllDic(), "de-DE"), de), new CommonCol(new CommonCll(new CllDic(), "en-US"), en) };
            // The English cell of the second row is empty, so empty text must survive every round
            // trip.
            var rows = new List<CommonRow>
            {
                new CommonRow(new RowDic(), new List<CommonCll> { new CommonCll(new CllDic(), Tricky), new CommonCll(new CllDic(), "Motor running") }),
                new CommonRow(new RowDic(), new List<CommonCll> { new CommonCll(new CllDic(), "Pumpe aus"), new CommonCll(new CllDic(), "") }),
            };
            return CommonDoc.fromFmtOther(new DocDic(), SrcData.FromSingleFile(name, FmtEnum.te), cols, rows);
        }

        /// <summary>
        /// Assert.Equal compares these jagged arrays element by element, so row order, cell order
        /// and text must all match.
        /// </summary>
        static string[][] Texts(CommonDoc d) => d.Rows.Select(r => r.Clls.Select(c => c.txt).ToArray()).ToArray();

        [Fact]
        public void TECsvRoundTripKeepsTextsAndCultures()
        {
            string fn = Path.Combine(dir, "plant.csv");
            CvCsToComCsvTE.I.Save2(Doc(), PrgSinkDummy.I, fn);
            CommonDoc back = CvCsToComCsvTE.I.Load(fn);

            // The expected side is a freshly built Doc(), so any change the save made to the
            // original object would not hide a difference.
            Assert.Equal(Texts(Doc()), Texts(back));
            Assert.Equal(new[] { "de-DE", "en-US" }, back.Culs.Select(c => c.IetfLanguageTag));

            string fn2 = Path.Combine(dir, "plant2.csv");
            // Saving the loaded document under a new name must give identical bytes. Any change in
            // quoting, line endings or the culture header would fail here.
            CvCsToComCsvTE.I.Save2(back, PrgSinkDummy.I, fn2, new FileMapperSingle("plant.csv", "plant2.csv"));
            Assert.Equal(File.ReadAllBytes(fn), File.ReadAllBytes(fn2));
        }

        [Fact]
        public void TECsvCellsMayStartWithTheSeparatorOrALineBreak()
        {
            string fn = Path.Combine(dir, "plant.csv");
            CommonDoc d = Doc();
            // A cell that begins with the separator and one that begins with CRLF both need
            // quoting; otherwise the reader would split or end the line early.
            d.Rows[1].Clls[0].txt = ";aus";
            d.Rows[1].Clls[1].txt = "\r\noff";
            CvCsToComCsvTE.I.Save2(d, PrgSinkDummy.I, fn);
            Assert.Equal(Texts(d), Texts(CvCsToComCsvTE.I.Load(fn)));
        }

        // lines ended by a bare line feed (the configured alternative newline) read as lines
        [Fact]
        public void TECsvWithLineFeedsOnlyReads()
        {
            string fn = Path.Combine(dir, "plant.csv");
            CvCsToComCsvTE.I.Save2(Doc(), PrgSinkDummy.I, fn);
            // The replace also reaches the CRLF inside the quoted Tricky cell, so the expected
            // texts are converted the same way, giving "…\"an\"\nZeile 2".
            File.WriteAllText(fn, File.ReadAllText(fn).Replace("\r\n", "\n"));
            Assert.Equal(Texts(Doc()).Select(r => r.Select(t => t.Replace("\r\n", "\n"))), Texts(CvCsToComCsvTE.I.Load(fn)));
        }

        [Fact]
        public void TEXlsxRoundTrip()
        {
            string fn = Path.Combine(dir, "plant.xlsx");
            CvCsToComXlxTE.FilterNO.Save2(Doc("plant.xlsx"), PrgSinkDummy.I, fn);
            // cells keep line breaks as LF, as Excel does
            Assert.Equal(Texts(Doc()).Select(r => r.Select(t => t.Replace("\r\n", "\n"))), Texts(CvCsToComXlxTE.FilterNO.Load(fn)));
        }

        [Fact]
        public void CommandLineConvertKeepsPathCase()
        {
            // The mixed-case names matter because on a case-sensitive file system the load of
            // Out.csv fails if the command changed the case of a path.
            CvCsToComCsvTE.I.Save2(Doc("In.csv"), PrgSinkDummy.I, Path.Combine(dir, "In.csv"));
            CLIDispatcher.I.Full(new List<string> { "convert", "-path", dir, "-infile", "In.csv", "-otfile", "Out.csv", "-format", "te", "-direction", "vice" });

            Assert.Equal(Texts(Doc()), Texts(CvCsToComCsvTE.I.Load(Path.Combine(dir, "Out.csv"))));
        }

        [Fact]
        public void CommandLineArguments()
        {
            // "-InFile" ends up under the key "infile", so option names are lowercased. "-quiet"
            // is followed by another option, so it lands in ValNo as a flag without a value.
            Args a = CLIDispatcher.I.ArrToArgs(new List<string> { "convert", "-InFile", @"C:\Daten\A.xml", "-quiet", "-format", "optPara" });
            Assert.Equal(@"C:\Daten\A.xml", a.ValYs["infile"]);
            Assert.Equal("optPara", a.ValYs["format"]);
            Assert.Equal(new[] { "quiet" }, a.ValNo);
            // Assert.Throws needs exactly Exception, not a subclass: a bare word with no option
            // before it is refused.
            Assert.Throws<Exception>(() => CLIDispatcher.I.ArrToArgs(new List<string> { "convert", "loose" }));

            var ok = CLIDispatcher.I.ArrToArgs(new List<string> { "convert", "-format", "te", "-direction", "vers", "-infile", "a", "-otfile", "b" });
            // Validate belongs to the registered convert job; only the direction value changes
            // between the accepting and the refusing call.
            Assert.True(JobDispatcher.I["convert"].av.Validate(ok));
            ok.ValYs["direction"] = "sideways";
            Assert.False(JobDispatcher.I["convert"].av.Validate(ok));
        }

        /// <summary>
        /// After C# unescaping, the JSON name value decodes to Motor "M1", a newline and ä. The
        /// other members cover a negative integer, a double, true, null, a mixed array holding an
        /// object, and an empty object.
        /// </summary>
        const string Json = "{\"name\": \"Motor \\\"M1\\\"\\n\\u00e4\", \"n\": -12, \"x\": 1.5, \"on\": true, \"none\": null,"
            + " \"list\": [1, \"zwei\", {\"k\": false}], \"leer\": {}}";

        [Fact]
        public void JsonReadWriteRoundTrip()
        {
            var o = CVStrToJson.I.Vice<JObj>(Json);
            Assert.Equal("Motor \"M1\"\nä", o.getJStr("name"));
            Assert.Equal(-12, o.getIntOrMin("n"));
            Assert.Equal(1.5, o.getDbl("x"));
            Assert.True(o.getBoolOrFalse("on"));
            Assert.Null(o["none"]);
            // The keys come back in source order, not sorted.
            Assert.Equal(new[] { "name", "n", "x", "on", "none", "list", "leer" }, o.props.Keys);
            Assert.False((o.getArr("list").list[2] as JObj).getBoolOrTrue("k"));

            string written = CVStrToJson.I.Vers(o);
            // The written text is compared with its own rewrite rather than with Json, so the
            // writer may format differently from the input but must be stable.
            Assert.Equal(written, CVStrToJson.I.Vers(CVStrToJson.I.Vice(written)));
        }

        [Fact]
        public void JsonFileThroughStreams()
        {
            string fn = Path.Combine(dir, "opts.json");
            var o = new JObj();
            o.Add("Typ", "RDL Report");
            o.Add("Version", 1);
            // The dictionary is stored as a nested object and read back through ExtJ.getStrDic.
            o.Add("Salts", new Dictionary<string, string> { { "srv", "s1" } });
            CvCsToJson.I.exSaveToFile(o.toDocAgg(fn), fn, PrgSinkDummy.I);

            JDoc d = CvCsToJson.I.exLoadFromFile(fn, PrgSinkDummy.I).First;
            // Version was added as the int 1 and is read back with getDbl as 1d.
            Assert.Equal(("RDL Report", 1d), (d.getJStr("Typ"), d.getDbl("Version")));
            Assert.Equal("s1", ExtJ.getStrDic(d, "Salts")["srv"]);
        }

        [Fact]
        public void JsonErrors()
        {
            // An unclosed array, an unterminated string and trailing text after the root each
            // raise ExcJSONParse.
            Assert.Throws<ExcJSONParse>(() => CVStrToJson.I.Vice("{\"a\": [1, 2}"));
            Assert.Throws<ExcJSONParse>(() => CVStrToJson.I.Vice("{\"a\": \"open}"));
            Assert.Throws<ExcJSONParse>(() => CVStrToJson.I.Vice("{} rest"));
            // With true as its second argument, JReaderStr still yields the object when text
            // follows the root.
            Assert.NotNull(new JReaderStr("{} rest", true).o);

            var o = CVStrToJson.I.Vice<JObj>("{\"a\": 1}");
            // Reading a number as a string raises ExcJSONDoc. For the missing key "b", the OrSubs
            // and OrMin getters return their fallback instead.
            Assert.Throws<ExcJSONDoc>(() => o.getJStr("a"));
            Assert.Equal("def", o.getJStrOrSubs("b", "def"));
            Assert.Equal(int.MinValue, o.getIntOrMin("b"));
        }

        [Fact]
        public void KatakanaFullAndHalfWidth()
        {
            // Full-width ガ becomes the two characters ｶﾞ, and パ becomes ﾊﾟ; the space and the
            // Latin letter are unchanged. Vers joins the pairs back together.
            var cv = new StrCvKataFullToHalf();
            Assert.Equal("ｶﾞｲﾄﾞ ﾊﾟﾝ A", cv.Vice("ガイド パン A"));
            Assert.Equal("ガイド パン A", cv.Vers("ｶﾞｲﾄﾞ ﾊﾟﾝ A"));
        }

        // the harness of src/Tests: app file -> TE-XLSX (02), copied to 03, -> app file (04)
        class TeRun : StepConversionDirect
        {
            public TeRun(string wrk) { vvFiles = ProjektFilesVV.PartDQuadF(FileExtEnum.csv, wrk, "plant", "plant"); }
            public override ProjektFilesVV vvFiles { get; }
            public override CvCsToComIF Conv => CvCsToComCsvTE.I;
            public override TestCopyEnum CopyOp => TestCopyEnum.copyTE;
        }

        [Fact]
        public void RoundTripHarnessGivesTheAppFileBack()
        {
            // The harness writes into these phase folders, so they must exist before go runs.
            foreach (var p in new[] { "01", "02", "03", "04" }) Directory.CreateDirectory(Path.Combine(dir, p));
            // The app file the harness starts from goes into phase 01.
            CvCsToComCsvTE.I.Save2(Doc(), PrgSinkDummy.I, Path.Combine(dir, "01", "plant.csv"));
            new TeRun(dir).go();
            // through TE-XLSX line breaks come back as LF
            Assert.Equal(Texts(Doc()).Select(r => r.Select(t => t.Replace("\r\n", "\n"))), Texts(CvCsToComCsvTE.I.Load(Path.Combine(dir, "04", "plant.csv"))));
            Assert.True(File.Exists(Path.Combine(dir, "03", "plant.xlsx")));
        }

        /// <summary>
        /// CreateDirectory returns the existing folder if there is one, so Sub can be called again
        /// for the same name.
        /// </summary>
        static string Sub(string d, string s) => Directory.CreateDirectory(Path.Combine(d, s)).FullName;

        [Fact]
        public void LokaliseFolderRoundTrip()
        {
            string a = Sub(dir, "a"), b = Sub(dir, "b");
            // Nested keys become one row each, in document order: menu.file, menu.open and title.
            // The second row is therefore "Öffnen \"x\"".
            File.WriteAllText(Path.Combine(a, "de.json"), "{\"menu\": {\"file\": \"Datei\", \"open\": \"Öffnen \\\"x\\\"\"}, \"title\": \"Titel\"}");
            File.WriteAllText(Path.Combine(a, "en.json"), "{\"menu\": {\"file\": \"File\", \"open\": \"Open\"}, \"title\": \"Title\"}");
            CommonDoc d = CvCsToComLok.I.exLoadCom(Path.Combine(a, "de.json"), PrgSinkDummy.I);
            // The column is found by name rather than by position; loading de.json also picks up
            // en.json, which gives two cultures.
            int de = d.Culs.FindIndex(c => c.Name == "de-DE");
            Assert.Equal(2, d.Culs.Count);
            Assert.Equal(new[] { "Datei", "Öffnen \"x\"", "Titel" }, d.Rows.Select(r => r.Clls[de].txt));
            // The row keeps its key path as the encoded list ["menu", "open"], which is what lets
            // the writer rebuild the nesting.
            Assert.Equal(PFEscProps.I.EncodeList(new[] { "menu", "open" }), d.Rows[1].prps[RowPrpEnum.path]);

            // the writer needs the files of the target folder (the harness copies them there first)
            foreach (var f in new[] { "de.json", "en.json" }) File.WriteAllText(Path.Combine(b, f), "");
            // FileAggregatorLokalise writes every culture file, which is why en.json is checked as
            // well as the reloaded texts.
            CvCsToComLok.I.Save2(d, PrgSinkDummy.I, Path.Combine(b, "de.json"), FileAggregatorLokalise.I);
            Assert.Equal(Texts(d), Texts(CvCsToComLok.I.exLoadCom(Path.Combine(b, "de.json"), PrgSinkDummy.I)));
            Assert.Contains("\"open\": \"Open\"", File.ReadAllText(Path.Combine(b, "en.json")));
        }

        [Fact]
        public void LokaliseTakesOnlyTextsAndObjects()
        {
            // A numeric value is neither text nor an object, so loading throws.
            File.WriteAllText(Path.Combine(dir, "de.json"), "{\"count\": 3}");
            Assert.Throws<Exception>(() => CvCsToComLok.I.exLoadCom(Path.Combine(dir, "de.json"), PrgSinkDummy.I));
        }

        /// <summary>
        /// The sample holds a comment, a keyed entry with an escaped ampersand, and a
        /// StringCollection whose second string keeps its spaces through xml:space, giving three
        /// rows.
        /// </summary>
        const string Xaml = "<ResourceDictionary>\r\n    <!-- Motor -->\r\n    <SYS:String x:Key=\"MotorOn\">Motor &amp; Pumpe ein</SYS:String>\r\n"
            + "    <generic:StringCollection x:Key=\"States\">\r\n        <SYS:String>aus</SYS:String>\r\n"
            + "        <SYS:String xml:space=\"preserve\"> an </SYS:String>\r\n    </generic:StringCollection>\r\n</ResourceDictionary>";

        [Fact]
        public void XBraberixDictionariesRoundTrip()
        {
            string de = Path.Combine(dir, "Dictionary.de.xaml"), en = Path.Combine(dir, "Dictionary.en.xaml");
            File.WriteAllText(de, Xaml);
            // The English twin differs only in its texts, so both files give rows with the same
            // layout.
            File.WriteAllText(en, Xaml.Replace("Motor &amp; Pumpe ein", "Motor &amp; pump on").Replace("aus", "off").Replace(" an ", " on "));
            CommonDoc d = CvCSToComXBraberix.I.exLoadCom(de, PrgSinkDummy.I);
            int i = d.Culs.FindIndex(c => c.Name == "de-DE");
            // &amp; is decoded and the preserved " an " keeps both spaces.
            Assert.Equal(new[] { "Motor & Pumpe ein", "aus", " an " }, d.Rows.Select(r => r.Clls[i].txt));

            // The angle brackets must be written back as &lt; and &gt;, while everything else in
            // the file stays byte for byte.
            d.Rows[0].Clls[i].txt = "Motor <ein>";
            CvCSToComXBraberix.I.Save2(d, PrgSinkDummy.I, de, FileAggregatorXBraberix.I);
            // comments, layout and xml:space stay; the texts are escaped again
            Assert.Equal(Xaml.Replace("Motor &amp; Pumpe ein", "Motor &lt;ein&gt;"), File.ReadAllText(de));
        }

        // attributes on lines of their own and after "= ", a comment with a hyphen
        [Fact]
        public void XBraberixReadsAttributesOnTheirOwnLinesAndCommentsWithAHyphen()
        {
            string de = Path.Combine(dir, "Dictionary.de.xaml");
            // The opening tag spans two lines with a tab and "= \"", and the comment contains a
            // hyphen; both must parse.
            File.WriteAllText(de, "<ResourceDictionary>\r\n    <!-- Motor - Pumpe -->\r\n    <SYS:String\r\n\tx:Key= \"MotorOn\">Motor ein</SYS:String>\r\n</ResourceDictionary>");
            CommonDoc d = CvCSToComXBraberix.I.exLoadCom(de, PrgSinkDummy.I);
            Assert.Equal("Motor ein", d.Rows.Single().Clls[d.Culs.FindIndex(c => c.Name == "de-DE")].txt);
            CvCSToComXBraberix.I.Save2(d, PrgSinkDummy.I, de, FileAggregatorXBraberix.I);
            // On save the split opening tag is written back on one line, with x:Key="MotorOn" and
            // no space after the equals sign.
            Assert.Equal("<ResourceDictionary>\r\n    <!-- Motor - Pumpe -->\r\n    <SYS:String x:Key=\"MotorOn\">Motor ein</SYS:String>\r\n</ResourceDictionary>", File.ReadAllText(de));
        }

        [Fact]
        public void XBraberixKeepsACommentAfterTheLastEntry()
        {
            string de = Path.Combine(dir, "Dictionary.de.xaml");
            // A comment after the last entry must not be lost when the entries are written back.
            string xaml = Xaml.Replace("\r\n</ResourceDictionary>", "\r\n    <!-- Ende -->\r\n</ResourceDictionary>");
            File.WriteAllText(de, xaml);
            CvCSToComXBraberix.I.Save2(CvCSToComXBraberix.I.exLoadCom(de, PrgSinkDummy.I), PrgSinkDummy.I, de, FileAggregatorXBraberix.I);
            Assert.Equal(xaml, File.ReadAllText(de));
        }

        [Fact]
        public void XBraberixRefusesOtherTags()
        {
            // A SYS:Double entry is not a string, so the load throws ErrorTypeException.
            File.WriteAllText(Path.Combine(dir, "Dictionary.de.xaml"), "<ResourceDictionary>\r\n    <SYS:Double x:Key=\"W\">2</SYS:Double>\r\n</ResourceDictionary>");
            Assert.Throws<ErrorTypeException>(() => CvCSToComXBraberix.I.exLoadCom(Path.Combine(dir, "Dictionary.de.xaml"), PrgSinkDummy.I));
        }

        // an ampersand that starts no complete reference stays as text
        [Fact]
        public void XBraberixKeepsStrayAmpersandsAsText()
        {
            string de = Path.Combine(dir, "Dictionary.de.xaml");
            File.WriteAllText(de, "<ResourceDictionary>\r\n    <SYS:String x:Key=\"A\">&am; Motor &quotx &amp; &; &#;</SYS:String>\r\n</ResourceDictionary>");
            // Only &amp; is decoded. The unknown name, the reference without a semicolon, the
            // empty name and the character reference without digits all stay literal.
            Assert.Equal("&am; Motor &quotx & &; &#;", CvCSToComXBraberix.I.exLoadCom(de, PrgSinkDummy.I).Rows[0].Clls[0].txt);
        }

        /// <summary>
        /// Shared cultures for the term tests; cp pairs German as the source with English as the
        /// target.
        /// </summary>
        static readonly Cul cde = CulFac.FromIETF("de-DE"), cen = CulFac.FromIETF("en-US");
        static readonly CulPair cp = new CulPair(cde, cen);

        static TerminologyDummy Termi(string name) => TerminologyDummy.NewDummy(name, cp, PrgSinkDummy.I);

        [Fact]
        public void TbxRoundTripAndImport()
        {
            var t = Termi("plant");
            // The pair adds a German and an English term with a fixed change date, so the compared
            // ChangeDate is predictable.
            t.AddTrm(new TxtPair("Pumpe", "pump"), new DateTime(2024, 3, 1), cp);
            TrmIF v = t.AddTrm(TermType.Term, "Ventil", cde, "", PartOfSpeech.Noun, "Absperrorgan", 50);
            string fn = Path.Combine(dir, "plant.tbx");
            TBXbody body = CvTBXToTCV.I.Vers(new termRequestSgl(t.TC, cp), PrgSinkDummy.I);
            CvCsToComTBX.iso2019.Save2App(new tbxRequest(body, cde), PrgSinkDummy.I, fn, new FileMapperSingle("plant", "plant.tbx"));
            TBXbody back = CvCsToComTBX.iso2019.exLoadApp(fn, PrgSinkDummy.I).body;
            TCIF tc = CvTBXToTCV.I.Vice(back, PrgSinkDummy.I).tc;
            // Sorting by text makes the comparison independent of term order. The "d" date format
            // drops the time of day.
            string Terms(TCIF c) => string.Join(";", c.Trms.OrderBy(p => p.Txt).Select(p => $"{p.Txt}|{p.Cul}|{p.UID}|{p.RelID}|{p.POS}|{p.Dsc}|{p.ChangeDate:d}"));
            Assert.Equal(Terms(t.TC), Terms(tc));

            var imp = Termi("copy");
            // Importing into an empty termbase must reproduce every term field that the compare
            // string lists.
            imp.ImportTrm(PrgSinkDummy.I, back, DateTime.MinValue, ImportModes.External);
            Assert.Equal(Terms(t.TC), Terms(imp.TC));
        }

        [Fact]
        public void TbxKeepsItsSchemaModels()
        {
            var t = Termi("plant");
            t.AddTrm("Pumpe", cde);
            // A hand-built body carries a schema model and a body attribute that the converter did
            // not produce, so the test can see whether they survive save and load.
            var body = new TBXbody("dsc", "plant", new List<tbxModel> { tbxModel.xml2 }, new Dictionary<string, string> { { "id", "main" } });
            CvTBXToTCV.I.Vers(new termRequestSgl(t.TC, cp), PrgSinkDummy.I).Rows.ForEach(body.Add);
            string fn = Path.Combine(dir, "plant.tbx");
            CvCsToComTBX.iso2019.Save2App(new tbxRequest(body, cde), PrgSinkDummy.I, fn, new FileMapperSingle("plant", "plant.tbx"));
            TBXbody back = CvCsToComTBX.iso2019.exLoadApp(fn, PrgSinkDummy.I).body;
            // Only the hrefs are compared, so the model objects need not be the same instances.
            Assert.Equal(new[] { tbxModel.xml2.href }, back.models.Select(p => p.href));
            // and the attributes of its body stay on the body
            Assert.Equal("main", back.atts["id"]);
        }

        // A known term is taken from the file only if it changed there after the export, and then as the mode says.
        [Theory]
        [InlineData(ImportModes.External, true, true)]
        [InlineData(ImportModes.Internal, false, true)]
        [InlineData(ImportModes.Internal, true, false)]
        [InlineData(ImportModes.LastChanged, true, false)]
        [InlineData(ImportModes.Manual, false, true)]
        public void TbxImportModes(ImportModes mode, bool dbChangedLater, bool taken)
        {
            // Timeline for this theory: the term is dated 2023-01-01, the export 2024-01-01 (the
            // importer's last argument), the file edit 2024-02-01 and the optional database edit
            // 2024-03-01.
            var t = Termi("plant");
            t.AddTrm(new TxtPair("Pumpe", "pump"), new DateTime(2023, 1, 1), cp);
            TBXbody body = CvTBXToTCV.I.Vers(new termRequestSgl(t.TC, cp), PrgSinkDummy.I);
            term x = body.Rows[0].LangSecs.First(p => p.cul == cde).Terms[0];
            x.txt = "Kreiselpumpe";
            x.chd = new DateTime(2024, 2, 1);
            // The TBX term id is the termbase Guid as text. Its database date is set after the
            // file's, so LastChanged keeps the database and Internal refuses the file.
            if (dbChangedLater) t.TC.getTrm(new Guid(x.id)).ChangeDate = new DateTime(2024, 3, 1);

            var updated = new List<string>();
            // The update callback logs the bare text and the new-term callback prefixes "new ", so
            // the expected lists show that a taken change updates and never adds.
            new TerminologyImporter(t.TC, p => updated.Add(p.Txt), p => updated.Add("new " + p.Txt), r => { }, mode, new DateTime(2024, 1, 1)).impTBX(body);
            Assert.Equal(taken ? new[] { "Kreiselpumpe" } : new string[0], updated);
        }

        [Fact]
        public void TmxExportAndRead()
        {
            var dt = new DateTime(2024, 3, 1, 10, 20, 30);
            string fa = Path.Combine(dir, "a.tmx"), fb = Path.Combine(dir, "b.tmx");
            // The texts contain < and &, so the TMX writer must escape them; InnerText below reads
            // the decoded value.
            new AdaTMX(new Telvinia.TE.Ops.Logger2(Telvinia.TE.Ops.Timer2.I, true), fa, "de-DE",
                new List<TUIF> { new TUTE(Guid.NewGuid(), "Pumpe <an>", "pump & on", cp, TEContentType.Text, "prj", false, dt, "anna", dt, "bert") });
            var x = new XmlDocument();
            x.Load(fa);
            Assert.Equal("de-DE", x.SelectSingleNode("/tmx/header/@srclang").Value);
            Assert.Equal(("PlainText", "TE"), (x.SelectSingleNode("/tmx/header/@datatype")?.Value, x.SelectSingleNode("/tmx/header/@creationtool")?.Value));
            // The second tuv is the English variant.
            Assert.Equal("pump & on", x.SelectSingleNode("/tmx/body/tu/tuv[2]/seg").InnerText);

            var tu = new TUTMX(Guid.NewGuid(), TEContentType.Text, true);
            tu.Add(cde, TUV.FromTMX("Pumpe <an>", dt, "anna", dt, "bert"));
            // The English creation date is one day earlier, so the reader must keep the dates of
            // each variant apart.
            tu.Add(cen, TUV.FromTMX("pump & on", dt, "anna", dt.AddDays(-1), "bert"));
            var root = new XROOT("b.tmx");
            root.Add(new XTagXML());
            root.Add(CvXMLToTmx.I.Vers(new TmxBody { SrcCul = cde, TMOrigin = "tm", tus = new List<TUIF> { tu } }));
            // Container elements get line breaks outside and inside, while xml, prop and seg get
            // them only outside, so segment text gets no added whitespace.
            var nl = new[] { "tmx", "header", "body", "tu", "tuv" }.ToDictionary(p => p, p => XMLNewLineEnum.outerAndInner);
            foreach (var p in new[] { "xml", "prop", "seg" }) nl.Add(p, XMLNewLineEnum.outerOnly);
            var xml = new CvCsToXml(XmlWsEnum.Generate, new SortedDictionary<string, XMLNewLineEnum>(nl), XMLConf.TMX);
            xml.exSaveToFile(new XROOTAgg(root), fb, PrgSinkDummy.I);
            // XmlDocument.Load throws if the written file is not well-formed.
            new XmlDocument().Load(fb);

            TmxBody back = CvXMLToTmx.I.Vice(xml.exLoadFromFile(fb, PrgSinkDummy.I).First.SelectSingleNode("tmx"));
            TUIF b = back.tus.Single();
            Assert.Equal((cde, tu.tuid, true, TEContentType.Text), (back.SrcCul, b.tuid, b.tmp, b.ct));
            Assert.Equal(("pump & on", dt, "anna", dt.AddDays(-1), "bert"), (b[cen].txt, b[cen].chd, b[cen].chu, b[cen].crd, b[cen].cru));
        }

        [Fact]
        public void TmxDatesDoNotDependOnTheUserCulture()
        {
            var old = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // th-TH defaults to the Thai Buddhist calendar, so parsing with the current
                // culture would give a year other than 2024.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                Assert.Equal(new DateTime(2024, 3, 1, 10, 20, 30), PFDTTMX.ExTMXFromString("20240301T102030Z"));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = old; }
        }

        [Fact]
        public void StrikeListFromWindowList()
        {
            // The part of the file name before the suffix becomes the File of every entry, "Plant"
            // here.
            string fn = Path.Combine(dir, "Plant_ww_wdws.csv");
            // Numbers with leading zeros and names after one or two spaces come back as 12 and 345
            // and as trimmed names.
            File.WriteAllText(fn, "00012 Overview\r\n00345  Pumps hall\r\n");
            BlackWhiteList sl = CvCsToComIntImgLst.I.exLoadApp(fn, PrgSinkDummy.I);
            Assert.Equal(new[] { "Plant|12|Overview", "Plant|345|Pumps hall" }, sl.Rows.Select(e => $"{e.File}|{e.INumber}|{e.ImgName}"));

            // unchecked images are kept, an unknown image or file is an error
            Assert.True(MatchOpts.DEFAULT.useImage2("Plant", "345", sl));
            // Unknown image numbers and unknown files throw instead of being skipped.
            Assert.Throws<Exception>(() => MatchOpts.DEFAULT.useImage2("Plant", "7", sl));
            Assert.Throws<Exception>(() => MatchOpts.DEFAULT.useImage2("Other", "12", sl));

            // A line with a semicolon and an extra field is refused; ThrowsAny accepts any
            // exception type.
            File.WriteAllText(fn, "00012 Overview;x\r\n");
            Assert.ThrowsAny<Exception>(() => CvCsToComIntImgLst.I.exLoadApp(fn, PrgSinkDummy.I));
        }
    }
}
