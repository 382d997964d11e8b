using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Ops;
using Xunit;

namespace TelviniaTE.Tests
{
    // The command lines as a user gives them: the built exe started by Mono (Program.Main), a batch export of a terminology
    // or TM database (CACmd) ending with its code, and the file conversion "convert" (CLIDispatcher with the plugins).
    public class CommandLineTests : IClassFixture<PgServer>
    {
        readonly PgServer pg;
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Te Cli " + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        public CommandLineTests(PgServer pg) { this.pg = pg; }

        static int te(params string[] args)
        {
            var psi = new ProcessStartInfo("mono", string.Join(" ", new[] { typeof(frmMain).Assembly.Location }.Concat(args).Select(p => "\"" + p + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        string f(string x) => Path.Combine(dir, x);

        // a code as the shell sees it (0..255)
        static int code(int c) => c & 0xFF;

        [Fact]
        public void BatchExportsWriteFileAndLogAndEndWithTheirCode()
        {
            var de = CulFac.FromIETF("de-DE");
            var en = CulFac.FromIETF("en-US");
            string n = "Cli" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var trm = ActionsTrm.CreateUpgradeTermiUncaught2(pg.Tem, de, n, PrgSinkDummy.I);
            trm.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            trm.AddTrm("pump", en, trm.TC.TrmToRel(trm.AddTrm("Pumpe & Motor", de)));
            pg.Tem.CreateDatabase(n, EnumTelviniaDBType.TranslationMemory, false);
            using (var dbf = pg.Tem.GetTelviniaDbFactoryTM(n))
            using (var con = dbf.OpenConnection())
            using (var tr = con.BeginTransaction())
            {
                AdaDB.ExScriptsS(tr, AdaDB.getScripts("SQLCreateDBTranslationMemory"));
                AdaDBTM.I.insInfo(dbf, con, DateTime.Now, de, 5);
                AdaDBTM.I.insTUTUVs(dbf, tr, Guid.NewGuid(), "prj", TEContentType.Text, "test", DateTime.Now, new TxtCulPair(new TxtPair("Ventil", "valve"), new CulPair(de, en)), false);
                tr.Commit();
            }
            string[] a(string cmd, string db, string file) => new[] { "-" + cmd, "-dbname", db, "-exportfile", file, "-AccountServer", pg.Server,
                "-AccountUser", pg.User, "-AccountPassword", pg.Password, "-MasqueradeUser", "Tester", "-SourceCulture", "de-DE", "-TargetCulture", "en-US", "-logs", f("Export.log") };

            Assert.Equal(0, te(a(ActionFactory.exportTermTbx, "term_" + n, f("Term.tbx"))));
            Assert.Equal(0, te(a(ActionFactory.exportTermXlsx, "term_" + n, f("Term.xlsx"))));
            Assert.Equal(0, te(a(ActionFactory.exportTmTmx, "tm_" + n, f("Tm.tmx"))));
            Assert.Equal(0, te(a(ActionFactory.exportTmXlsx, "tm_" + n, f("Tm.xlsx"))));
            DBFacFac.ClearAllPools();
            pg.Tem.DeleteDatabaseFinal("term_" + n, false);
            pg.Tem.DeleteDatabaseFinal("tm_" + n, false);

            // well-formed TBX with the escaped term and the masquerade user
            var tbx = new System.Xml.XmlDocument();
            tbx.Load(f("Term.tbx"));
            Assert.Contains("Pumpe & Motor", tbx.InnerText);
            Assert.Contains("Tester", tbx.InnerText);
            Assert.Contains("valve", File.ReadAllText(f("Tm.tmx")));
            Assert.True(new FileInfo(f("Term.xlsx")).Length > 0 && new FileInfo(f("Tm.xlsx")).Length > 0);
            Assert.Equal(4, File.ReadAllLines(f("Export.log")).Count(l => l.Contains("erfolgreich")));
        }

        // an entry of the terminology with a target term only (no term in the source language) in the workbook export
        [Fact]
        public void TermWorkbookExportTakesAnEntryWithoutSourceTerm()
        {
            var de = CulFac.FromIETF("de-DE");
            var en = CulFac.FromIETF("en-US");
            string n = "Cli" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var trm = ActionsTrm.CreateUpgradeTermiUncaught2(pg.Tem, de, n, PrgSinkDummy.I);
            trm.SwitchCul(new CulPair(de, en), false, PrgSinkDummy.I);
            trm.AddTrm("pump", en, trm.TC.TrmToRel(trm.AddTrm("Pumpe", de)));
            trm.AddTrm("valve", en);
            int rc = te("-" + ActionFactory.exportTermXlsx, "-dbname", "term_" + n, "-exportfile", f("Term.xlsx"), "-AccountServer", pg.Server,
                "-AccountUser", pg.User, "-AccountPassword", pg.Password, "-SourceCulture", "de-DE", "-TargetCulture", "en-US");
            DBFacFac.ClearAllPools();
            pg.Tem.DeleteDatabaseFinal("term_" + n, false);
            Assert.Equal(0, rc);
            using (var p = new OfficeOpenXml.ExcelPackage(new FileInfo(f("Term.xlsx"))))
                Assert.Contains("valve", p.Workbook.Worksheets[1].Cells.Select(c => c.Text));
        }

        // -4 for a duplicate or missing argument or a value without name, -2 for a server that does not answer or a host
        // name that does not resolve, -1 for a log file in a folder that does not exist
        [Fact]
        public void BatchExportErrorCodes()
        {
            Assert.Equal(code(-4), te("-exportTermTbx", "-dbname", "term_x", "-dbname", "term_y", "-exportfile", f("x.tbx")));
            Assert.Equal(code(-4), te("-exportTermTbx", "-dbname", "term_x"));
            Assert.Equal(code(-4), te("-exportTermTbx", "-dbname", "term_x", "term_y", "-exportfile", f("x.tbx")));
            Assert.Equal(code(-2), te("-exportTermTbx", "-dbname", "term_x", "-exportfile", f("x.tbx"), "-AccountServer", "127.0.0.1:1",
                "-AccountUser", "u", "-AccountPassword", "p"));
            Assert.Equal(code(-2), te("-exportTermTbx", "-dbname", "term_x", "-exportfile", f("x.tbx"), "-AccountServer", "nohost.invalid:5432",
                "-AccountUser", "u", "-AccountPassword", "p"));
            Assert.Equal(code(-1), te("-exportTermTbx", "-dbname", "term_x", "-exportfile", f("x.tbx"), "-AccountServer", "127.0.0.1:1",
                "-AccountUser", "u", "-AccountPassword", "p", "-logs", f("no folder/x.log")));
        }

        // every format the convert command knows: an application file to the TE-CSV and back, names and paths in their case
        [Theory]
        [InlineData("te", "plant.csv")]
        [InlineData("intouchxmlwin", "intouchwin.xml")]
        [InlineData("intouchxmlalm", "intouchalm.xml")]
        public void ConvertToTECsvAndBack(string fmt, string sample)
        {
            string data = Path.Combine(Path.GetDirectoryName(typeof(CommandLineTests).Assembly.Location), "data", "ds");
            if (fmt == "te")
                te("convert", "-format", "intouchxmlwin", "-direction", "vice", "-infile", Path.Combine(data, "intouchwin.xml"), "-otfile", f("Apo.App"));
            else
                File.Copy(Path.Combine(data, sample), f("Apo.App"));

            Assert.Equal(0, te("convert", "-format", fmt, "-direction", "vice", "-infile", f("Apo.App"), "-otfile", f("Tei.Csv")));
            File.WriteAllText(f("Teo.Csv"), File.ReadAllText(f("Tei.Csv")).Replace("\"Hello\"", "\"Hello World\""));
            Assert.Equal(0, te("convert", "-format", fmt, "-direction", "vers", "-path", dir, "-infile", "Teo.Csv", "-otfile", "Api.App"));

            // the same file back with the new translation (layout aside; a TE-CSV names the file it came from)
            string norm(string t) => string.Concat(t.Split('\n').Where(l => !l.Contains("src=")).Select(l => l.Replace("\r", "").Replace(" ", "").Trim('\uFEFF')));
            Assert.Equal(norm(File.ReadAllText(f("Apo.App")).Replace(">Hello<", ">Hello World<").Replace("\"Hello\"", "\"Hello World\"")), norm(File.ReadAllText(f("Api.App"))));
        }
    }
}
