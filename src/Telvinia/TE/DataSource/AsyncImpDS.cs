using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Imports the translations of another project file into the data source: the texts of the file in the
    /// session's source and target language become a translation memory the open rows are translated from.
    /// </summary>
    public class AsyncImpDS : BWEventHandlerEmpty
    {
        readonly SessionIF s;
        readonly string fn;
        readonly bool ow;
        readonly Action success;

        public AsyncImpDS(SessionIF s, string fn, bool ow, Action success, Form owner)
        {
            this.s = s;
            this.fn = fn;
            this.ow = ow;
            this.success = success;
        }

        public override void Run2(WorkArgs e)
        {
            var (ds, _) = DSFac.CreateFileDatasource(fn, true, false, e.ps);
            try
            {
                ds.CulCol.SetSrc(s.DS.EffCuls.Src);
                ds.CulCol.SetTgt(s.DS.EffCuls.Tgt);
                var tm = ds.exDSRowsToExQTM(e.ps);
                var rows = s.DS.GetTranslations(e.ps).Rows.Cast<DataRow>().ToList();
                e.Result = s.DS.ImportTranslations(s.TM, e.ps, rows, tm, ow, s.DS.EffCuls.Tgt.exToList(), true);
            }
            finally
            {
                ds.Close();
            }
        }

        public override void Success(ComplArgs e)
        {
            success?.Invoke();
        }

        public override void Error(ComplArgs e)
        {
            LogError("Import of data source failed.", e.Error);
            MsgError("error.LoadImportFileError", fn, e.Error.Message);
        }
    }
}
