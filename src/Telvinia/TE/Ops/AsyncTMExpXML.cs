/*
 * Exports translation units to a TMX file in the background without a progress display, naming the
 * source culture by its culture name. Completion shows an info message, and a failure is logged
 * and shown with the file name.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    /// <summary>writes translation units to a TMX file (the XML sibling of AsyncTMExpXLX)</summary>
    public class AsyncTMExpXML : BWEventHandlerEmpty
    {
        readonly string fn;
        readonly Cul src;
        readonly List<TUIF> tus;

        public override bool ShowPrg => false;

        public AsyncTMExpXML(string fn, Cul src, List<TUIF> tus)
        {
            this.fn = fn;
            this.src = src;
            this.tus = tus;
        }

        public override void Run2(WorkArgs e)
        {
            // The AdaTMX instance is not kept; only its construction is run.
            new AdaTMX(new Logger2(Timer2.I), fn, src.Name, tus);
        }

        public override void Success(ComplArgs e)
        {
            MsgInfo("WindowTerminology.ExportXMLFinished");
        }

        public override void Error(ComplArgs e)
        {
            LogError("Translation Memory export XML failed.", e.Error);
            MsgError("error.XMLExportError", fn);
        }
    }
}
