/*
 * Static actions of database administration for the session: deleting a translation database or a
 * terminology, and backing up or restoring databases with the PostgreSQL client tools. Each action
 * checks its preconditions first and returns early with a message. Users without admin rights must
 * then log in as superuser. The long work runs in a progress dialog that the action waits for.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.Ops;

namespace Telvinia.TE.DataSource
{
    public static class ActionsDS
    {

        /// <summary>
        /// Admins pass at once. Others must log in as superuser through DatabaseLoginSU, and a null
        /// result (a failed or cancelled login) gives false. Only whether the login succeeded is
        /// used; the returned master connection is not kept.
        /// </summary>
        public static bool checkAdmin(SessionIF s, ServerPort sp)
        {
            if (!s.TaskRights.IsAdmin)
            {
                if (s.DatabaseLoginSU(sp) == null) return false;
            }
            return true;
        }

        /// <summary>
        /// The steps run in this order: no other connected clients, the user's confirmation with No
        /// as the default, superuser rights, hPredeletion, then the deletion. A failed
        /// DeleteDatabase only shows a message, so true means the user went through with it, not
        /// that the database is gone.
        /// </summary>
        public static bool DropTrn(TEMasterDBIF tem,SessionIF s, DSDBIF ds, Action hPredeletion)
        {
            if (ds.hasConnectedClients())
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.DeleteDatabase");
                return false;
            }
            if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNoNoAsDefault("", "actions.DeleteDatabase")) return false;
            if (!checkAdmin(s, tem.ServerPort)) return false;
            hPredeletion();

            if (!tem.DeleteDatabase(ds.InternalDatabaseName))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("error.DeleteDatabase");
            }
            return true;
        }

        /// <summary>
        /// Same flow as DropTrn but without the connected-clients check. The database deleted is
        /// the one named by the terminology's NameShrt.
        /// </summary>
        public static bool DropTermi(TEMasterDBIF tem, SessionIF s, TerminologyIF termi)
        {
            if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNoNoAsDefault("", "actions.DeleteDatabase")) return false;
            if (!checkAdmin(s, tem.ServerPort)) return false;

            if (!tem.DeleteDatabase(termi.NameShrt))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("error.DeleteDatabase");
            }
            return true;
        }

        // the PostgreSQL client tools' file names on this system: pg_dump.exe on Windows, pg_dump elsewhere
        static readonly string exe = Path.DirectorySeparatorChar == '\\' ? ".exe" : "";

        /// <summary>
        /// Needs pg_dump in the directory from the user settings. An empty setting or a missing
        /// file shows a message and stops before the dialog opens.
        /// </summary>
        public static void Backup(SessionIF s)
        {
  
            string pgPath = s.UserSettings.PGDumpPath;
            if (pgPath == "")
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmDBAdministration.NoDirectoryPGdump");

                return;
            }
            pgPath = Path.Combine( pgPath, "pg_dump" + exe);
            if (!File.Exists(pgPath))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmDBAdministration.NoPGdump");
                return;
            }

            using (var form = new frmDumpDatabase(s))
            {
            // The translation memory option is enabled only when the session has a memory, and the
            // terminology option only when any terminology exists.
            form.TranslationMemoryEnabled = (s.TM != null);
            form.TerminologyEnabled = s.Terminologies.hasAnyTermi;
            if (form.ShowDialog() == DialogResult.Cancel)  return;
            var fr = new PGWDialogwKey(new AsyncDBBackup(s, pgPath, form.Translations,
                    form.Terminology, form.TranslationMemory, form.BackupFile), "progress.BackupDatabase");
            fr.DoWorkerAndWait(false,true);
            }
        }

        /// <param name="hPreRestore">closes the session's data source: the server renames no DB a connection still uses</param>
        public static void Restor(SessionIF  s, Action hPreRestore)
        {
            // A restore is refused while other clients are connected. After that, pg_restore must
            // exist in the configured directory, as Backup requires for pg_dump.
            if ((s.DS as DSDBIF).hasConnectedClients())
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.RestoreMultipleUsers");
                return ;
            }
            string pgPath = s.UserSettings.PGDumpPath;
            if (pgPath == "")
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmDBAdministration.NoDirectoryPGdump");
                return ;
            }
            pgPath = Path.Combine(pgPath, "pg_restore" + exe);
            if (!File.Exists(pgPath))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmDBAdministration.NoPGdump");
                return ;
            }

            var tem = s.TEMaster;
            // Non-admins log in as superuser, and that connection, not the session's, is handed to
            // the restore work. A failed or cancelled login stops here.
            if (!s.TaskRights.IsAdmin)
            {
                tem = s.DatabaseLoginSU( s.TEMaster.ServerPort);
                if (tem == null) return;
            }
            var form = new frmRestoreDatabase(s);
            if (form.ShowDialog() == DialogResult.Cancel) return;


            // The address is taken from the data source's file name before hPreRestore closes that
            // data source.
            var address = ExtFullDBAddress.GetDBFullAddress(s.DS.Filename);
            hPreRestore();
            new PGWDialogwKey(new AsyncDBRestor(s, tem, address, pgPath, form.Translations,
                    form.Terminology, form.TranslationMemory, form.BackupFile), "progress.RestoreDatabase").DoWorkerAndWait(false, true);
        }
    }
}
