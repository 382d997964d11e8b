/*
 * Drives an audit-trail workflow for one data source by deriving folder and file paths from the
 * supplied data object and running stages that first check their input folders and files, then
 * call external runners. vtrVice, proVice and krzVice collect check results into ActionErrors and
 * skip the run if any error is present. proVers, krzVersInject and RemLFs use the ...Throw check
 * variants instead. krzVersInject injects the last cell of each row of help07LEN2 into a fresh
 * copy of help01. RemLFs, CheckMinus and CheckLengthStr scan a helper workbook sheet by sheet,
 * append a detailed block to a log file and return a short summary plus a per-sheet count report.
 */
using System;
using System.Linq;
using System.IO;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class ActionOptAudittrailSingle
    {
        /// <summary>
        /// Folders must be built before Files, because Files takes the folder object together with
        /// d's extension and file name.
        /// </summary>
        public ActionOptAudittrailSingle(OptDataGalAudittrailIF d)
        {
            d_ = d;
            Folders = d.getFld(d.FldStr);
            Files = new OptFilesAT(Folders, d.ATExt, d.ATFN);
        }
        public OptFilesAT Files { get; }
        public OptFldsAT Folders { get; }
        OptDataGalAudittrailIF d_;
        /// <summary>
        /// Culs and Fmts are read through d_ on every access rather than captured in the
        /// constructor.
        /// </summary>
        public CulPair Culs => d_.Culs;
        public sheetToColDiff  Fmts => d_.ATSheetToCols;


        /// <summary>
        /// The parameterless overloads pass PrgSinkDummy.I as the progress sink.
        /// </summary>
        public void vtrVice()
            => vtrVice(PrgSinkDummy.I);
        public void proVice()
            => proVice(PrgSinkDummy.I);
        public void proVers()
            => proVers(PrgSinkDummy.I);
        public void proLen()
            => krzVice(PrgSinkDummy.I);

        public void Inject()
            => krzVersInject(PrgSinkDummy.I);

        /// <summary>
        /// Each compare method passes two helper file paths from Files to
        /// FileCompExtern.checkAndSSBelneren.
        /// </summary>
        public void CompareHelp02WithHelp03(PrgSinkIF ps)
        {
            FileCompExtern.checkAndSSBelneren(Files.help02, Files.help03);
        }
        public void CompareHelp06WithHelp07(PrgSinkIF ps)
        {
            FileCompExtern.checkAndSSBelneren(Files.help06LEN1, Files.help07LEN2);
        }
        public void CompareHelp01WithHelp04(PrgSinkIF ps)
        {
            FileCompExtern.checkAndSSBelneren(Files.help01, Files.help04);
        }
        public void CompareHelp04WithHelp05(PrgSinkIF ps)
        {
            FileCompExtern.checkAndSSBelneren(Files.help04, Files.help05LF);
        }
        public void CompareHelp05WithHelp08(PrgSinkIF ps)
        {
            FileCompExtern.checkAndSSBelneren(Files.help05LF, Files.help08INJEKT);
        }
        public void CompareHelp01WithHelp08(PrgSinkIF ps)
        {
            FileCompExtern.checkAndSSBelneren(Files.help01, Files.help08INJEKT);

        }


        /// <summary>
        /// Both checks run and their results are appended: atvtr02 must exist, and so must the
        /// audit file with its extension inside atvtr01. If either reports an error, RunVice is
        /// skipped and the errors are returned; otherwise the returned value holds whatever
        /// non-error results the checks gave.
        /// </summary>
        public ActionErrors vtrVice(PrgSinkIF ps)
        {
            var re = ActionErrors.EMPTY.Append(ChecksFile.CheckFolder(Folders.atvtr02))
                .Append(ChecksFile.CheckFiles(Path.Combine(Folders.atvtr01, Files.atFNwExt)));
            if (re.hasError) return re;
            XlxGrpRun.RunVice(true, Fmts.flats, Files.atExt, Culs, Files.atFNwoExt, Folders.atvtr, ps);
            return re;
        }
        /// <summary>
        /// Follows the same check-then-run pattern as vtrVice, but the required input is help01 and
        /// the run goes through an OptRun bound to Folders.atpro.
        /// </summary>
        public ActionErrors proVice(PrgSinkIF ps)
        {
            var re = ActionErrors.EMPTY.Append(ChecksFile.CheckFolder(Folders.atpro02))
                .Append(ChecksFile.CheckFiles(Files.help01));
            if (re.hasError) return re;
            new OptRun(true, Culs, Fmts.flats, Files.atExt,
                Files.atFNwoExt, Folders.atpro).Vice(ps);
            return re;
        }
        /// <summary>
        /// Validation uses the ...Throw check variants rather than collecting ActionErrors, so
        /// every path that reaches the end returns ActionErrors.EMPTY.
        /// </summary>
        public ActionErrors proVers(PrgSinkIF ps)
        {
            var r = ChecksFile.CheckFoldersThrow(Files.Folders.atpro);
            // The ternary runs the folder and file checks only when the first check returned true.
            bool r2 = r ? ChecksFile.CheckFolderThrow(Folders.atpro04) && ChecksFile.CheckFileThrow(Files.help03) : false;
            new OptRun(true, Culs, Fmts.flats, Files.atExt,
                  Files.atFNwoExt, Folders.atpro).Vers(ps);
            return ActionErrors.EMPTY;
        }
        /// <summary>
        /// Rebuilt on every access from the parts "05", "06", "X", "X", the base name without
        /// extension and Folders.atpro.
        /// </summary>
        private ProjektFilesVV Files56
            => ProjektFilesVV.PartDSingleF(Files.atExt, Folders.atpro, new string[] { "05", "06", "X", "X" }, Files.atFNwoExt);
        public ActionErrors krzVice(PrgSinkIF ps)
            => atViceNonSPlit(ps, Folders.atpro, Files.help05LF, Files56);

        /// <summary>
        /// Both the folder and the single input file are checked and their results accumulated. On
        /// any error the method returns before RunVice; otherwise the given project file set is
        /// processed.
        /// </summary>
        protected ActionErrors atViceNonSPlit(PrgSinkIF ps, string fld, string file, ProjektFilesVV files)
        {
            var re = ActionErrors.EMPTY.Append(ChecksFile.CheckFolder(fld))
             .Append(ChecksFile.CheckFiles(new string[] { file }));
            if (re.hasError) return re;
            XlxGrpRun.RunVice(true, Fmts.flats, Culs,
                files, ps);
            return re;
        }
        /// <summary>
        /// The true argument lets File.Copy overwrite an existing help08INJEKT.
        /// </summary>
        public void Copy01ToFinal()
        {
            File.Copy(Files.help01, Files.help08INJEKT, true);
        }

        /// <summary>
        /// The sheetrow property of each row of help07LEN2 is parsed into an XlxKey, the target
        /// column is element [1] of that sheet's format entry, and the row's last cell supplies the
        /// value. For example, a row keyed to sheet S and row 12 yields an address in sheet S,
        /// column Fmts[S][1], row 12. All values are collected before help01 is copied over help08,
        /// so the injection writes into a fresh copy of help01.
        /// </summary>
        public ActionErrors krzVersInject(PrgSinkIF ps)
        {

            var r = ChecksFile.CheckFolderThrow(Files.Folders.atpro08);
            var r2 = r ? ChecksFile.CheckFilesThrow(Files.help01, Files.help07LEN2) : false;
            var lengthDoc = ExtCvCs.Load(new CvCsToComXlxTE(true), Files.help07LEN2);
            var l = new XLXValList();
            foreach (var p in lengthDoc.Rows)
            {
                var k = new XlxKey(p.prps[RowPrpEnum.sheetrow]);
                var subst = Fmts[k.sheet][1];
                l.Add(new XLXAddVal(new XlxAddr(k.sheet, subst, k.row, false),
                    p.Clls.Last()));
            }
            Copy01ToFinal();
            new ExtracInjecXlxEPP(Files.help08INJEKT).Inject(l, PrgSinkDummy.I);
            return ActionErrors.EMPTY;
        }
        /// <summary>
        /// Line feeds are removed from help04 into help05LF, and the result maps each sheet to its
        /// replaced lines keyed by line number. The summary counts only sheets with at least one
        /// replacement, while the returned report lists every sheet with its count.
        /// </summary>
        public (string value, string log) RemLFs()
        {
            var r = ChecksFile.CheckFolderThrow(Files.Folders.atpro05);
            var r2 = r ? ChecksFile.CheckFileThrow(Files.help04) : false;
            var replacedLinesBySheet = ExEPP.exEPPRemLFs(Files.help04, Files.help05LF, Fmts.flats);
            const string separater = "\r\n\r\n";
            const string LF = "\r\n";
            // The header is the separator, then "timestamp: file name with extension", then the
            // separator again.
            var head = (separater + string.Format("{0}: {1}", DateTime.Now, Files.atFNwExt) + separater);
            var logHelp02 = head 
                + ExString.exJoin(separater, replacedLinesBySheet.Select(p => ExString.exFmt("Sheet: {0}:\r\nLines: {1}\r\n{2}", p.Key, p.Value.Count,
                ExString.exJoin(LF,
                p.Value.Select(p2 => ExString.exFmt("Line {0}: {1}", 
                p2.Key, StringOps2.MaskLFs(p2.Value.ToString())))
                ))
                    ));
            var resHelp02 = Files.atFNwExt + ": " + separater 
                + ExString.exJoin(LF, replacedLinesBySheet.Select(p => string.Format("Sheet: {0}: {1} affected Lines", p.Key, p.Value.Count)));
            log(Files.logLF, logHelp02);
            return (string.Format("Replacements in {0} Sheets", replacedLinesBySheet.Where(p => p.Value.Count > 0).Count()), resHelp02
                );
        }

        /// <summary>
        /// Scans help05LF. The summary count is the number of sheet entries, not lines, and an
        /// empty result gives "No", so two sheets with hits give "2 Weird Minus(es)".
        /// </summary>
        public (string value, string log) CheckMinus()
        {
            string separater = "\r\n\r\n";
            string LF = "\r\n";

            var minusLinesBySheet = ExEPPChecks.exEPPTestMinus(Files.help05LF, Fmts.flats);
            var logHelp02 = ExString.exFmt(
                separater + "{0}: {1}" + separater, DateTime.Now.ToString(), Files.atFNwExt
                ) + ExString.exJoin(separater, minusLinesBySheet.Select(p => ExString.exFmt("Sheet: {0}:\r\nLines: {1}\r\n{2}",
                p.Key, p.Value.Count,
                ExString.exJoin(", ", p.Value.Select(p2 => p2.ToString()))
                     )
                ));
            var resHelp02 = ExString.exFmt(
                "{0}: " + separater, Files.atFNwExt) + ExString.exJoin(LF, minusLinesBySheet.Select(p =>
                ExString.exFmt("Sheet: {0}: {1} affected Lines", p.Key, p.Value.Count)));
            log(Files.logMinus, logHelp02);
            return (ExString.exFmt("{0} Weird Minus(es)", minusLinesBySheet.Count < 1 ? "No" : minusLinesBySheet.Count.ToString()), resHelp02
                 );
        }
        /// <summary>
        /// Has the same shape as CheckMinus but reports length violations in help05LF and writes
        /// them to logLens.
        /// </summary>
        public (string value, string log) CheckLengthStr()
        {
            string separater = "\r\n\r\n";
            string LF = "\r\n";
            var tooLongLinesBySheet = ExEPPChecks.exEPPTestLen(Files.help05LF, Fmts.flats);
            var logHelp02 = (
               ExString.exFmt(
               separater + "{0}: {1}" + separater, DateTime.Now.ToString(), Files.atFNwExt
               ) + ExString.exJoin(separater, tooLongLinesBySheet.Select(p => ExString.exFmt("Sheet: {0}:\r\nLines: {1}\r\n{2}", p.Key, p.Value.Count,
               ExString.exJoin(", ", p.Value.Select(p2 => p2.ToString())))
                      )));
            var resHelp02 = ExString.exFmt(
                "{0}: " + separater, Files.atFNwExt) + ExString.exJoin(LF, tooLongLinesBySheet.Select(p =>
                ExString.exFmt("Sheet: {0}: {1} affected Lines", p.Key, p.Value.Count)));
            log(Files.logLens, logHelp02);
            return (ExString.exFmt("{0} Length Violation(s)", tooLongLinesBySheet.Count < 1 ? "No" : tooLongLinesBySheet.Count.ToString()), resHelp02
                 );
        }
        public bool deleteScripts { get; }
        /// <summary>
        /// When deleteScripts is true, File.Create empties or creates the file first, so it holds
        /// only this call's text; otherwise the text is appended to earlier runs.
        /// </summary>
        public void log(string file, string log)
        {
            if (deleteScripts)
                File.Create(file).Dispose();
            File.AppendAllText(file, log);

        }
        /// <summary>
        /// Runs the length test on help04, the file before line-feed removal, and returns true only
        /// when no sheet entries are reported.
        /// </summary>
        public bool CheckLength()
            => ExEPPChecks.exEPPTestLen(Files.help04, Fmts.flats).Count < 1;
    }
}
