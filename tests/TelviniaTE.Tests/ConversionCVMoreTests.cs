using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource.CVMore;
using Telvinia.TE.DataSource.IntouchXml;
using Xunit;

namespace TelviniaTE.Tests
{
    // 019 InTouch XML and 017 conversions: InTouch windows through the "convert" command, the InTouch document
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

        // a TIA project's screens and text lists go to two groups of the strike list
        [Fact]
        public void TiaProjectListsScreensAndTextListsApart()
        {
            BlackWhiteList bwl = cvTiaPrjToBWL.Instance.Vice2(new TIAPrjInf("prj.xml", "HMI_1", new List<string> { "Start" }, new List<string> { "Modes" }));
            Assert.Equal("HMI_1 Screens", bwl.Rows.Single(p => p.ImgName == "Start").File);
            Assert.Equal("HMI_1 Textlists", bwl.Rows.Single(p => p.ImgName == "Modes").File);
        }
    }
}
