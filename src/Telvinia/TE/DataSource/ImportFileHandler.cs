/*
 * Loads an import file as a data source on a background worker and then either reports failure or
 * passes the item and data source to the success callback. The constructor wires the worker
 * events. wrk builds the data source and counts its texts. fin then checks, in order, for a worker
 * error, for duplicates in CulCol and for license validity.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.LicenseCheck;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    class ImportFileHandler : AsyncHandler<LVIDS, DSFileIF>
    {
        public LVIDS item { get; }
        public string file { get; }
        public int TxtCnt { get; private set; }

        public ImportFileHandler(LVIDS item, string file, Func<int> indG, Action<int, int> prg,
            Action<LVIDS, DSFileIF> fail, Action<LVIDS, DSFileIF> succ, Action<LVIDS> upd) : base(indG, prg, fail, succ, upd)
        {
            // Without this, ReportProgress on this worker throws, so the prg handler would never
            // run.
            WorkerReportsProgress = true;
            this.item = item;
            this.file = file;
            this.DoWork += wrk;
            this.ProgressChanged += this.prg;
            this.RunWorkerCompleted += fin;
        }

        protected override void wrk(object sender, DoWorkEventArgs e)
        {
            var ds = DSFac.CreateFileDatasource(this.file, true, forDB: true, ps: this);
            e.Result = (DSFileIF)ds.Item1; //cast to interface
            // The count is kept on the handler rather than in e.Result, so fin reads it from this
            // instance after the work completes.
            this.TxtCnt = ((DSFileIF)ds.Item1).GetTextCount(sender as BGW); //already loaded
        }

        protected override void prg(object sender, ProgressChangedEventArgs e)
        {
            this.onPrg(this.Index2, e.ProgressPercentage);
        }

        internal Action<DSIF, ListViewItem> UpdIcon { get; set; }

        protected override void fin(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Telvinia.Component.ExTEMessageBoxIF.ActiveUIFB.ShowError("error.LoadImportFileError", this.file, e.Error.Message);
                // Reading e.Result when Error is set throws, so no data source is passed here.
                this.OnFail(this.item, null);
                return;
            }
            DSFileIF ds = e.Result as DSFileIF;
            if (ds.CulCol.hasDuplicates) //probing result for failure
            {
                Telvinia.Component.ExTEMessageBoxIF.ActiveUIFB.ShowError("error.NoImportCulDuplicates");
                this.OnFail(this.item, ds);
                return;
            }
            else if (!LicData.I.IsValid(ds.ApplicationType, null))
            {
                Telvinia.Component.ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmMain.AppLicNotValid", ExApplicationType.ToNameShort(ds.ApplicationType));
                this.OnFail(this.item, ds);
                return;
            }
            // The text count is set on the item only after every check passes, so a failed import
            // leaves it unchanged.
            this.item.TextCount = this.TxtCnt;
            this.OnSucc(this.item, ds);
        }
    }
}
