/*
 * Opens, saves, imports into and closes the main form's data source, which is either a project
 * file or a translation database on a PostgreSQL server. Nearly every menu handler calls CloseFile
 * first, which may ask to save and returns false if the user cancels; only then does OpenFile or
 * OpenDB run. Both build a data source and project, attach terminologies and the translation
 * memory, put them into Session_ and call InitializeData; on failure they close what they opened
 * and reset the session. The most-recently-used list holds plain file paths and "<db> on <server>
 * (PostgreSQL)" entries, and HandleClickMRUItem routes each kind back to the matching open path.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.Components;
using Telvinia.TE.DataSource;
using Telvinia.TE.DataSource.PG;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Cursors = System.Windows.Forms.Cursors;
using FileDialog = System.Windows.Forms.FileDialog;

namespace Telvinia.TE.Client
{
   public partial class frmMain : System.Windows.Forms.Form
   {
      /// <summary>
      /// CloseFile disables and discards this timer before it closes a data source.
      /// </summary>
      public System.Timers.Timer AutosaveTimer { get; private set; }

      /// <summary>
      /// Passed with SaveLock into AsyncSave when the user saves.
      /// </summary>
      public bool Autosaving { get; private set; }

      #region handle clicks

      /// <summary>
      /// The create dialog returns the new database name, or null when cancelled. The new database
      /// is then opened with autoUpdate set to true, and that flag reaches CheckDatabaseVersion.
      /// </summary>
      private void HandleClickDatabaseCreate(object sender, EventArgs e)
      {
         if (mnuFileTask != null)
         {
            mnuFileTask.Visible = false;
         }
         string newDB = ActionsDSTrn.CreatePGDSDialog(Session_, this);
         if (newDB != null)
         {
            this.OpenDB(newDB, false, true);
         }
      }

      private void hcTrnOpen(object sender, EventArgs e)
      {
         if (mnuFileTask != null)
         {
            mnuFileTask.Visible = false;
         }
         // Databases can only be listed when at least one server is configured in the user
         // settings.
         if (Session_.UserSettings.Servers.Count == 0)
         {
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.NoDBServer");
            return;
         }
         // The dialog fills its list through this lambda, which ignores its argument and asks the
         // metadata service for the session's translation databases.
         var dlg = new DataSource.frmSelectTrn((p) => DbFactory.AdaDBMetaInfo.I.getMetaDataTrns(Session_));
         dlg.ShowDialog();
         if (!dlg.hasResult)
         {
            return;
         }
         this.OpenDB(dlg.Item.Name, false, false);
      }

      /// <summary>
      /// Builds a PostgreSQL data source and its project for dbname on the session's master
      /// connection. It checks the schema versions, opens the source, then the translation memory
      /// and terminologies, and installs them all in the session before InitializeData runs. A
      /// translation memory or terminology that fails to open is not fatal: its connection is
      /// removed from the project and loading continues without it. Returns false with an empty
      /// session on a failed version check, a failed InitializeData or any exception.
      /// </summary>
      public static bool OpenDB2(frmMain f, string dbname, bool autoUpdate)
      {
         // Stays null and is passed as the progress sink when the translation memory and
         // terminologies are opened; the data source itself is opened with the dummy sink.
         Telvinia.Component.PrgSinkIF ps = null;
         Telvinia.Data.Base.SessionIF s = f.Session_;
         // Set only after pgds.Open succeeds, so the catch block closes the data source only if it
         // was actually opened.
         Telvinia.TE.DataSource.PostgreSQLDataSource openedDs = null;
         try
         {
            f.Cursor = Cursors.WaitCursor;
            Telvinia.TE.DataSource.PostgreSQLDataSource pgds = new Telvinia.TE.DataSource.PostgreSQLDataSource(s, s.TEMaster, dbname);
            Telvinia.TE.DataSource.ProjectPropsPG proj = new Telvinia.TE.DataSource.ProjectPropsPG(s, pgds);

            pgds.DataSourceWarning += new Telvinia.Component.DataSourceWarningHandler(f.HandleDataSourceWarning);

            // Versions are checked before anything is opened, so a failure here leaves nothing to
            // close and the session untouched.
            if (!frmMain.CheckDatabaseVersion(s, proj, pgds, autoUpdate))
            {
               return false;
            }

            Telvinia.Data.Base.TranslationMemoryIF tm = proj.GetConnectedTranslationMemory();
            Telvinia.Data.Base.TermiCollIF ctc = proj.GetConnectedTerminologies();

            // Warning handlers are attached before Open, so warnings raised while opening still
            // reach the message window.
            foreach (Telvinia.Data.Base.TerminologyIF t in ctc.All)
            {
               t.DataSourceWarning += new Telvinia.Component.DataSourceWarningHandler(f.HandleDataSourceWarning);
            }

            pgds.Open(Telvinia.Component.PrgSinkDummy.I);
            openedDs = pgds;

            if (tm != null)
            {
               try
               {
                  tm.Open(ps);
               }
               catch (System.Exception)
               {
                  ExTEMessageBoxIF.ActiveUIFB.ShowError(
                  "error.DictionaryConnectionRemove", tm.Name);
                  proj.RemoveTranslationMemoryConnection(tm);
                  tm = null;
               }
            }

            // Failed terminologies are collected and removed after the loop, because removing them
            // from ctc inside the foreach over ctc.All would change the collection being
            // enumerated.
            List<Telvinia.Data.Base.TerminologyIF> errorTerminologies = new List<Telvinia.Data.Base.TerminologyIF>();
            foreach (Telvinia.Data.Base.TerminologyIF t in ctc.All)
            {
               try
               {
                  t.Open(ps);
               }
               catch (System.Exception)
               {
                  ExTEMessageBoxIF.ActiveUIFB.ShowError(
                  "error.DictionaryConnectionRemove", t.NameShrt);
                  proj.RemoveTerminologyConnection(t);
                  errorTerminologies.Add(t);
               }
            }

            foreach (Telvinia.Data.Base.TerminologyIF t in errorTerminologies)
            {
               ctc.Remove(t);
            }

            // The session receives the data source, project, translation memory and terminologies
            // only after all of them have been opened.
            s.Set(pgds, proj);
            s.TM = tm;
            s.Terminologies = ctc;

            // If InitializeData fails, the opened source is closed and disposed, and the session
            // is returned to its empty state through the parameterless Set, the same reset
            // CloseFile uses.
            if (!f.InitializeData())
            {
               if (s.DS != null)
               {
                  s.DS.Close();
                  s.DS.Dispose();
               }
               s.Set();
               s.Terminologies = null;
               s.TM = null;
               return false;
            }
            return true;
         }
         catch (System.Exception e)
         {
            // This catch also covers exceptions thrown by InitializeData. It logs the error, shows
            // it with the database name, and closes the data source only if Open had been reached.
            ErrorManager.Write("Could not create session", e);
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenDB", dbname, e.Message);
            if (openedDs != null)
            {
               openedDs.Close();
               openedDs.Dispose();
            }
            s.Set();
            s.Terminologies = null;
            s.TM = null;
            return false;
         }
         finally
         {
            // The wait cursor is restored on every return path, including the early return after
            // the version check.
            f.Cursor = Cursors.Default;
         }
      }

      /// <summary>
      /// Closes the current data source first; when forceclose is false the user may be asked to
      /// save, and cancelling aborts the open. The MRU text uses the format that HandleClickMRUItem
      /// parses: for database "sales" it becomes "sales on &lt;server port&gt; (PostgreSQL)".
      /// </summary>
      public bool OpenDB(string dbname, bool forceclose, bool autoUpdate)
      {
         if (!this.CloseFile(forceclose))
         {
            return false;
         }
         if (!frmMain.OpenDB2(this, dbname, autoUpdate))
         {
            return false;
         }
         // The entry is added before the ini check, so a database rejected as incompatible still
         // appears in the MRU list.
         this.mruList.Add($"{dbname} on {Session_.TEMaster.ServerPort} (PostgreSQL)", true);

         // The compatibility check is skipped when the database has no ini content. An
         // incompatible database is closed again right after being opened.
         if (!Session_.DS.IniObject.IsEmpty && !ExIniObject.CheckIniCompatibility(Session_))
         {
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.IncompatibleIniError");
            this.CloseFile(forceclose);
            return false;
         }
         this.Text = ExLngTxts.ExlngDefTxt("frmMain.frmMain") + " - " + Session_.DS.Filename;

         return true;
      }
      private void HandleClickDatabaseDelete(object sender, EventArgs e)
      {
         // The callback lets the drop action force-close the current data source without prompting
         // before the database is removed.
         DataSource.ActionsDS.DropTrn(Session_.TEMaster, Session_, Session_.DS as DSDBIF, () => this.CloseFile(true));
      }

      private void HandleClickDatabaseRevisions(object sender, EventArgs e1)
      {
         var dlg = new frmRevisions(this.Session_);
         dlg.ShowDialog();
         if (dlg.NeedsReload)
         {
            // Reloads only when the revisions dialog reports that data changed.
            this.ReloadFile();
         }
      }

      private void HandleClickDatabaseBackup(object sender, EventArgs e1)
      {
         DataSource.ActionsDS.Backup(this.Session_);
      }

      private void HandleClickDatabaseRestore(object sender, EventArgs e1)
      {
         // The name is read before the restore because the restore callback closes the file and
         // clears Session_.DS. The cast assumes the current data source is a database.
         string dbname = ((DSDBIF)Session_.DS).DatabaseName;
         DataSource.ActionsDS.Restor(this.Session_, () => this.CloseFile(true));
         // A null data source afterwards means the restore closed the file, so the same database
         // is reopened by its saved name.
         if (Session_.DS == null)
         {
            this.OpenDB(dbname, false, false);
         }
      }

      private void HandleClickDatabaseAdmin(object sender, EventArgs e)
      {
         new frmDBAdministrationModel(this.Session_).Show();
      }

      private void HandleClickDatabaseLogin(object sender, EventArgs e)
      {
         // Passing null as the server lets the login dialog choose one. The returned master
         // connection replaces the current one, and null means the login was abandoned.
         Session_.TEMaster = ExtSession.DatabaseLogin(Session_, null);
         if (Session_.TEMaster == null)
         {
            return;
         }
         // Rights are computed for the session user with empty identifiers and an invalid task
         // type, which gives the user's general database rights rather than rights for a task.
         Session_.TaskRights = new TaskRights(Session_.TEMaster.GetUserWithEffectiveRights(Session_.Username, Guid.Empty, Guid.Empty), TaskType.Invalid);
         UpdateMenuStates();
         UpdateStatusStrip();
      }

      private void HandleClickDatabaseLogout(object sender, EventArgs e)
      {
         // Logout requires closing the current file; if the user cancels that, the user stays
         // logged in.
         if (!DatabaseLogout())
         {
            return;
         }
         // now login as ourselves
         Session_.TEMaster = ExtSession.DatabaseLogin(Session_, null);
         if (Session_.TEMaster == null)
         {
            return;
         }
         Session_.TaskRights = new TaskRights(Session_.TEMaster.GetUserWithEffectiveRights(Session_.Username, Guid.Empty, Guid.Empty), TaskType.Invalid);
         UpdateMenuStates();
         UpdateStatusStrip();
      }
      /// <summary>
      /// Returns false when the user cancels closing the file. Otherwise it resets the task rights
      /// to dummy values and drops the master connection.
      /// </summary>
      private bool DatabaseLogout()
      {
         if (this.CloseFile(false))
         {
            Telvinia.Data.Base.ExSession.SetDummyTaskRights(Session_);
            // release postgres connection
            Session_.TEMaster = null;
            UpdateMenuStates();
            UpdateStatusStrip();
            return true;
         }
         return false;
      }
      public static bool CheckDatabaseVersion(SessionIF s, ProjectPropsPG pro, DSDBIF dbds, bool autoUpdate)
      {
         // && short-circuits, so the checks run in order (data source, translation memory,
         // terminologies) and stop at the first one that fails.
         return
             ActionsDSTrn.CheckDatabaseVersionDS(s, dbds, autoUpdate) &&
             ActionsTM.CheckDatabaseVersionTM(s, pro, dbds) &&
             ActionsTrm.CheckDatabaseVersionTrm(s, pro, dbds);
      }

      /// <summary>
      /// Runs AsyncSave inside a progress dialog and waits for it to finish, then raises the
      /// data-source-changed handler so the UI refreshes. CloseFile also calls this handler when
      /// the user chooses to save before closing.
      /// </summary>
      private void HandleClickFileSave(object sender, EventArgs e)
      {
         this.Cursor = Cursors.WaitCursor;
         this.Notify(WindowInfo.ExpandedClose);
         new PGWDialogwKey(new AsyncSave(this.Session_, SaveLock, Autosaving), "actions.SaveData").DoWorkerAndWait(false);
         this.HandleDataSourceChanged(sender, EventArgs.Empty);
         this.Cursor = Cursors.Default;
      }

      private void HandleClickFileSaveAs(object sender, EventArgs e)
      {
         string file = ExFileDialog.I.ShowSave(Session_);
         if (file == null)
         {
            return;
         }
         // Saving over the file that is currently open is refused; the user must pick a different
         // path.
         if (file == Session_.DS.Filename)
         {
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.SameWorkFile");
            return;
         }
         if (File.Exists(file))
         {
            if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("msgBox.Warning", "warn.SaveFileDoesExist"))
            {
               return;
            }

            // An existing target must be free to open exclusively, otherwise the save would fail
            // partway through.
            if (!ExIO.CheckExclusive(file, out string ex))
            {
               ExTEMessageBoxIF.ActiveUIFB.ShowError("error.SaveFile", file, ex);
               return;
            }
         }
         this.Cursor = Cursors.WaitCursor;
         new PGWDialogwKey(new Ops.AsyncSaveAs(Session_, file, SaveLock), "actions.SaveData").DoWorkerAndWait(false);
         this.Cursor = Cursors.Default;
      }

      private void HandleClickFileExit(object sender, EventArgs e)
      {
         // Closing through Application.Exit makes FormClosing see CloseReason.ApplicationExitCall,
         // which skips the close-on-exit-button branch.
         Application.Exit();
      }

      private void HandlefrmMainFormClosing(object sender, FormClosingEventArgs e)
      {
         // With CloseOnExitButton set, closing the window while a data source is open only closes
         // that data source and keeps the form open. A second close with no data source open then
         // exits. Application.Exit bypasses this branch.
         if (Session_.UserSettings.CloseOnExitButton && e.CloseReason != CloseReason.ApplicationExitCall)
         {
            if (Session_.DS != null)
            {
               this.CloseFile(false);
               e.Cancel = true;
               return;
            }
         }
         else
         {
            if (Session_.DS != null)
            {
               // When there are unsaved changes, the form close is cancelled if the user cancels
               // in CloseFile. Without changes the close always proceeds.
               if (Session_.DS.HasChanged)
               {
                  e.Cancel = !this.CloseFile(false);
               }
               else
               {
                  this.CloseFile(false);
               }
            }
         }
         if (e.Cancel)
         {
            return;
         }
         Session_.UserSettings.WindowLocation = this.Location;
         Session_.UserSettings.WindowMaximized = this.WindowState == FormWindowState.Maximized;
         // When the window is maximized or minimized, RestoreBounds supplies the normal-state
         // size, so the next start restores a sensible window.
         if (this.WindowState == FormWindowState.Normal)
         {
            Session_.UserSettings.WindowSize = this.Size;
         }
         else
         {
            Session_.UserSettings.WindowSize = this.RestoreBounds.Size;
         }
         // Settings are saved before the license is released and temporary files are cleaned.
         TEHelpers.SaveToolstripPositions(Session_, m_toolstrips);
         Session_.UserSettings.Save();
         this.Notify(WindowInfo.MainClose);
         ValidateLicense.CloseLicense();
         Telvinia.Component.TempFile.Clean();
      }

      private void HandleClickFileClose(object sender, EventArgs e)
      {
         if (this.CloseFile(false))
         {
            // CloseFile does not reset task rights, so callers that close a file set dummy rights
            // themselves.
            ExSession.SetDummyTaskRights(Session_);

            UpdateMenuStates();
            UpdateStatusStrip();
         }
      }
      private void HandleClickFileOpen(object sender, EventArgs e)
      {
         if (mnuFileTask != null)
         {
            mnuFileTask.Visible = false;
         }
         CloseSplash();
         // The filter lists only the project file extensions the license allows.
         FileDialog dlg = new OpenFileDialog()
         {
            RestoreDirectory = true,
            Filter = ExFileExtEnum.CreateDialogFilterPrjFiles(ValidateLicense.GetAllFileExtensions()),
            FilterIndex = 1,
            InitialDirectory = Session_.UserSettings.LastDirectory,
            CheckFileExists = true
         };
         if (dlg.ShowDialog() != DialogResult.OK)
         {
            return;
         }

         // The current file is closed only after a new file has been chosen, so cancelling the
         // dialog keeps the current file open.
         if (!this.CloseFile(false))
         {
            return;
         }
         Session_.UserSettings.LastDirectory = Path.GetDirectoryName(dlg.FileName);
         Telvinia.Data.Base.ExSession.SetDummyTaskRights(Session_);
         this.OpenFile(dlg.FileName);
      }
      /// <summary>
      /// Opens a project file into the session: it checks exclusive access, builds the data source,
      /// opens terminologies and the translation memory, then runs InitializeData. Any failure
      /// resets the session to empty. Only DataSourceException is caught here; other exceptions
      /// propagate to the caller.
      /// </summary>
      private void OpenFile(string filename)
      {
         if (!ExIO.CheckExclusive(filename, out string ex))
         {
            CloseSplash();
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile", filename, ex);
            return;
         }
         // A leftover temporary file, for example "a.prj.tmp" next to "a.prj", is only reported;
         // opening continues.
         if (File.Exists(filename + ".tmp"))
         {
            CloseSplash();
            ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.TMPFileFound");
         }
         Telvinia.Data.Base.DSIF ds;
         Telvinia.Data.Base.ProjectIF proj;
         try
         {
            (ds, proj) =
               DSFac.CreateFileDatasource(filename, false, false);
         }
         catch (DataSourceException e1)
         {
            CloseSplash();
            ErrorManager.Write(e1);
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile", filename, e1.Message);
            return;
         }
         // ds is always assigned here, because a failure to create the data source already
         // returned, so the catch below can close it without a null check.
         try
         {
            this.Session_.Set(ds, proj);
            this.Session_.DS.DataSourceWarning += new DataSourceWarningHandler(this.HandleDataSourceWarning);
            OpenTerminologiesAndTM(this.Session_, this.HandleDataSourceWarning, null);
            // The wait cursor is set only after terminologies and the translation memory are
            // opened; the finally block resets it on every path.
            Cursor = Cursors.WaitCursor;
            if (!this.InitializeData())
            {
               if (Session_.DS != null)
               {
                  Session_.DS.Close();
                  Session_.DS.Dispose();
               }

               Session_.Set();
               Session_.Terminologies = null;
               Session_.TM = null;
               return;
            }
         }
         catch (DataSourceException e3)
         {
            CloseSplash();
            ErrorManager.Write("Could not create session", e3);
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError", e3.Message);
            ds.Close();
            ds.Dispose();
            Session_.Set();
            Session_.Terminologies = null;
            Session_.TM = null;
            return;
         }
         finally
         {
            Cursor = Cursors.Default;
         }
         // File entries go into the MRU list as plain paths, without the PostgreSQL suffix that
         // marks database entries.
         this.mruList.Add(filename, true);
         Text = ExLngTxts.ExlngDefTxt("frmMain.frmMain") + " - " + Session_.DS.Filename;
         tssLabelUser.Text = Session_.Username;
         // The task label is updated only when the opened data source carries a valid task type.
         if (Session_.TaskRights.TaskType != TaskType.Invalid)
         {
            tssLabelTask.Text = ExLngTxts.ExlngDefTxt("TaskType." + Session_.TaskRights.TaskType.ToString());
         }
         Session_.DS.IniObject.Save(false);
         CloseSplash();
      }

      /// <summary>
      /// Attaches the warning handler to each connected terminology and to the translation memory
      /// and opens them. The memory is opened with Open and then Open2 with the data source's
      /// effective cultures. Unlike OpenDB2, there is no per-item catch: an exception from any Open
      /// propagates to the caller, and no connection is removed.
      /// </summary>
      private static void OpenTerminologiesAndTM(Telvinia.Data.Base.SessionIF s, Telvinia.Component.DataSourceWarningHandler dswh, Telvinia.Component.PrgSinkIF ps)
      {
         s.Terminologies = s.Prj.GetConnectedTerminologies();
         if (s.Terminologies != null)
         {
            foreach (Telvinia.Data.Base.TerminologyIF t in s.Terminologies.All)
            {
               t.DataSourceWarning += new Telvinia.Component.DataSourceWarningHandler(dswh.Invoke);
               t.Open(ps);
            }
         }

         s.TM = s.Prj.GetConnectedTranslationMemory();
         if (s.TM != null)
         {
            s.TM.DataSourceWarning += new Telvinia.Component.DataSourceWarningHandler(dswh.Invoke);
            s.TM.Open(ps);
            s.TM.Open2(ps, s.DS.EffCuls);
         }
      }
      private void HandleClickFileImportExportFiles(object sender, EventArgs e)
      {
         ImpExpFiles();
      }

      private void ImpExpFiles()
      {
         this.Cursor = Cursors.WaitCursor;
         // Returns true when files changed, which triggers a reload of the open data source.
         bool changed = ActionsUI.ImportExportFiles(this.Session_, false, false);
         this.Cursor = Cursors.Default;
         if (changed)
         {
            this.ReloadFile();
         }
      }
      private void HandleClickFileExportXLS(object sender, EventArgs e)
      {
         bool onlyfiltered = false;
         // With an active filter, Yes exports only filtered rows, No exports all rows and Cancel
         // aborts. Without a filter, all rows are exported.
         if (wndTrn.FilterCount > 0)
         {
            DiaRes result = ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancelNoAsDefault("info.UseFilterTitle", "info.UseFilter");
            if (result == DiaRes.Cancel)
            {
               return;
            }
            onlyfiltered = (result == DiaRes.Yes);
         }
         // The suggested name has the form "ToTranslate_<shortname>_<readable timestamp>.xlsx".
         string filename = ExFileDialog.I.ShowSave(Session_, S.exFmt("ToTranslate_{0}_{1}", Session_.DS.Shortname, ExDateTime.exFmtReadable(DateTime.Now)), new FileExtEnum[] { FileExtEnum.xlsx });
         if (filename == null)
         {
            return;
         }
         Session_.UserSettings.LastDirectory = System.IO.Path.GetDirectoryName(filename);
         new PGWDialogwKey(new Ops.AsyncExpXls(Session_, filename, onlyfiltered), "progress.ExportXLS", Path.GetFileName(filename)).DoWorkerAndWait();
      }
      private void HandleClickFileImportDS(object sender, EventArgs e)
      {
         string filename = ExFileDialog.I.ShowOpen(Session_, ValidateLicense.GetLicensedFileExtensions());
         if (filename == null)
         {
            return;
         }
         if (!ExIO.CheckExclusive(filename, out string ex))
         {
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile", filename, ex);
            return;
         }

         Notify(WindowInfo.ExpandedClose);
         Notify(WindowInfo.ClosingImport);
         // Yes imports and overwrites existing translations, No imports without overwriting,
         // Cancel aborts after the windows have already been notified.
         DiaRes result = ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancel("yesNoTitle.ImportTranslationsOW", "WindowTranslationMemory.OverwriteTranslations");
         if (result == DiaRes.Cancel)
         {
            return;
         }
         Cursor = Cursors.WaitCursor;
         PGWDialogwKey pg = new PGWDialogwKey(new DataSource.AsyncImpDS(Session_, filename, result == DiaRes.Yes, () => Notify(WindowInfo.ImportedDS), this), "actions.ImportTranslations", Path.GetFileName(filename));
         // no history for bulkadd
         Session_.DS.History.Suspend();
         // History is suspended around the bulk import so it is not recorded entry by entry, and
         // it is resumed afterwards.
         pg.DoWorkerAndWait();
         Session_.DS.History.Resume();
         Notify(WindowInfo.Imported);
         Cursor = Cursors.Default;
      }
      private void HandleClickFileImportXLS(object sender, EventArgs e)
      {
         string filename = ExFileDialog.I.ShowOpen(Session_, new FileExtEnum[] { FileExtEnum.xlsx });
         if (filename == null)
         {
            return;
         }
         if (!ExIO.CheckExclusive(filename, out string ex))
         {
            ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile", filename, ex);
            return;
         }

         Notify(WindowInfo.ExpandedClose);
         Notify(WindowInfo.ClosingImport);
         // Same flow as the data source import, but reads an xlsx file through AsyncImpTrn and
         // creates no history entries while importing.
         DiaRes result = ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancel("yesNoTitle.ImportTranslationsOW", "WindowTranslationMemory.OverwriteTranslations");
         if (result == DiaRes.Cancel)
         {
            return;
         }
         Cursor = Cursors.WaitCursor;
         PGWDialogwKey pg = new PGWDialogwKey(new Ops.AsyncImpTrn(Session_, filename, result == DiaRes.Yes, () => Notify(WindowInfo.ImportedDS)), "actions.ImportTranslations", Path.GetFileName(filename));
         // no history for bulkadd
         Session_.DS.History.Suspend();
         pg.DoWorkerAndWait();
         Session_.DS.History.Resume();
         Notify(WindowInfo.Imported);
         Cursor = Cursors.Default;
      }
      #endregion
      #region helpers

      private void HandleClickMRUItem(object sender, EventArgs e)
      {
         // Get the selected MRU menu item and retrieve the text.
         ToolStripMenuItem mru = sender as ToolStripMenuItem;
         if (mru != null)
         {
            string file = mru.Text;
            // Database entries are turned back into a "db@server" address: "sales on host
            // (PostgreSQL)" becomes "sales@host" before it is parsed.
            if (file.Contains("(PostgreSQL)"))
            {
               string dbport = file.Replace(" on ", "@");
               dbport = dbport.Replace(" (PostgreSQL)", "");

               var fulldbaddr = ExtFullDBAddress.GetDBFullAddress(dbport);
               if (Session_.TEMaster != null)
               {
                  // Opening a database on another server first logs out, which closes the current
                  // file; if the user cancels that, nothing is opened.
                  if (!Session_.TEMaster.ServerPort.Equals(fulldbaddr.ServerPort))
                  {
                     if (!this.DatabaseLogout())
                     {
                        return;
                     }
                  }
               }
               // After a logout, or when no one was logged in, the user logs in to the server
               // taken from the MRU entry.
               if (Session_.TEMaster == null)
               {
                  Session_.TEMaster = ExtSession.DatabaseLogin(Session_, fulldbaddr.ServerPort);
                  // now login as ourselves
                  if (Session_.TEMaster == null)
                  {
                     return;
                  }
                  Session_.TaskRights = new TaskRights(Session_.TEMaster.GetUserWithEffectiveRights(Session_.Username, Guid.Empty, Guid.Empty), TaskType.Invalid);
               }

               // The database is opened only if it still exists on the server; otherwise the user
               // is told it was not found.
               if (Session_.TEMaster.TranslationDatabaseExists(fulldbaddr.dbname))
               {
                  this.OpenDB(fulldbaddr.dbname, false, false);
                  return;
               }
               ExTEMessageBoxIF.ActiveUIFB.ShowInfo("error.DBNotFound", dbport);
               return;
            }
            // For a plain file entry the text is the path itself; the current file is closed
            // first, and cancelling keeps it open.
            if (!CloseFile(false))
            {
               return;
            }

            this.OpenFile(file);
         }
      }

      private void HandleDataSourceWarning(string text)
      {
         // Every data source, terminology and translation memory warning subscribed in this file
         // ends up in the message window.
         wndMsg.AddMessage(text);
      }

      #endregion
      #region main logic
      /// <returns>false if the user has cancelled save</returns>
      private bool CloseFile(bool forceclose)
      {
         // Windows are notified even when no data source is open, and the method then reports
         // success at once. Otherwise it stops autosave and background work, saves the ini, asks
         // about unsaved changes unless forceclose is set, and then tears down windows and the
         // session.
         this.Notify(WindowInfo.ExpandedClose);
         this.Notify(WindowInfo.ExpandedHold);
         if (Session_.DS == null)
         {
            return true;
         }

         if (AutosaveTimer != null)
         {
            AutosaveTimer.Enabled = false;
            AutosaveTimer = null;
         }
         // Pending editor input is validated before the changed state is checked, so an edit still
         // in progress counts as a change.
         this.wndExp.ValidateInput();
         this.wndTMCtx.workerManager.Stop();
         this.wndCtxContent.StopTimer();
         // The ini is saved before the prompt, so it is written even if the user then cancels the
         // close.
         Session_.DS.IniObject.Save(false);
         if (!forceclose)
         {
            // The prompt appears only when there are changes and a target culture is set. An
            // unlicensed source offers only a discard confirmation. A licensed source that can
            // save offers Yes to save, No to discard and Cancel to keep it open. A licensed source
            // that cannot save closes without asking.
            if (Session_.DS.HasChanged && Session_.DS.EffTgtCul != null)
            {
               if (!LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS))
               {
                  if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.UnsavedSession", "info.InfoUnsavedChanges"))
                  {
                     return false;
                  }
               }
               else
               // if license is valid the only supported DSs can save
               if (LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS) && Session_.DS.CanSave)
               {
                  switch (ExTEMessageBoxIF.ActiveUIFB.ShowYesNoCancel("info.UnsavedSession", "info.AskUnsavedChanges"))
                  {
                     case DiaRes.Yes:
                        HandleClickFileSave(this, EventArgs.Empty);
                        break;
                     case DiaRes.Cancel:
                        return false;
                     default:
                        break;
                  }
               }
            }
         }
         this.Session_.TM = null;
         this.Session_.Terminologies = null;
         wndExp.Reset();
         dockPanelMain.Visible = false;
         Notify(WindowInfo.WindowsDestroyContent, null);
         // The docking layout is stored only when windows are present; otherwise the previously
         // stored layout is kept.
         if (dockPanelMain.Contents.Count > 0)
         {
            var memorystream = new System.IO.MemoryStream();
            dockPanelMain.SaveAsXml(memorystream, System.Text.Encoding.UTF8, true);
            Session_.UserSettings.DockingLayout = memorystream;
         }
         this.wndExp.Reset();
         ClearDockWindows();
         // The data source is closed before the session is reset, and the DbClose notification
         // comes last so listeners see an empty session.
         this.Session_.DS.Close();
         this.Session_.Set();

         Notify(WindowInfo.DbClose);
         UpdateMenus();
         UpdateStatusStrip();
         Activate();
         return true;
      }

      private void HandleWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
      {
         // A string state updates the status label and a CellSelection moves the translation
         // cursor. The progress bar is updated on every report.
         if (e.UserState != null)
         {
            if (e.UserState is string s)
            {
               tssLabelInfo.Text = s;
            }
            if (e.UserState is Telvinia.TE.DataSource.CellSelection cs)
            {
               Notify(WindowInfo.TranslationCursor, cs.id, cs.column);
            }

         }
         tssProgress.Value = e.ProgressPercentage;
      }
      #endregion
   }
}
