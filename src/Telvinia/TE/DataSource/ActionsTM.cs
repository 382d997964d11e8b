/*
 * Static user actions on PostgreSQL translation memories: opening, creating and connecting them to
 * the project, checking and upgrading their database version, raw backup and restore, TMX and xlsx
 * export, translating a data source from a memory and deleting duplicates. Most actions follow one
 * pattern: a dialog picks a memory name or a file, a null from it ends the action silently, and an
 * async work object runs in a progress dialog that blocks until it is done. Names picked in
 * frmOpenTM lack the "tm_" database prefix, which backup, restore and getTMData add. Connecting a
 * memory replaces the project's current connection and the session's TM.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Resources;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    public static class ActionsTM
    {
        /// <summary>
        /// Only the database-name part of the full address is used, and the memory always connects
        /// through the session's master connection.
        /// </summary>
        public static TranslationMemoryIF getPGTM(SessionIF s, string dicname)
        {
            var fadd = ExtFullDBAddress.GetDBFullAddress(dicname);
            return new PostgresDBTranslationMemory(s, s.TEMaster, fadd.dbname);
        }

        #region Database Version

        /// <summary>
        /// Acts only when the project's connected memory is a PostgreSQL one that exists on the
        /// server. Returns false only when a needed superuser login fails or is cancelled. A
        /// refused upgrade or a newer database removes the connection from the project but still
        /// returns true.
        /// </summary>
        public static bool CheckDatabaseVersionTM(SessionIF s, ProjectPropsPG pro, DSDBIF dbds)
        {
            TEMasterDBIF tm = s.TEMaster;
            PostgresDBTranslationMemory tt = pro.GetConnectedTranslationMemory() as PostgresDBTranslationMemory;
            if (tt != null && tm.TranslationMemoryExists(tt.DBName))
            {
                string name = tt.DBName;
                int dbversion;
                // Each AccessDeniedException triggers a superuser login and a fresh memory object
                // on that connection, and the version is read again. The loop ends when the read
                // succeeds or the login returns null.
                while (true)
                {
                    try
                    {
                        dbversion = tt.GetDatabaseVersion();
                        break;
                    }
                    catch (AccessDeniedException)
                    {
                        tm = ExtSession.DatabaseLoginSU(s, tm.ServerPort);
                        if (tm == null)
                        {
                            return false;
                        }
                        tt = new PostgresDBTranslationMemory(s, tm, name);
                    }
                }

                // Example: a database at version 3 with LatestVersion 5 asks whether to upgrade;
                // at version 6 the info message is shown and the connection is removed; at version
                // 5 nothing happens.
                if (dbversion < tt.LatestVersion)
                {
                    bool update = ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.UpgradeDatabaseShort", "info.UpgradeDatabaseTM");

                    if (update)
                    {
                        var worker2 = new PGWDialogwKey(new AsyncUpgradeDBTMPG(tt), "progress.UpgradeDatabase");
                        worker2.DoWorkerAndWait();
                    }
                    else
                    {
                        pro.RemoveTranslationMemoryConnection(tt);
                    }
                }
                else if (dbversion > tt.LatestVersion)
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.DatabaseVersionNewer");
                    pro.RemoveTranslationMemoryConnection(tt);
                }
            }

            return true;
        }



        #endregion

        public static bool CheckGrpIDToText(SessionIF1 s, Cul src, string db)
        {
            var asyncCheck = new AsyncTMCheckGrpIDToText(s, src, db);
            var worker = new PGWDialogwoKey(asyncCheck, "Check Group vs ID");
            worker.DoWorkerAndWait();
            // The check's result is read from its ok field once the progress dialog has finished.
            return asyncCheck.ok;
        }

        public static bool CheckTextToGrpID(SessionIF1 s, Cul src, string db)
        {
            var asyncCheck = new AsyncTMCheckTextToGrpID(s, src, db);
            var worker = new PGWDialogwoKey(asyncCheck, "Check Group vs ID");
            worker.DoWorkerAndWait();
            return asyncCheck.ok;
        }

        public static List<TMMetaData> TMLoadMetas(SessionIF s)
        {
            var d = new AsyncLoadTMMEtadata(s);
            var worker2 = new PGWDialogwoKey(d, "Loading Metadata");
            worker2.DoWorkerAndWait();
            // Returns whatever the work object holds in Data once the progress dialog has closed.
            return d.Data;
        }

        public static void TMBackup(SessionIF s)
        {
            // Cancelling the name dialog ends the backup before the file dialog opens.
            var db = getUITMNameOpen(s.TEMaster);

            if (db == null)
            {
                return;
            }

            TMBackup(s, db);
        }

        /// <summary>
        /// Backs up the given memory object itself instead of a database picked by name, so only
        /// the target file is asked for.
        /// </summary>
        public static void TMBackup(SessionIF s, RawTM tm)
        {
            var filename = ExFileDialog.I.ShowSave(s, FileExtEnum.tebak);

            if (filename == null)
            {
                return;
            }

            var work = new AsyncTMRawBackup2(tm, filename);
            var worker2 = new PGWDialogwoKey(work, "Backup TM");
            worker2.DoWorkerAndWait();
        }

        /// <summary>
        /// The name comes without the prefix: for "sales", the database "tm_sales" is written to
        /// the chosen file.
        /// </summary>
        public static void TMBackup(SessionIF s, string db)
        {
            var filename = ExFileDialog.I.ShowSave(s, db, FileExtEnum.tebak);

            if (filename == null)
            {
                return;
            }

            var work = new AsyncTMRawBackup(s.TEMaster, "tm_" + db, filename);
            var worker2 = new PGWDialogwoKey(work, "Backup TM");
            worker2.DoWorkerAndWait();
        }

        public static void TMRestore(SessionIF s)
        {
            var db = getUITMNameOpen(s.TEMaster);

            if (db == null)
            {
                return;
            }

            TMRestore(s, db);
        }

        /// <summary>
        /// The backup file is chosen with an open dialog, and the "tm_" prefix is added as in
        /// TMBackup, so the name must come without it.
        /// </summary>
        public static void TMRestore(SessionIF s, string db)
        {
            var filename = ExFileDialog.I.ShowOpen(s, FileExtEnum.tebak);

            if (filename == null)
            {
                return;
            }

            var work = new AsyncTMRawRestore(s.TEMaster, "tm_" + db, filename);
            var worker2 = new PGWDialogwoKey(work, "Restore TM");
            worker2.DoWorkerAndWait();
        }

        /// <summary>
        /// Translates the session's data source from the session's loaded memory, with showFinished
        /// set.
        /// </summary>
        public static void TMTranslate(SessionIF s)
        {
            TMTranslate(s, s.TM.LoadedTM, s.DS, true);
        }

        public static void TMTranslate(SessionIF s, TMRawCacheIF tm, DSIF ds, bool showFinished)
        {
            // Cancel stops the action, Yes passes ow as true and No passes it as false. userFilter
            // is always true from here.
            var res = ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancel("WindowTranslationMemory.YesNoTitle", "WindowTranslationMemory.OverwriteTranslations");
            if (DiaRes.Cancel == res)
            {
                return;
            }
            TMTranslate(s, tm, ds, DiaRes.Yes == res, true, showFinished);
        }

        public static void TMTranslate(SessionIF s, TMRawCacheIF tm, DSIF ds, bool ow, bool userFilter, bool showFinished)
        {
            // With useChkCul, the target cultures are the data source's effective target cultures
            // as they are. Otherwise they are the memory's cultures that ByLngTgt chooses for
            // those targets.
            var culs = ds.IniObject.useChkCul ? ds.CulCol.Tgt.Eff.exToList() : tm.Culs.ByLngTgt(ds.CulCol.Tgt.Eff);

            var task = new AsyncTMTranslate(s, tm, ds, culs, ow, userFilter, showFinished);
            var worker2 = new PGWDialogwKey(task, "progress.TMTranslate");
            worker2.DoWorkerAndWait();
        }

        /// <summary>
        /// Both dialogs come before any data is loaded, so cancelling either loads nothing. The
        /// whole memory is read through getTMData, and with filterDupl its rows pass through
        /// ExTMRawCache.FilterRows. The memory's SrcTech serves as the export's source culture.
        /// </summary>
        public static void TMExportTMX(SessionIF s, bool filterDupl)
        {
            var db = getUITMNameOpen(s.TEMaster);

            if (db == null)
            {
                return;
            }

            var filename = ExFileDialog.I.ShowSave(s, FileExtEnum.tmx);

            if (filename == null)
            {
                return;
            }

            var tmdata = ActionsTM.getTMData(s, db);
            var rows = filterDupl ? ExTMRawCache.FilterRows(tmdata) : tmdata.Rows;

            var work = new AsyncTMExpXML(filename, tmdata.Culs.SrcTech, rows);

            var worker2 = new PGWDialogwKey(work, "progress.ExportXML", Path.GetFileName(filename));
            worker2.DoWorkerAndWait(true);
        }

        public static void TMExportTMX(SessionIF s, Cul src, Func<List<TUIF>> tusg)
        {
            var filename = ExFileDialog.I.ShowSave(s, FileExtEnum.tmx);

            if (filename == null)
            {
                return;
            }

            // tusg is called only after a file was chosen, so cancelling the dialog builds no
            // units.
            var work = new AsyncTMExpXML(filename, src, tusg());

            var worker2 = new PGWDialogwKey(work, "progress.ExportXML", Path.GetFileName(filename));
            worker2.DoWorkerAndWait(true);
        }

        /// <summary>
        /// Same flow as the TMX export, but the writer receives the whole cache along with the
        /// chosen rows.
        /// </summary>
        public static void TMExportXLX(SessionIF1 s, bool filterDupl)
        {
            var db = getUITMNameOpen(s.TEMaster);

            if (db == null)
            {
                return;
            }

            var filename = ExFileDialog.I.ShowSave(s, FileExtEnum.xlsx);

            if (filename == null)
            {
                return;
            }

            var tmdata = getTMData(s, db);
            var rows = filterDupl ? ExTMRawCache.FilterRows(tmdata) : tmdata.Rows;

            var work = new AsyncTMExpXLX(filename, tmdata, rows);

            var worker2 = new PGWDialogwKey(work, "progress.ExportXML", Path.GetFileName(filename));
            worker2.DoWorkerAndWait(true);
        }

        public static void TMExportXLX(SessionIF1 s, TMRawCacheIF tm)
        {
            var filename = ExFileDialog.I.ShowSave(s, FileExtEnum.xlsx);

            if (filename == null)
            {
                return;
            }

            // This overload always filters the rows with ExTMRawCache.FilterRows.
            var rows = ExTMRawCache.FilterRows(tm);

            var work = new AsyncTMExpXLX(filename, tm, rows);
            var worker2 = new PGWDialogwKey(work, "progress.ExportXML", Path.GetFileName(filename));
            worker2.DoWorkerAndWait(true);
        }

        public static void CopytoTM(SessionIF s, Action success)
        {
            // The success callback is handed to the work object, which decides when to call it.
            var work = new AsyncTMCopy(s.TM, s.DS, success);
            var worker2 = new PGWDialogwKey(work, "progress.CopyTM");
            worker2.DoWorkerAndWait();
        }

        /// <summary>
        /// success may be null. It runs after the progress dialog closes, whatever the reload's
        /// outcome.
        /// </summary>
        public static void ForceReload(SessionIF s, Action success)
        {
            var work = new AsyncTMReload(s);
            var worker2 = new PGWDialogwKey(work, (string)null);
            worker2.DoWorkerAndWait();
            if (success != null)
            {
                success();
            }
        }

        public static void DelDuplInt(SessionIF1 s, TMRawCacheIF tm)
        {
            var work = new AsyncTMDelDuplInt(s, tm);
            var worker = new PGWDialogwKey(work, "Delete Duplicate Internal");
            worker.DoWorkerAndWait();
        }

        public static void DelDuplExt(SessionIF1 s, TMRawCacheIF tm)
        {
            var work = new AsyncTMDelDuplExt(s, tm);
            var worker = new PGWDialogwKey(work, "Delete Duplicate External");
            worker.DoWorkerAndWait();
        }

        public static void TempConvert(SessionIF s, Action success)
        {
            // Only an explicit Yes goes on, and the conversion work receives success itself.
            var res = ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("WindowTranslationMemory.YesNoTitle", "WindowTranslationMemory.AskConvertTemporary");
            if (res != true)
            {
                return;
            }
            var work = new AsyncTMConvTemp(s, success);
            var worker2 = new PGWDialogwKey(work, "progress.TMConvertTemporary");
            worker2.DoWorkerAndWait();
        }

        /// <summary>
        /// Refuses a name that already exists with an error message. Otherwise it creates the
        /// database, opens it and prepares it for the source culture. Any DataSourceException is
        /// logged and shown, and null is returned.
        /// </summary>
        static TranslationMemoryIF CreateTM2(SessionIF s, string txt, Cul src)
        {
            if (s.TEMaster.TranslationMemoryExists(txt))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowError("frmSelectCreateTranslationMemory.TranslationMemoryExists");
            }
            else
            {
                try
                {
                    s.TEMaster.CreateDatabase(txt, EnumTelviniaDBType.TranslationMemory, false);
                    var pgtm = new PostgresDBTranslationMemory(s, s.TEMaster, txt);
                    pgtm.PrepareTranslationMemory(src);
                    return pgtm;
                }
                catch (DataSourceException ex)
                {
                    ErrorManager.Write("Could not create translation memory", ex);
                    ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null after logging and showing a DataSourceException raised while connecting.
        /// </summary>
        static TranslationMemoryIF OpenTM1(SessionIF s, string txt)
        {
            try
            {
                return new PostgresDBTranslationMemory(s, s.TEMaster, txt);
            }
            catch (DataSourceException ex)
            {
                ErrorManager.Write("Could not open translation memory", ex);
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns null when the dialog is not confirmed or nothing was selected. The list offered
        /// holds the server's translation memory databases.
        /// </summary>
        public static string getUITMNameOpen(TEMasterDBIF tem)
        {
            frmOpenTM openTM = new frmOpenTM(tem.GetDatabaseList(EnumTelviniaDBType.TranslationMemory), null);

            if (openTM.ShowDialog() != DialogResult.OK || openTM.Val == null)
            {
                return null;
            }
            return openTM.Val;
        }

        /// <summary>
        /// Adds the "tm_" prefix. A null or empty name gives just "tm_" and thus null, so a
        /// cancelled getUITMNameOpen falls through to a null result. The factory is disposed once
        /// the data has been read.
        /// </summary>
        public static TMRawCacheIF getTMData(SessionIF1 s, string namewoPrefix)
        {
            var dbname = "tm_" + namewoPrefix;
            if (dbname == "tm_")
            {
                return null;
            }

            using (var fac = s.TEMaster.GetTelviniaDbFactory(dbname))
            {
                return AdaDBTM.I.getData(fac, null);
            }
        }

        public static TMRawCacheIF getTMData(SessionIF1 s)
        {
            return getTMData(s, getUITMNameOpen(s.TEMaster));
        }

        /// <summary>
        /// Picks a name, opens the memory, checks and upgrades its version, then loads all its
        /// cultures in a progress dialog. Each failure ends in null; a failed load also shows a
        /// generic error.
        /// </summary>
        public static TranslationMemoryIF OpenTM(SessionIF s)
        {
            frmOpenTM openTM = new frmOpenTM(s.TEMaster.GetDatabaseList(EnumTelviniaDBType.TranslationMemory), null);
            if (openTM.ShowDialog() != DialogResult.OK || openTM.Val == null)
            {
                return null;
            }

            var tm = OpenTM1(s, openTM.Val);


            try
            {
                if (!CheckVersionUpdate(s, tm))
                {
                    return null;
                }

                var task = new AsyncTMOpenAllCuls(tm);
                var worker2 = new PGWDialogwKey(task,"progress.TMOpen");
                worker2.DoWorkerAndWait();

                if (!worker2.Success)
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError");
                    return null;
                }

                return tm;
            }
            catch (DataSourceException ex)
            {
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
            }

            return null;
        }

        public static void ConnectTMAdd(SessionIF s, Action success)
        {
            // The dialog receives a loader that reads memory metadata through the master
            // connection for the value it passes in.
            frmSelectTM selTM = new frmSelectTM((p) =>
            {
                return AdaDBMetaInfo.I.getTMMetaDatas(s.TEMaster, p);
            });

            selTM.ShowDialog();
            if (!selTM.hasResult)
            {
                return;
            }

            try
            {
                // get and open the translation memory selected
                TranslationMemoryIF tm = null;

                try
                {
                    tm = new PostgresDBTranslationMemory(s, s.TEMaster, selTM.Item.Name);
                }
                catch (DataSourceException ex)
                {
                    // could not connect to TM
                    ErrorManager.Write("Could not open translation memory", ex);
                    ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
                }

                if (tm == null)
                {
                    return;
                }
                // The version check comes before any change to the project, so a refused upgrade
                // leaves the current connection in place.
                if (!CheckVersionUpdate(s, tm))
                {
                    return;
                }
                // The old connection is removed from the project before the new one is added and
                // becomes the session's TM.
                if (s.TM != null)
                {
                    s.Prj.RemoveTranslationMemoryConnection(s.TM);
                }
                s.Prj.AddTranslationMemoryConnection(tm);
                s.TM = tm;


                // Loads the memory for the session's cultures. success is called after the dialog
                // whatever the load's result.
                var task = new AsyncTMOpen(tm, s.Culs);
                var worker2 = new PGWDialogwKey(task, "progress.TMOpen");
                worker2.DoWorkerAndWait();
                var res = worker2.Success;

                success();
            }
            catch (DataSourceException ex)
            {
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
            }
        }

        public static void ConnectTMCre(SessionIF s, Action success)
        {
            frmSelectCreateTranslationMemory createTM = new frmSelectCreateTranslationMemory(s, null);
            createTM.ShowDialog();
            if (!createTM.hasResult)
            {
                return;
            }

            try
            {
                // Existence is checked here because CreatePrepSafe creates without checking. The
                // new memory is prepared for the data source's effective source culture and then
                // connected as in ConnectTMAdd.
                if (s.TEMaster.TranslationMemoryExists(createTM.TMName))
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowError("frmSelectCreateTranslationMemory.TranslationMemoryExists");
                    return;
                }
                var tm = CreatePrepSafe(s, createTM.TMName, s.DS.EffSrcCul);
                if (tm == null)
                {
                    return;
                }
                if (!CheckVersionUpdate(s, tm))
                {
                    return;
                }
                if (s.TM != null)
                {
                    s.Prj.RemoveTranslationMemoryConnection(s.TM);
                }
                s.Prj.AddTranslationMemoryConnection(tm);
                s.TM = tm;

                var task = new AsyncTMOpen(tm, s.Culs);
                var worker2 = new PGWDialogwKey(task, "progress.TMOpen");
                worker2.DoWorkerAndWait();
                var res = worker2.Success;

                success();
            }
            catch (DataSourceException ex)
            {
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
            }
        }

        /// <summary>
        /// Creates the database, opens it and prepares it for src. A DataSourceException at any
        /// step is logged and shown, and null is returned.
        /// </summary>
        public static TranslationMemoryIF CreatePrepSafe(SessionIF s, string db, Cul src)
        {
            try
            {
                s.TEMaster.CreateDatabase(db, EnumTelviniaDBType.TranslationMemory, false);
                var pgtm = new PostgresDBTranslationMemory(s, s.TEMaster, db);
                pgtm.PrepareTranslationMemory(src);
                return pgtm;
            }
            catch (DataSourceException ex)
            {
                ErrorManager.Write("Could not create translation memory", ex);
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Works like CheckDatabaseVersionTM but for one memory and without touching the project. A
        /// refused upgrade, a newer database or a failed superuser login gives false, and a memory
        /// not on PostgreSQL passes unchecked. The superuser connection serves only the check and
        /// upgrade here; the tm the caller passed keeps its own connection.
        /// </summary>
        static bool CheckVersionUpdate(SessionIF s, TranslationMemoryIF tm)
        {
            TEMasterDBIF tem = s.TEMaster;
            PostgresDBTranslationMemory tt = tm as PostgresDBTranslationMemory;
            if (tt == null)
            {
                return true;
            }

            string name = tt.DBName;
            int dbversion;
            while (true)
            {
                try
                {
                    dbversion = tt.GetDatabaseVersion();
                    break;
                }
                catch (AccessDeniedException)
                {
                    tem = ExtSession.DatabaseLoginSU(s, tem.ServerPort);
                    if (tem == null)
                    {
                        return false;
                    }
                    tt = new PostgresDBTranslationMemory(s, tem, name);
                }
            }

            if (dbversion < tt.LatestVersion)
            {
                bool update = ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.UpgradeDatabaseShort", "info.UpgradeDatabaseTM");

                // After Yes, the method returns true once the upgrade dialog closes.
                if (update)
                {
                    var worker2 = new PGWDialogwKey(new AsyncUpgradeDBTMPG(tt), "progress.UpgradeDatabase");
                    worker2.DoWorkerAndWait();
                }
                else
                {
                    return false;
                }
            }
            else if (dbversion > tt.LatestVersion)
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.DatabaseVersionNewer");
                return false;
            }

            return true;
        }
    }
}
