using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OfficeOpenXml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource.CVMore;
using Telvinia.TE.DataSource.IntouchXml;
using Xunit;
using System;

namespace TelviniaTE.Tests
{
    // InTouch XML (Telvinia.TE.DataSource.IntouchXml) and CVMore conversions: InTouch windows through the "convert" command, the InTouch document
    // to the common document and back, Siemens PL workbooks, strike lists (black/white lists), TIA project lists.
    public class ConversionCVMoreTests
    {
        static string dir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ds18cv", Path.GetRandomFileName());
            Directory.CreateDirectory(d);
            return d;
        }

        // the convert command knows the InTouch formats once their plugins are handed to it (PluginLoad's job)
        [Fact]
        public void IntouchXmlWindowsThroughTheConvertCommand()
        {
            if (!CmdExecutorCv.I.Formats2.Contains(FmtEnum.intouchxmlwin))
                JobDispatcher.I["convert"].AddPluginIF(new PluginIntWin());
            string d = dir();
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ConversionCVMoreTests).Assembly.Location), "data", "ds", "intouchwin.xml"), Path.Combine(d, "apo.xml"));

            CLIDispatcher.I.Full(new List<string> { "convert", "-path", d, "-infile", "apo.xml", "-otfile", "tei.csv", "-format", "intouchxmlwin", "-direction", "vice" });

            string tei = File.ReadAllText(Path.Combine(d, "tei.csv"));
            Assert.Contains("Hallo", tei);
            Assert.Contains("Hello", tei);
        }

        // phrase id, context, texts, fonts and languages survive InTouch -> common -> InTouch
        [Fact]
        public void IntouchRowsSurviveTheCommonDocument()
        {
            var f = new FontSimpleEx("Arial", 10);
            var row = new IntRow(new IntCll("Hallo", f, 1031), new IntCll("Hello", f, 1033), "win00012.Text1;Text;120;48", "7");
            var doc = new IntDoc("apo.xml", new Dictionary<string, string> { { "Version", "1" } }, null, new List<IntRow> { row });

            CommonDoc cd = CvIntToCom.I.Vice(doc, PrgSinkDummy.I);
            Assert.Equal(new[] { "de-DE", "en-US" }, cd.Culs.Select(p => p.Name));
            IntDoc back = CvIntToCom.I.Vers(cd, PrgSinkDummy.I);

            IntRow r = back.Rows.Single();
            Assert.Equal(("7", "win00012.Text1;Text;120;48", "Hallo", "Hello", 1033), (r.PhraseID, r.Context, r.src.text, r.tgt.text, r.tgt.langid));
            Assert.Equal(f.ToString(), r.tgt.font.ToString());
            Assert.Equal("1", back.aopPrps["Version"]);
        }

        // a document with its header row ("Do not edit") and no phrase takes its languages from the header
        [Fact]
        public void IntouchHeaderWithoutPhrasesGivesTheLanguages()
        {
            var f = new FontSimpleEx("Arial", 10);
            var head = new IntRowHead(new IntCll("Do not edit", f, 1031), new IntCll("Do not edit", f, 1033), "Context", "0");
            var doc = new IntDoc("apo.xml", new Dictionary<string, string>(), head, new List<IntRow>());
            Assert.Equal(new[] { "de-DE", "en-US" }, CvIntToCom.I.Vice(doc, PrgSinkDummy.I).Culs.Select(p => p.Name));
        }

        // a Siemens PL workbook (ids in column 1, a language per column) reads into the common document and back, ids kept
        [Fact]
        public void SiemensPLWorkbookKeepsIds()
        {
            var rows = new List<XlxRow>
            {
                new XlxRow(new XlxKey(0, 1), new SortedDictionary<int, string> { { 1, "Ignore" }, { 2, "de-DE" }, { 3, "en-US" } }),
                new XlxRow(new XlxKey(0, 2), new SortedDictionary<int, string> { { 1, "ID_1" }, { 2, "Hallo" }, { 3, "Hello" } }),
            };
            var agg = new XlxDocAgg(new XlxDoc("Sheet1", null, "spl.xlsx", rows));

            CommonDoc cd = new CvSPLToCom().Vice(CvXlxToSiemensPL.Instance.Vice(agg, PrgSinkDummy.I), PrgSinkDummy.I);
            Assert.Equal("ID_1", cd.Rows.Single().prps[RowPrpEnum.rowid]);
            Assert.Equal(new[] { "Hallo", "Hello" }, cd.Rows.Single().Clls.Select(p => p.txt));

            XlxDoc back = CvXlxToSiemensPL.Instance.Vers(new CvSPLToCom().Vers(cd, PrgSinkDummy.I), PrgSinkDummy.I).First;
            Assert.Equal(new[] { "ID_1", "Hallo", "Hello" }, back.Rows.Last().getStrList());
        }

        // a strike list written as a workbook reads back with its check marks; the hook drops struck images' rows
        [Fact]
        public void StrikeListRoundTripAndFilter()
        {
            var bwl = new BlackWhiteList("sl.xlsx", new List<BlackWhiteListEntry>
            {
                new BlackWhiteListEntry("galaxy.xml", "12", "Main", "X"),
                new BlackWhiteListEntry("galaxy.xml", "13", "Alarms", ""),
            });
            string fn = Path.Combine(dir(), "sl.xlsx");
            var cv = new CvCsToComXlxBwl(null, TblFmt.DEFAULT);
            cv.VersApp(bwl, PrgSinkDummy.I).SaveStreams(new List<string> { fn });

            BlackWhiteList back;
            using (var ss = new StreamSourceFile(fn, FileAggregatorSingleFile.I))
                back = cv.ViceApp(ss, PrgSinkDummy.I);
            Assert.Equal(new[] { "12:Main:X", "13:Alarms:" }, back.Rows.Select(p => p.INumber + ":" + p.ImgName + ":" + p.Checked));

            CommonRow row(string ctx) => new CommonRow(new RowDic { { RowPrpEnum.ctx, ctx } }, new List<CommonCll>());
            var doc = CommonDoc.fromFmtOther(new DocDic(), new SrcData(new List<string> { "galaxy.xml" }, FmtEnum.intouchxmlwin),
                new List<CommonCol>(), new List<CommonRow> { row("win00012.Text1;Text;1;1"), row("win00013.Text2;Text;1;1") });
            new DocHookRowFilterSL(back, MatchOpts.DEFAULT).workT(doc, PrgSinkDummy.I);
            Assert.Equal("win00013.Text2;Text;1;1", doc.Rows.Single().prps[RowPrpEnum.ctx]);
        }

        // the round-trip harness of CVMore (StepConversionDirect): 01/<fn>.<ext> -> 02/<fn>.xlsx, copied to 03, -> 04/<fn>.<ext>
        class Run : StepConversionDirect
        {
            public Run(CvCsToComIF cv, ProjektFilesVV vv) { Conv = cv; vvFiles = vv; }
            public override CvCsToComIF Conv { get; }
            public override ProjektFilesVV vvFiles { get; }
            public override TestCopyEnum CopyOp => TestCopyEnum.copyTE;
        }

        static string part4(string d)
        {
            foreach (var p in ProjektFilesVVPaths.part4v2) Directory.CreateDirectory(Path.Combine(d, p));
            return d;
        }

        static string put(string d, string rel, string text)
        {
            string f = Path.Combine(d, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllText(f, text);
            return f;
        }

        static void sheet(string fn, params string[][] rows)
        {
            using (var p = new ExcelPackage())
            {
                var ws = p.Workbook.Worksheets.Add("Tabelle1");
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        ws.Cells[r + 1, c + 1].Value = rows[r][c];
                p.SaveAs(new FileInfo(fn));
            }
        }

        // the translator's step: the target column of the TE workbook filled in, 02 -> 03
        static void translate(string wrk, string fn, Func<string, string> tr)
        {
            CommonDoc d = CvCsToComXlxTE.FilterNO.Load(Path.Combine(wrk, "02", fn), PrgSinkDummy.I);
            foreach (var r in d.Rows) r.Clls[1].txt = tr(r.Clls[0].txt);
            CvCsToComXlxTE.FilterNO.Save2(d, PrgSinkDummy.I, Path.Combine(wrk, "03", fn));
        }

        static readonly CulPair deen = new CulPair(CulFac.FromIETF("de-DE"), CulFac.FromIETF("en-US"));

        // InTouch alarm comments through the harness: xml -> TE workbook -> xml, the translation written back
        [Fact]
        public void IntouchAlarmCommentsThroughTheHarness()
        {
            string d = part4(dir());
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ConversionCVMoreTests).Assembly.Location), "data", "ds", "intouchalm.xml"), Path.Combine(d, "01", "alm.xml"));
            var run = new Run(new PluginIntAlm().CvCre(), ProjektFilesVV.PartDSingleF(FileExtEnum.xml, d, "alm"));
            run.Vice();
            translate(d, "alm.xlsx", s => s == "Hallo" ? "Hi" : s);
            run.Vers();

            string api = File.ReadAllText(Path.Combine(d, "04", "alm.xml"));
            Assert.Contains("<Translation>Hi</Translation>", api);
            Assert.Contains("<Context>Tank1.Level;Alarm;0;0</Context>", api);
        }

        const string Scr = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Document>\r\n  <Hmi.Screen.Screen ID=\"0\">\r\n    <AttributeList>\r\n      <Name>{0}</Name>\r\n    </AttributeList>\r\n  </Hmi.Screen.Screen>\r\n{1}</Document>\r\n";
        const string Tl = "  <Hmi.TextGraphicList.TextList ID=\"1\">\r\n    <AttributeList>\r\n      <Name>{0}</Name>\r\n    </AttributeList>\r\n  </Hmi.TextGraphicList.TextList>\r\n";

        // a TIA Openness export (one XML per screen or text list, the folder read as one) and its project info to strike lists
        [Fact]
        public void TiaOpennessExportToStrikeLists()
        {
            string d = dir();
            put(d, "scr/Start.xml", string.Format(Scr, "Start", ""));
            string scr = put(d, "scr/Alarms.xml", string.Format(Scr, "Alarms", ""));
            string tl = put(d, "tl/Modes.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Document>\r\n" + string.Format(Tl, "Modes") + "</Document>\r\n");
            string all = put(d, "all/Main.xml", string.Format(Scr, "Main", string.Format(Tl, "Units")));
            string prj = put(d, "prj/prj.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<TIAProjctInfo>\r\n  <ProjectLibrory />\r\n  <HMI_Info Name=\"HMI_1\">\r\n    <Screens>\r\n      <Screen>Start</Screen>\r\n    </Screens>\r\n    <Textlists>\r\n      <Textlist>Modes</Textlist>\r\n    </Textlists>\r\n  </HMI_Info>\r\n</TIAProjctInfo>\r\n");

            var ps = PrgSinkDummy.I;
            Assert.Equal(new[] { "Alarms", "Start" }, new cvTiaImgTOBWL().Vice(CVJCATIAImg.Instance.exLoadApp(scr, ps)).Rows.Select(p => p.ImgName));
            Assert.Equal("Modes", new cvTiaTL_TOBWL().Vice(CVJCATIATL.Instance.exLoadApp(tl, ps)).Rows.Single().ImgName);
            TIAAll a = CVJCATIAAll.Instance.exLoadApp(all, ps);
            Assert.Equal(("Main", "Units"), (a.imgs.Rows.Single().Name, a.tls.Rows.Single().Name));
            BlackWhiteList bwl = cvTiaPrjToBWL.Instance.Vice2(CVJCATIAPrjInf.Instance.exLoadApp(prj, ps));
            Assert.Equal(new[] { "HMI_1 Screens:Start", "HMI_1 Textlists:Modes" }, bwl.Rows.Select(p => p.File + ":" + p.ImgName).OrderBy(p => p));
        }

        const string Rdl = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<!-- Charge -->\r\n<Report>\r\n  <ReportSections>\r\n    <ReportSection>\r\n      <Body>\r\n        <ReportItems>\r\n"
            + "          <Textbox Name=\"Title\">\r\n            <Paragraphs>\r\n              <Paragraph>\r\n                <TextRuns>\r\n                  <TextRun>\r\n                    <Value>Chargenbericht</Value>\r\n                  </TextRun>\r\n                </TextRuns>\r\n              </Paragraph>\r\n            </Paragraphs>\r\n          </Textbox>\r\n"
            + "        </ReportItems>\r\n      </Body>\r\n      <Page>\r\n      </Page>\r\n    </ReportSection>\r\n  </ReportSections>\r\n</Report>\r\n";

        // an RDL report: its texts to the TE workbook (RDLRun), the translated workbook written into a copy of the report (IERDL),
        // with what stands beside its root tag
        [Fact]
        public void RdlReportTextsOutAndTranslationIn()
        {
            string d = part4(dir());
            put(d, "01/batch.json", Rdl);
            new RDLRun(new DataRDLSingle(deen, d, "batch")).Vice();
            translate(d, "batch.xlsx", s => s == "Chargenbericht" ? "Batch report" : s);

            string rdl = put(d, "batch.rdl", Rdl), outRdl = Path.Combine(d, "04", "batch.rdl");
            new IERDL().Run(rdl, Path.Combine(d, "03", "batch.xlsx"), outRdl, deen, PrgSinkDummy.I);
            Assert.Equal(Rdl.Replace("Chargenbericht", "Batch report").TrimEnd(), File.ReadAllText(outRdl));
        }

        const string Tb = "<Textbox Name=\"{0}\"><Paragraphs><Paragraph><TextRuns><TextRun><Value>{1}</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox>";

        // a table's texts: those of its cells and those of the headers of its column and row groups
        [Fact]
        public void RdlTableTextsWithTheRowGroupHeaders()
        {
            string rdl = put(dir(), "t.rdl", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Report><ReportSections><ReportSection><Body><ReportItems><Tablix Name=\"T\">"
                + "<TablixBody><TablixRows><TablixRow><TablixCells><TablixCell><CellContents>" + string.Format(Tb, "C", "Wert") + "</CellContents></TablixCell></TablixCells></TablixRow></TablixRows></TablixBody>"
                + "<TablixColumnHierarchy><TablixMembers><TablixMember><TablixHeader><CellContents>" + string.Format(Tb, "S", "Spalte") + "</CellContents></TablixHeader></TablixMember></TablixMembers></TablixColumnHierarchy>"
                + "<TablixRowHierarchy><TablixMembers><TablixMember><TablixHeader><CellContents>" + string.Format(Tb, "Z", "Linie") + "</CellContents></TablixHeader></TablixMember></TablixMembers></TablixRowHierarchy>"
                + "</Tablix></ReportItems></Body><Page></Page></ReportSection></ReportSections></Report>\r\n");
            Assert.Equal(new[] { "Wert", "Spalte", "Linie" }, new CVCSToComRDL(deen, true).Load(rdl).Rows.Select(r => r.Clls[0].txt));
        }

        // Siemens PL resource tables, as CSV (in their code page; written with a Chinese column added)
        // and as workbook, through the harness with their ids kept
        [Fact]
        public void SiemensPLTablesThroughTheHarness()
        {
            string d = part4(dir());
            var cp1252 = Encoding.GetEncoding(1252);
            File.WriteAllText(Path.Combine(d, "01", "pm.pmLanguage"), ";Deutsch;English\r\nID_1;Tür;Door\r\n", cp1252);
            var spl = new SiemensPLRun(CvCsToComSPLCSV.CreateCSV(cp1252), d, "pm");
            spl.Vice();
            File.Copy(Path.Combine(d, "02", "pm.xlsx"), Path.Combine(d, "03", "pm.xlsx"));
            spl.Vers();
            Assert.Equal(";de;en;zh\r\nID_1;Tür;Door;\r\n", File.ReadAllText(Path.Combine(d, "04", "pm.pmLanguage"), cp1252));

            string x = part4(dir());
            sheet(Path.Combine(x, "01", "pm.xlsx"), new[] { "Ignore", "de-DE", "en-US" }, new[] { "ID_1", "Tür", "Door" });
            var run = new Run(CvCsToComSPLXLX.Instance, ProjektFilesVV.PartDSingleF(FileExtEnum.xlsx, x, "pm"));
            run.go();
            using (var p = new ExcelPackage(new FileInfo(Path.Combine(x, "04", "pm.xlsx"))))
                Assert.Equal("ID_1 Tür Door", string.Join(" ", Enumerable.Range(1, 3).Select(c => p.Workbook.Worksheets[1].Cells[2, c].Text)));
        }

        // a Siemens PL table whose header names the Chinese column with its full tag gets no second Chinese column
        [Fact]
        public void SiemensPLTableWithAChineseColumn()
        {
            string fn = put(dir(), "pm.pmLanguage", ";de;en;zh-CN\r\nID_1;Tür;Door;门\r\n");
            Assert.Equal(new[] { "de-DE", "en-US", "zh-CN" }, CvCsToComSPLCSV.CreateCSV(Encoding.UTF8).exLoadApp(fn, PrgSinkDummy.I).Culs.Select(p => p.Name));
        }

        // workbook cells split at " - " and ": " (Opt), column groups of a workbook (XLSX groups), Belvotor scripts
        // (source in "#define eingabe5", target in "#define eingabe6")
        [Fact]
        public void WorkbookFormatsThroughTheHarness()
        {
            string o = part4(dir());
            sheet(Path.Combine(o, "01", "opt.xlsx"), new[] { "Motor: an - Pumpe: aus", "Motor: on - Pump: off" });
            var opt = new OptRun(false, deen, new[] { new SheetToColFlat(1, 0) }, "opt", o);
            opt.Vice();
            var en = new Dictionary<string, string> { { "Motor", "Engine" }, { "an", "running" }, { "Pumpe", "Pump" }, { "aus", "off" } };
            translate(o, "opt.xlsx", s => en[s]);
            opt.Vers();
            using (var p = new ExcelPackage(new FileInfo(Path.Combine(o, "04", "opt.xlsx"))))
                Assert.Equal("Engine: running - Pump: off", p.Workbook.Worksheets[1].Cells[1, 2].Text);

            string g = part4(dir());
            sheet(Path.Combine(g, "01", "grp.xlsx"), new[] { "Text DE", "Text EN" }, new[] { "Start", "Start" }, new[] { "Halt", "" });
            var fmts = new List<SheetToColFlat> { new SheetToColFlat(1, 0) };
            XlxGrpRun.RunVice(false, fmts, FileExtEnum.xlsx, deen, "grp", g, PrgSinkDummy.I);
            translate(g, "grp.xlsx", s => s == "Halt" ? "Stop" : s);
            XlxGrpRun.runXlxgrpVers(false, fmts, FileExtEnum.xlsx, deen, "grp", g, PrgSinkDummy.I);
            using (var p = new ExcelPackage(new FileInfo(Path.Combine(g, "04", "grp.xlsx"))))
                Assert.Contains("Stop", p.Workbook.Worksheets.SelectMany(w => w.Cells.Select(c => c.Text)));

            string b = part4(dir());
            sheet(Path.Combine(b, "01", "nv.xlsx"), new[] { "oName", "oType", "pName", "script", "id" },
                new[] { "Weg1", "Form", "P1", "#define eingabe5 \"Weg 1 Frischluft\" #define eingabe6 \"Ventil 1\"", "7" });
            var bel = new Run(new CVCSToComBelvotor(deen), ProjektFilesVV.PartDSingleF(FileExtEnum.xlsx, b, "nv"));
            bel.Vice();
            translate(b, "nv.xlsx", s => s == "Weg 1 Frischluft" ? "Path 1 fresh air" : s);
            bel.Vers();
            using (var p = new ExcelPackage(new FileInfo(Path.Combine(b, "04", "nv.xlsx"))))
                Assert.Contains("#define eingabe6 \"Path 1 fresh air\"", p.Workbook.Worksheets.SelectMany(w => w.Cells.Select(c => c.Text)).First(t => t.Contains("eingabe6")));
            // the written workbook reads back with its script row
            Assert.Equal("Weg1", new CVCSToComBelvotor(deen).exLoadApp(Path.Combine(b, "04", "nv.xlsx"), PrgSinkDummy.I).Rows.Single().oName);
        }

        // FactoryTalk parameter files: 01/*.txt -> 02/allParFiles.xlsx, translated in 03 -> 04/*.txt
        [Fact]
        public void FactoryTalkParameterFilesThroughOneWorkbook()
        {
            string d = part4(dir());
            put(d, "01/p1.txt", "Kopf\r\n#101 =Pumpe\r\n#121 =Pumpe\r\n#102 =Ventil\r\n#122 =Ventil\r\n");
            var act = new OptParaActions(d, deen, false);
            act.Vice(PrgSinkDummy.I);
            File.Copy(Path.Combine(d, "02", "allParFiles.xlsx"), Path.Combine(d, "03", "allParFiles.xlsx"));
            translate(d, "allParFiles.xlsx", s => s == "Pumpe" ? "Pump" : "Valve");
            act.Vers(PrgSinkDummy.I);
            Assert.Equal("Kopf\r\n#101 =Pumpe\r\n#121 =Pump\r\n#102 =Ventil\r\n#122 =Valve", File.ReadAllText(Path.Combine(d, "04", "p1.txt")));
        }

        // a FactoryTalk parameter whose target line is missing is left out; the others are read
        [Fact]
        public void FactoryTalkParameterWithoutTargetLine()
        {
            var lines = new List<string> { "#101 =Pumpe", "#121 =Pump", "#102 =Ventil" };
            var paras = new CvLinesToOptPara(deen, false).Vice(new LinesDocAgg("p1.txt", new LinesDoc("p1.txt", lines)), PrgSinkDummy.I);
            Assert.Equal(new[] { "Pumpe Pump" }, paras.Rows.Select(p => p.TxtPair.Src + " " + p.TxtPair.Tgt));
        }

        const string Win = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ArrayOfPhraseItem>\r\n{0}</ArrayOfPhraseItem>\r\n";
        const string Phrase = "  <PhraseItem Phrase=\"{0}\">\r\n    <Translation>{0}</Translation>\r\n"
            + "    <TranslatedFontName>Arial</TranslatedFontName>\r\n    <TranslatedFontProperty>Regular</TranslatedFontProperty>\r\n    <TranslatedFontSize>10</TranslatedFontSize>\r\n"
            + "    <BaseFontName>Arial</BaseFontName>\r\n    <BaseFontProperty>Regular</BaseFontProperty>\r\n    <BaseFontSize>10</BaseFontSize>\r\n    <Context>win{1}.Text1;Text;1;1</Context>\r\n    <PhraseID>{1}</PhraseID>\r\n    <LanguageID>1031</LanguageID>\r\n    <ForeignLanguageID>1033</ForeignLanguageID>\r\n  </PhraseItem>\r\n";

        // the strike-list steps: window lists to the strike-list workbook (StepCreateSL), the struck windows dropped from the
        // InTouch XML files by a filter job given as JSON (StepFilterFac -> StepFilterIntouch)
        [Fact]
        public void StrikeListStepsCreateAndFilter()
        {
            string d = dir(), slIn = Path.Combine(d, "lists"), slOut = Path.Combine(d, "sl"), xIn = Path.Combine(d, "xml"), xOut = Path.Combine(d, "filtered");
            put(d, "lists/Plant_ww_wdws.csv", "00012 Overview\r\n00013 Alarms\r\n");
            Directory.CreateDirectory(slOut);
            var csl = new CreateSLData(new ProjektFilesFolderSrcTgt(slIn, slOut, FileExtEnum.csv, true), null, TblFmt.DEFAULT, "TELVINIA", "kde");
            new StepCreateSL(csl).go(PrgSinkDummy.I);

            var cv = new CvCsToComXlxBwl(null, TblFmt.DEFAULT);
            BlackWhiteList bwl;
            using (var ss = new StreamSourceFile(csl.FileXlxTELVINIA.FullName, FileAggregatorSingleFile.I))
                bwl = cv.ViceApp(ss, PrgSinkDummy.I);
            Assert.Equal(new[] { "Plant:12:Overview", "Plant:13:Alarms" }, bwl.Rows.Select(p => p.File + ":" + p.INumber + ":" + p.ImgName));
            // the customer strikes window 12
            cv.VersApp(new BlackWhiteList("TELVINIA.xlsx", bwl.Rows.Select(p => new BlackWhiteListEntry(p.File, p.INumber, p.ImgName, p.INumber == "12" ? "X" : "")).ToList()), PrgSinkDummy.I)
                .SaveStreams(new List<string> { csl.FileXlxTELVINIA.FullName });

            put(d, "xml/Plant.xml", string.Format(Win, string.Format(Phrase, "Übersicht", "00012") + string.Format(Phrase, "Alarme", "00013")));
            Directory.CreateDirectory(xOut);
            var pars = new JObj();
            pars.Add("srcfmt", "intouchxmlwin");
            pars.Add("Dateiname", csl.FileXlxTELVINIA.FullName);
            pars.Add("Format", TblFmt.ToJson(TblFmt.DEFAULT));
            pars.Add("MatchOptions", MatchOpts.ToJson(MatchOpts.DEFAULT));
            pars.Add("SheetNameToFileName", new Dictionary<string, string> { { "Plant", "Plant.xml" } });
            var folders = new JObj();
            folders.Add(ExProjektFilesFolderSrcTgtAbs.Typ, ExProjektFilesFolderSrcTgtAbs.srctgt);
            folders.Add(ExProjektFilesFolderSrcTgtAbs.Source, xIn);
            folders.Add(ExProjektFilesFolderSrcTgtAbs.Target, xOut);
            var files = new JObj();
            files.Add(ExProjektFilesFolderSrcTgtAbs.Pattern, "*.xml");
            files.Add(ExProjektFilesFolderSrcTgtAbs.OVERWRITE, true);
            var job = new JObj();
            job.Add("Params", pars);
            job.Add("Folders", folders);
            job.Add("Files", files);

            ((StepBaseCv)StepFilterFac.FromJSON(job)).go(PrgSinkDummy.I);
            string filtered = File.ReadAllText(Path.Combine(xOut, "Plant.xml"));
            Assert.Contains("Alarme", filtered);
            Assert.DoesNotContain("Übersicht", filtered);
        }
    }
}
