/*
 * Imports a file data source into a database data source in the background, for the source and
 * target culture of a pair, with the given options and progress.
 */
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.DbFactory;
using System.Data.Common;
using Telvinia.UIForms;

namespace Telvinia.TE.Ops
{
    public class AsyncImpFile : BWEventHandlerEmpty
    {
        readonly DSFileIF fds;
        readonly CulPair cp;
        readonly OptsImpFile opts;
        readonly SessionIF s;
        readonly DSDBIF dbds;

        public AsyncImpFile(SessionIF s, DSDBIF dbds, DSFileIF f, OptsImpFile opts, CulPair cp)
        {
            this.s = s;
            this.dbds = dbds;
            this.fds = f;
            this.opts = opts;
            this.cp = cp;
        }

        public override void Error(ComplArgs e)
        {
            MsgError("error.GenericError", "Import failed: " + e.Error.Message);
        }

        public override void Run2(WorkArgs e)
        {
            try
            {
                fds.CulCol.xFormRefs();

                dbds.ImportDataDB(fds, cp.Src, cp.Tgt, this.opts, e.ps);
            }
            finally
            {
                // Runs even when the import throws: a file with length information switches
                // display highlighting to length info, and the file is closed in every case.
                if (fds.HasLengthInfo)
                {
                    s.DS.IniObject.Display.HIGHLIGHTMODE = HighlightMode.LengthInfo;
                }     
                fds.Close();
            }
        }
    }
}
