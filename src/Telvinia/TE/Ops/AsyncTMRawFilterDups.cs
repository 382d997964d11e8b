/*
 * Two TM operations. AsyncTMRawFilterDups computes the duplicates of a cached TM against its
 * source culture and stores them in tus for the caller to read after the run. AsyncTMExpXLX writes
 * a TM and a given unit list to a spreadsheet through AdaTMXLX, without a progress display. It
 * reports the outcome with an info or error message.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    public class AsyncTMRawFilterDups : BWEventHandlerEmpty
    {
        TMRawCacheIF tm2;

        /// <summary>
        /// Holds the list of duplicates; it is null until Run2 has run.
        /// </summary>
        public List<TUIF> tus { get; protected set; }

        public AsyncTMRawFilterDups(TMRawCacheIF tm2)
        {
            this.tm2 = tm2;
        }

        public override void Run2(WorkArgs e)
        {
            tus = ExTMRawCache.getDupsList(tm2, tm2.Culs.src);
        }
    }

    public class AsyncTMExpXLX : BWEventHandlerEmpty
    {
        readonly string fn;
        TMRawCacheIF tm;
        readonly List<TUIF> tus;

        /// <summary>
        /// Turns off the progress display for this export.
        /// </summary>
        public override bool ShowPrg => false;

        public AsyncTMExpXLX(string fn, TMRawCacheIF tm, List<TUIF> tus)
        {
            this.fn = fn;
            this.tm = tm;
            this.tus = tus;
        }

        public override void Run2(WorkArgs e)
        {
            Telvinia.Spreadsheet.AdaTMXLX a = new Telvinia.Spreadsheet.AdaTMXLX(fn, tm, new Logger2(Timer2.I), tus);
            a.WriteAll();
        }

        public override void Success(ComplArgs e)
        {
            MsgInfo("WindowTerminology.ExportXMLFinished");
        }

        public override void Error(ComplArgs e)
        {
            LogError("Translation Memory export XML failed.", e.Error);
            // The error message names the target file.
            MsgError("error.XMLExportError", fn);
        }
    }
}
