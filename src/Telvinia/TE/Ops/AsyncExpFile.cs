/*
 * A background job exports translations from a database into a file. Run2 queries export rows for
 * the source culture and opens the target file as a data source. It then maps each of the file's
 * import cultures to the database's culture entries, imports the rows, saves the target cultures
 * and closes the file. Error logs a failure and asks the user whether to continue. Answering no,
 * or a cancellation seen at the end of Run2, sets Abort for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.TE.DataSource;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms;
using Telvinia.Resources;
using Telvinia.Data;

namespace Telvinia.TE.Ops {
    class AsyncExpFile : BWEventHandlerEmpty {

        #region Daten
        /// <summary>
        /// This is null when DB is not a PostgreSQLDataSource, but Run2 uses it directly, so the
        /// job expects that kind of source.
        /// </summary>
        public PostgreSQLDataSource pgds { get { return this.DB as PostgreSQLDataSource; } }
        SessionIF1 s { get; }
        public DSDBIF DB { get; }
        RestoreData rd { get; }
        bool fuzzy { get; }
        List<Cul> Culs { get; }
        public Cul Src { get; }
        bool owLic { get; }
        #endregion

        #region Konstruktor
        /// <summary>
        /// The source culture comes from the session data source's effective source culture. The
        /// cast throws if the session is not a SessionIF1.
        /// </summary>
        public AsyncExpFile(SessionIF s, RestoreData rd, bool f, List<Cul> tgts, bool owLic)
            : this((SessionIF1)s, s.DS as DSDBIF, s.DS.CulCol.Src.Eff, rd, f, tgts, owLic) {
        }

        public AsyncExpFile(SessionIF1 s, DSDBIF ds, Cul src, RestoreData rd, bool f, List<Cul> tgts, bool owLic) {
            this.Src = src; 
            this.s = s;
            this.DB = ds; 
            this.rd = rd; 
            this.fuzzy= f; 
            // A null list means "save every culture licensed for DB", as handled in Run2.
            this.Culs = tgts;
            this.owLic = owLic; 
        }
        #endregion

        #region BW

        public bool Abort { get; private set; }

        public override void Error(ComplArgs e) { 
            this.LogError("Could not export to file", e.Error);
            // A "no" answer sets Abort, and a "yes" answer leaves it unchanged.
            if(! ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("msgBox.Error", "error.ExportToFile", rd.TgtFull, 
                e.Error.Message + "\n" + ExLngTxts.ExlngDefTxt("info.AskContinueExport")))
                this.Abort=true;
        }

        public override void Run2(WorkArgs e) {
            if(e.ps.CancellationPending) return;
            // A null table means nothing is exported, and the target file is not opened.
            DataTable dt = pgds.GetExportTranslations(e.ps, this.Src, rd.TgtFull, fuzzy);
            if(dt != null) {
                var x = DSFac.CreateFileDatasource(this.rd.TgtFull, false, true, e.ps);
                FileDataSource fds = x.Item1;
                try {
                CulEntryColl coll = this.pgds.GetCultureMappings(this.rd.Key);
                foreach(CultureEntry ce in fds.CulCol.getCulsForImport()) {
                    // Entries whose internal culture is the invariant culture are looked up by
                    // their culture string, and all others by the culture itself. A missing
                    // mapping throws before any import, and the finally block still closes the
                    // file.
                    if(ce.Int.Equals(Cul.InvariantCulture)) {
                        if(coll[ce.IntCulStr] == null)
                            throw new DataSourceException($"Keine passende Sprache für {ce.IntCulStr} in der Datenbank gefunden.");
                        ce.SetEff(coll[ce.IntCulStr].Eff);
                    } else {
                        if(coll[ce.Int] == null) 
                            throw new DataSourceException($"Keine passende Sprache für {ce.Int.Name} in der Datenbank gefunden.");
                        ce.SetEff(coll[ce.Int].Eff);
                    }
                }

                fds.ImportData(e.ps, dt, (Cul)null, (Cul)null);
                if(fds != null) {
                    // With no explicit targets, the cultures licensed for DB (taking owLic into
                    // account) are saved. With explicit targets, the cultures are saved only when
                    // owLic is set or the file source is licensed; otherwise nothing is written.
                    if(this.Culs == null) {
                        fds.SaveTranslations(ExSession.GetLicensedCultures(DB, owLic),
                            s.UserSettings.BackupFiles, s.UserSettings.BackupFilesFormat, e.ps);
                    } else {
                        if(owLic || ExDSIF.IsDataSourceLicensed(fds))
                            fds.SaveTranslations(this.Culs, s.UserSettings.BackupFiles, s.UserSettings.BackupFilesFormat, e.ps);
                    }
                }
                } finally {
                    // The close runs even when the mapping, import or save throws.
                    if(fds != null) fds.Close();
                }
            }
            // A cancellation noticed here also marks the job as aborted.
            if(e.ps.CancellationPending)
                this.Abort=true;
        }
        #endregion
    }
}
