/*
 * Runs the file import flow for a session: a file selection dialog, an auto revision before
 * (optional) and after, one progress-dialog import per selected file, default fonts for every
 * language, and optionally the database properties dialog. Returns false when nothing is imported
 * because the source cannot import, the dialog was cancelled or no file was chosen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.DataSource.PG.Properties;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
    public static class ActionsUI
    {
        public static bool ImportExportFiles(SessionIF s, bool ignorerev, bool showProps)
        {
            if (!s.DS.CanImport)
            {
                return false;
            }
            DSDBIF dbds = s.DS as DSDBIF;
            // let open select the files we want to be related to project
            frmImportFile dlg = new frmImportFile(s);
            // On cancel, CloseAll is called on the dialog before returning.
            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                dlg.CloseAll();
                return false;
            }

            // import the above selected data sources into our new database
            var fsNew = dlg.NewDataSourcesAll;
            if (fsNew.Count < 1)
            {
                return false;
            }

            AutoRevisionContext rc = new AutoRevisionContext(s);
            // ignorerev suppresses only the revision taken before the import; the revision after
            // the loop is always created.
            if (!ignorerev)
            {
                rc.CreateRevision(null, "info.AutoRevFileImportBefore", false, false);
            }
            // these are the new selected data sources loaded before.
            foreach (DSFileIF f in fsNew)
            {
                // Identical files are skipped with a notice. A file with a CRC mismatch is
                // imported only if the user agrees.
                SourceExistState fe = dbds.FileExists(f);
                if (fe == SourceExistState.Identical)
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowInfo(
                        "frmMain.ImportFileExists");
                    continue;
                }
                else if (fe == SourceExistState.CRCMismatch)
                {
                    if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo(
                        "msgBox.Warning", "frmMain.ImportFileDiffers"))
                    {
                        continue;
                    }
                }
                PGWDialogwKey import = new PGWDialogwKey(
                    new AsyncImpFile(s, dbds, f, dlg.Opts, dlg.SelCuls),
                    "frmMain.ImportingFile",
                    Path.GetFileName(f.Filename));
                import.DoWorkerAndWait();
            }
            rc.CreateRevision(null, "info.AutoRevFileImportAfter", false, false);
            // some default formats
            foreach (var ce in s.DS.CulCol.getAllCuls())
            {
                if (s.DS.IniObject.Cols.getFONTNAME(ce.Eff) == null)
                {
                    s.DS.IniObject.Cols.setFONTNAME(ce.Eff, "Arial");
                }
                if (s.DS.IniObject.Cols.getFONTSIZE(ce.Eff) == null)
                {
                    s.DS.IniObject.Cols.setFONTSIZE(ce.Eff, 11f);
                }
                if (s.DS.IniObject.Cols.getFONTSTYLE(ce.Eff) == null)
                {
                    s.DS.IniObject.Cols.setFONTSTYLE(ce.Eff, FontStyle.Regular);
                }
            }
            // The properties dialog is skipped in the TestingProjectStructure program style.
            // Edited properties are written back only on OK.
            if (showProps && LicenseCheck.LicData.I.ProgramStyle != LicenseCheck.EnumPrgStyle.TestingProjectStructure)
            {
                frmDBProperties dlg_p = new frmDBProperties()
                {
                    Props = dbds.DBProperties
                };
                if (dlg_p.ShowDialog() == DialogResult.OK)
                {
                    dbds.DBProperties = dlg_p.Props;
                }
            }
            // Returns true even if every selected file was skipped.
            return true;
        }
    }
}
