/*
 * Creates, version-checks, restores and exports translation databases through a PostgreSQL data
 * source. CreatePGDSSilent creates the database, prepares it at its initial version and upgrades
 * it through CheckDatabaseVersionDS. Restore methods recreate the folder structure, write the
 * imported files back to disk, and then hand them to the export methods. The export methods check
 * each target file and ask about source mismatches, then run an AsyncExpFile per file. The dialog
 * variant shows a progress dialog, while ExportFilesAsync runs each export on the caller's worker.
 */
using Telvinia.Component;
using Telvinia.DbFactory;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.IO;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Forms;
using Telvinia.TE.Ops;

using Telvinia.Resources;

namespace Telvinia.TE.DataSource {
    public static class ActionsDSTrn {



        /// <summary>
        /// Returns true only when the database ends at the latest version; false when login, the
        /// upgrade or the user's consent fails, or when the database is newer than this client.
        /// </summary>
        public static bool CheckDatabaseVersionDS(SessionIF s, DSDBIF dbds, bool autoUpdate) {

            TEMasterDBIF temdb = s.TEMaster;
            int version;
            // Repeats until the version can be read: on access denied it asks for a superuser
            // login, rebuilds the source on that connection, and tries again. A cancelled login
            // (null) ends with false.
            while (true) {
                try {
                    version = dbds.GetDatabaseVersion();
                    break;
                } catch (AccessDeniedException) {
                    temdb = ExtSession.DatabaseLoginSU(s, temdb.ServerPort);
                    if (temdb == null) {
                        return false;
                    }
                    dbds = new PostgreSQLDataSource(s, temdb, dbds.DatabaseName);
                }
            }
            if (version < dbds.LatestVersion) {
                bool upgradePerformed = false;

                // With autoUpdate the upgrade runs without asking; otherwise a declined prompt
                // leaves upgradePerformed false and the method returns false.
                if (autoUpdate || ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.UpgradeDatabaseShort", "info.UpgradeDatabase")) {
                    PGWDialogwKey pg = new PGWDialogwKey(new AsyncUpgradeDBTrn(dbds as PostgreSQLDataSource), "progress.UpgradeDatabase");
                    pg.DoWorkerAndWait(false);
                    upgradePerformed = pg.Success;
                }
                if (!upgradePerformed) {
                    return false;
                }
            } else if (version > dbds.LatestVersion) {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.DatabaseVersionNewer");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the new database name, or null when no server is configured or the user cancels.
        /// </summary>
        public static string CreatePGDSDialog(SessionIF s, Form f) {
            if (s.UserSettings.Servers.Count == 0) {
                ExTEMessageBoxIF.ActiveUIFB.ShowError("error.NoDBServer");
                return null;
            }
            frmCreateDB dlg = new frmCreateDB(s.UserSettings.Servers.Keys);
            // The dialog is shown again after a name clash or a failed creation, so only a
            // successful creation or Cancel leaves the loop.
            while (true) {
                if (dlg.ShowDialog() == DialogResult.Cancel) {
                    return null;
                }
                try {
                    if (s.TEMaster.TranslationDatabaseExists(dlg.Database)) {
                        ExTEMessageBoxIF.ActiveUIFB.ShowError("frmMain.TranslationDatabaseExists");
                        continue;
                    }
                    f.Cursor = Cursors.WaitCursor;
                    // The returned source is disposed right away because only the creation matters
                    // here.
                    CreatePGDSSilent(s, dlg.Database).Dispose();
                    break;
                } catch (DataSourceException exd) {
                    ErrorManager.Write("Could not create database", exd);
                    ExTEMessageBoxIF.ActiveUIFB.ShowError("error.CreateDB", exd.InnerException);
                    continue;
                } finally {
                    // Runs on every pass, including continue, so the cursor is reset after each
                    // attempt.
                    f.Cursor = Cursors.Default;
                }
            }
            return dlg.Database;
        }

        /// <summary>
        /// The caller owns the returned source and must dispose it. scriptsFolder is passed on to
        /// PrepareDatabase and may be null.
        /// </summary>
        public static PostgreSQLDataSource CreatePGDSSilent(SessionIF s, string dbn, string scriptsFolder=null) {
            s.TEMaster.CreateDatabase(dbn, EnumTelviniaDBType.Translation, false);

            PostgreSQLDataSource pgds = new PostgreSQLDataSource(s, s.TEMaster, dbn);

            AdaDBDS.I.PrepareDatabase(pgds.dbf__, pgds.InitialVersion, scriptsFolder);

            // autoUpdate is true, so the freshly prepared database is upgraded without a prompt,
            // and a failed check throws instead of returning a source.
            if (!ActionsDSTrn.CheckDatabaseVersionDS(s, pgds, true)) {
                throw new NullReferenceException();
            }

            return pgds;
        }




        /// <summary>
        /// Returns how many entries RestoreImportedFiles reported as restored; entries it rejects
        /// are not counted.
        /// </summary>
        public static int RestoreFiles(this DSDBIF db, RestoreDataAgg rd) {
            int count = 0;
            for (int i = 0; i < rd.Count; i++) {
                Pth sFMRS = PthFac.Split(rd[i].TgtFull, '\\');
                // Creates missing folders derived from the target path before the file is written.
                // For a path split into 4 parts, j takes 2 and then 1.
                for (int j = sFMRS.Count - 2; j > 0; j--) {
                    Pth sFMRW = sFMRS.SubtractFromBack(j);
                    if (!Directory.Exists(sFMRW.conc)) {
                        Directory.CreateDirectory(sFMRW.conc);
                    }
                }
                if (db.RestoreImportedFiles(rd[i])) {
                    count++;
                }
            }
            return count;
        }




        public static void RestoreExportAll(this SessionIF s, List<Cul> tgts, PrgSinkIF ps) {
            RestoreExportAll(s, s.DS as DSDBIF, s.DS.CulCol.Src.Eff, tgts, ps);
        }

        /// <summary>
        /// Restores and exports every file name recorded in the database's imported files.
        /// </summary>
        public static void RestoreExportAll(this SessionIF1 s, DSDBIF ds, Cul src, List<Cul> tgts, PrgSinkIF ps) {
            RestoreExport(s, ds, src, tgts, ds.ImportedFiles.Select((p) => p.FileName).ToList(), ps);
        }


        public static void RestoreExport(this SessionIF s, List<Cul> tgts, List<string> fns, PrgSinkIF ps) {
            RestoreExport(s, s.DS as DSDBIF, s.DS.CulCol.Src.Eff, tgts, fns, ps);
        }

        public static void RestoreExport(this SessionIF1 s, DSDBIF ds, Cul src, List<Cul> tgts, List<string> fns, PrgSinkIF ps) {
            string fld = ExFolderDialog.I.ShowFld(s);
            // A null folder means the dialog was cancelled, so nothing is restored or exported.
            if (fld == null) { return; }
            if (RestoreExport(s, ds, src, tgts, fld, fns, false, ps)) {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.ExportFinished");
            } else {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.ExportCancelled");
            }
        }



        public static bool RestoreExport(this SessionIF1 s, DSDBIF db, Cul src, List<Cul> tgts, string fld, List<string> fns, bool owLic, PrgSinkIF ps) {
            // An empty name list counts as a finished export and returns true without touching
            // disk.
            if (fns.Count < 1) {
                return true;
            }
            RestoreDataAgg rds = RestoreDataAgg.VerzeichnisStrukturBeruecksichtigen(fns, fld);
            RestoreFiles(db, rds);
            return ExportFiles(s, db, src, rds, tgts, owLic, ps);
        }



        public static void RestoreFilesDialog(this SessionIF s, List<string> fns) {
            RestoreFilesDialog(s, s.DS as DSDBIF, fns);
        }

        public static void RestoreFilesDialog(this SessionIF1 s, DSDBIF db, List<string> fns) {
            string fld = ExFolderDialog.I.ShowFld(s);
            if (fld == null) { return; }
            RestoreDataAgg rds = RestoreDataAgg.VerzeichnisStrukturBeruecksichtigen(fns, fld);
            // Walks backwards so removing entry i does not shift entries that are still to be
            // visited.
            for (int i = rds.Count - 1; i > -1; i--) {
                if (rds[i].TgtFI.Exists) {
                    if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("frmImportFile.confirmOverwriteShort", "frmImportFile.confirmOverwrite", rds[i].TgtFI)) {
                        rds.Rem(i);
                    }
                }
            }
            int count = RestoreFiles(db, rds);
            ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmImportFile.RestoreFinish", count);
        }


        public static void ExportFiles(this SessionIF s, List<Cul> tgts, PrgSinkIF ps) {
            ExportFiles(s, s.DS as DSDBIF, s.DS.CulCol.Src.Eff, tgts, ps);
        }

        public static void ExportFiles(this SessionIF1 s, DSDBIF ds, Cul src, List<Cul> tgts, PrgSinkIF ps) {
            List<string> filenames = ExFileDialog.I.ShowOpenMulti(s);
            if (filenames == null) { return; }
            // The folder of the first selected file becomes the base path, and each file is added
            // with its own folder relative to that base.
            string pth = Path.GetDirectoryName(filenames.First());
            RestoreDataAgg rds = new RestoreDataAgg(PthFac.Split(pth, '\\'));
            filenames.exForEach(p => { rds.Add(new DirectoryInfo(pth), ExString.toDI(Path.GetDirectoryName(p)), Path.GetFileName(p)); });

            if (ExportFiles(s, ds, src, rds, tgts, true, ps)) {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.ExportFinished");
            } else {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.ExportCancelled");
            }
        }


        /// <summary>
        /// Returns false as soon as the user cancels the mismatch prompt or the progress dialog, or
        /// the export sets Abort; otherwise returns true.
        /// </summary>
        public static bool ExportFiles(this SessionIF1 s, DSDBIF db, Cul src, RestoreDataAgg rds, List<Cul> tgts, bool owLic, PrgSinkIF ps) {
            for (int i = 0; i < rds.Count; i++) {

                RestoreData rd = rds[i];
                string errMes;
                // A file that cannot be opened exclusively is reported and skipped, and the loop
                // goes on with the next one.
                if (!ExIO.CheckExclusive(rd.TgtFull, out errMes)) {
                    ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile", rd.TgtFull, errMes);
                    continue;
                }
                bool ignoreFileMismatch = false;
                if (!db.HasExactSourcefileMatch(rd.TgtFull)) {
                    // Yes exports with the mismatch ignored, No exports with ignoreFileMismatch
                    // false, and Cancel stops the whole run.
                    DiaRes res = ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancel("", "select.SourceFileDBMismatch", rd.TgtFull);
                    if (res == DiaRes.Cancel) return false;
                    ignoreFileMismatch = res == DiaRes.Yes;
                }

                AsyncExpFile ae = new AsyncExpFile(s, db, src, rd, ignoreFileMismatch, tgts, owLic);
                ProgressWorkerBase pg = new PGWDialogwKey(ae, "progress.ExportFiles", rd.Name);
                // Waits for each file's export to end before the next file is checked.
                pg.DoWorkerAndWait(true);
                if (pg.Cancelled || ae.Abort) return false;
            }
            return true;
        }

        


        /// <summary>
        /// Wraps the delegate overload with the same message boxes that ExportFiles shows.
        /// </summary>
        public static bool ExportFilesAsync(this SessionIF1 s, DSDBIF db, Cul src, RestoreDataAgg rds, List<Cul> tgts, bool owLic, PrgSinkIF ps) {
            return ExportFilesAsync(s, db, src, rds, tgts, owLic, ps,
                (fn) => { return ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancel("", "select.SourceFileDBMismatch", fn); },
                (file, msg) => {
                    ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile", file, msg);
                }
                );
        }

        /// <summary>
        /// Same per-file checks as ExportFiles, but the prompt and the error report come from f and
        /// hOpenFileError. Only a Cancel from f returns false.
        /// </summary>
        public static bool ExportFilesAsync(this SessionIF1 s, DSDBIF db, Cul src, RestoreDataAgg rds, List<Cul> tgts, bool owLic, PrgSinkIF ps
                                             , Func<string, DiaRes> f, Action<string, string> hOpenFileError) {
            
            for (int i = 0; i < rds.Count; i++) {

                RestoreData rd = rds[i];
                string errMes;
                if (!ExIO.CheckExclusive(rd.TgtFull, out errMes)) {
                    hOpenFileError(rd.TgtFull, errMes);
                    continue;
                }
                bool ignoreFileMismatch = false;
                if (!db.HasExactSourcefileMatch(rd.TgtFull)) {
                    DiaRes res = f(rd.TgtFull);
                    if (res == DiaRes.Cancel) { return false; }
                    ignoreFileMismatch = res == DiaRes.Yes;
                }
                AsyncExpFile ae = new AsyncExpFile(s, db, src, rd, ignoreFileMismatch, tgts, owLic);
                // Runs the export on the worker taken from ps; no progress dialog is shown and no
                // cancellation is checked afterwards.
                ae.Run2(new WorkArgs(() => ps as BGW));
            }
            return true;
        }

    }
}
