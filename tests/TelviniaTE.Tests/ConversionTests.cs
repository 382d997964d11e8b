using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;
using Xunit;

namespace TelviniaTE.Tests
{
    // 005 conversion: the editor's own JSON model, the TE-CSV exchange file and the "convert" command line.
    public class ConversionTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "teconv" + Guid.NewGuid().ToString("N"))).FullName;
        public void Dispose() => Directory.Delete(dir, true);

        const string Tricky = "Motor läuft; \"an\"\r\nZeile 2";

        static CommonDoc Doc(string name = "plant.csv")
        {
            var de = CulFac.FromIETF("de-DE");
            var en = CulFac.FromIETF("en-US");
            var cols = new List<CommonCol> { new CommonCol(new CommonCll(new CllDic(), "de-DE"), de), new CommonCol(new CommonCll(new CllDic(), "en-US"), en) };
            var rows = new List<CommonRow>
            {
                new CommonRow(new RowDic(), new List<CommonCll> { new CommonCll(new CllDic(), Tricky), new CommonCll(new CllDic(), "Motor running") }),
                new CommonRow(new RowDic(), new List<CommonCll> { new CommonCll(new CllDic(), "Pumpe aus"), new CommonCll(new CllDic(), "") }),
            };
            return CommonDoc.fromFmtOther(new DocDic(), SrcData.FromSingleFile(name, FmtEnum.te), cols, rows);
        }

        static string[][] Texts(CommonDoc d) => d.Rows.Select(r => r.Clls.Select(c => c.txt).ToArray()).ToArray();

        [Fact]
        public void TECsvRoundTripKeepsTextsAndCultures()
        {
            string fn = Path.Combine(dir, "plant.csv");
            CvCsToComCsvTE.I.Save2(Doc(), PrgSinkDummy.I, fn);
            CommonDoc back = CvCsToComCsvTE.I.Load(fn);

            Assert.Equal(Texts(Doc()), Texts(back));
            Assert.Equal(new[] { "de-DE", "en-US" }, back.Culs.Select(c => c.IetfLanguageTag));

            string fn2 = Path.Combine(dir, "plant2.csv");
            CvCsToComCsvTE.I.Save2(back, PrgSinkDummy.I, fn2, new FileMapperSingle("plant.csv", "plant2.csv"));
            Assert.Equal(File.ReadAllBytes(fn), File.ReadAllBytes(fn2));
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
            CvCsToComCsvTE.I.Save2(Doc("In.csv"), PrgSinkDummy.I, Path.Combine(dir, "In.csv"));
            CLIDispatcher.I.Full(new List<string> { "convert", "-path", dir, "-infile", "In.csv", "-otfile", "Out.csv", "-format", "te", "-direction", "vice" });

            Assert.Equal(Texts(Doc()), Texts(CvCsToComCsvTE.I.Load(Path.Combine(dir, "Out.csv"))));
        }

        [Fact]
        public void CommandLineArguments()
        {
            Args a = CLIDispatcher.I.ArrToArgs(new List<string> { "convert", "-InFile", @"C:\Daten\A.xml", "-quiet", "-format", "optPara" });
            Assert.Equal(@"C:\Daten\A.xml", a.ValYs["infile"]);
            Assert.Equal("optPara", a.ValYs["format"]);
            Assert.Equal(new[] { "quiet" }, a.ValNo);
            Assert.Throws<Exception>(() => CLIDispatcher.I.ArrToArgs(new List<string> { "convert", "loose" }));

            var ok = CLIDispatcher.I.ArrToArgs(new List<string> { "convert", "-format", "te", "-direction", "vers", "-infile", "a", "-otfile", "b" });
            Assert.True(JobDispatcher.I["convert"].av.Validate(ok));
            ok.ValYs["direction"] = "sideways";
            Assert.False(JobDispatcher.I["convert"].av.Validate(ok));
        }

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
            Assert.Equal(new[] { "name", "n", "x", "on", "none", "list", "leer" }, o.props.Keys);
            Assert.False((o.getArr("list").list[2] as JObj).getBoolOrTrue("k"));

            string written = CVStrToJson.I.Vers(o);
            Assert.Equal(written, CVStrToJson.I.Vers(CVStrToJson.I.Vice(written)));
        }

        [Fact]
        public void JsonFileThroughStreams()
        {
            string fn = Path.Combine(dir, "opts.json");
            var o = new JObj();
            o.Add("Typ", "RDL Report");
            o.Add("Version", 1);
            o.Add("Salts", new Dictionary<string, string> { { "srv", "s1" } });
            CvCsToJson.I.exSaveToFile(o.toDocAgg(fn), fn, PrgSinkDummy.I);

            JDoc d = CvCsToJson.I.exLoadFromFile(fn, PrgSinkDummy.I).First;
            Assert.Equal(("RDL Report", 1d), (d.getJStr("Typ"), d.getDbl("Version")));
            Assert.Equal("s1", ExtJ.getStrDic(d, "Salts")["srv"]);
        }

        [Fact]
        public void JsonErrors()
        {
            Assert.Throws<ExcJSONParse>(() => CVStrToJson.I.Vice("{\"a\": [1, 2}"));
            Assert.Throws<ExcJSONParse>(() => CVStrToJson.I.Vice("{\"a\": \"open}"));
            Assert.Throws<ExcJSONParse>(() => CVStrToJson.I.Vice("{} rest"));
            Assert.NotNull(new JReaderStr("{} rest", true).o);

            var o = CVStrToJson.I.Vice<JObj>("{\"a\": 1}");
            Assert.Throws<ExcJSONDoc>(() => o.getJStr("a"));
            Assert.Equal("def", o.getJStrOrSubs("b", "def"));
            Assert.Equal(int.MinValue, o.getIntOrMin("b"));
        }

        [Fact]
        public void KatakanaFullAndHalfWidth()
        {
            var cv = new StrCvKataFullToHalf();
            Assert.Equal("ｶﾞｲﾄﾞ ﾊﾟﾝ A", cv.Vice("ガイド パン A"));
            Assert.Equal("ガイド パン A", cv.Vers("ｶﾞｲﾄﾞ ﾊﾟﾝ A"));
        }
    }
}
