/*
 * Saves a whole TM database to a file and restores it from one. AsyncTMRawBackup opens a factory
 * for the named database and reads it as a RawTM. It then runs AsyncTMRawBackup2.Run2 inline with
 * the same WorkArgs, so saving reports to the same progress sink. AsyncTMRawRestore loads the file
 * first and then clears and refills the database. Every error handler shows a generic message with
 * the exception text.
 */
using Telvinia.Component;
using Telvinia.DbFactory;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    public class AsyncTMRawBackup : BWEventHandlerEmpty
    {
        private string db;
        private string fn;
        private TEMasterDBIF tem;

        public AsyncTMRawBackup(TEMasterDBIF tem, string db, string file)
        {
            this.tem = tem;
            this.db = db;
            this.fn = file;
        }

        public override void Run2(WorkArgs e)
        {
            using (var dbf = ExtTEMasterDBIF.GetTelviniaDbFactory(tem, db))
            {
                // The read uses the factory only; it is disposed after the save below finishes.
                RawTM tm = AdaDBTM.I.getRawTM(dbf);

                AsyncTMRawBackup2 a = new AsyncTMRawBackup2(tm, fn);
                // Run2 is called directly, so any exception from saving propagates to this Run2
                // and surfaces through this class's Error.
                a.Run2(e);
            }
        }

        public override void Error(ComplArgs e)
        {
            MsgError("error.GenericError", e.Error.Message);
        }
    }

    public class AsyncTMRawBackup2 : BWEventHandlerEmpty
    {
        RawTM tm;
        private string fn;

        public AsyncTMRawBackup2(RawTM tm, string file)
        {
            this.tm = tm;
            this.fn = file;
        }

        public override void Run2(WorkArgs e)
        {
            // The save goes to a single file, mapping the TM name to the file-name part of fn.
            ExtCvCs.Save(CVCsToComRawTM.I.VersApp(tm, e.ps), fn, 
                FileAggregatorSingleFile.I, 
                new FileMapperSingle(tm.Name, System.IO.Path.GetFileName(fn)));
        }

        public override void Error(ComplArgs e)
        {
            MsgError("error.GenericError", e.Error.Message);
        }
    }

    public class AsyncTMRawRestore : BWEventHandlerEmpty
    {
        private string db;
        private string fn;
        private TEMasterDBIF tem;

        public AsyncTMRawRestore(TEMasterDBIF tem, string db, string file)
        {
            this.tem = tem;
            this.db = db;
            this.fn = file;
        }

        public override void Run2(WorkArgs e)
        {
            // The file is loaded before the database is opened, so a file that fails to load
            // leaves the database unchanged.
            Telvinia.Data.Base.RawTM rtm = ExtCvCs.LoadApp(CVCsToComRawTM.I, fn,e.ps);
            using (var dbf = ExtTEMasterDBIF.GetTelviniaDbFactory(tem, db))
            {
                AdaDBTM.I.ClearAndRestore(dbf, rtm,e.ps);
            }
        }

        public override void Error(ComplArgs e)
        {
            MsgError("error.GenericError", e.Error.Message);
        }
    }
}
