using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;
using Telvinia.TE.Components;
using Telvinia.TE.DataSource;
using Telvinia.TE.LicenseCheck;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using FileDownload;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Timer = System.Timers.Timer;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The main form of the Translation Editor.
    /// </summary>
    public partial class frmMain : Form, SubjObserverIF
    {
        #region Private methods

        /// <summary>
        /// Initializes the data and loads the datasource within the Translation Editor.
        /// </summary>
        /// <returns><c>true</c> if the data was initialized correctly, <c>false</c> otherwise.</returns>
        private bool InitializeData()
        {
            Cursor = Cursors.WaitCursor;
            //Updates the given Ini with the path to the current Dsf to get extensions for EffIni.
            ExIniObject.InitIni(Session_);

            if (!ValidateLanguages(Session_))
            {
                CloseFile(false);
                Cursor = Cursors.Default;
                return false;
            }

            if (Session_.DS.ApplicationType == ApplicationType.PostGreSQL && Session_.DS.CulCol.Count == 0)
            {
                CloseSplash();
                if (ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("msgBox.Info", "info.AskEmptyDatabase"))
                {
                    //Import all txt-files from the containing folder
                    bool importsuccess = ActionsUI.ImportExportFiles(Session_, true, true);
                    Cursor = Cursors.Default;

                    if (!importsuccess || Session_.DS.CulCol.Count == 0)
                    {
                        CloseFile(false);
                        return false;
                    }
                    Session_.DS.IniObject.Language.SOURCE = Session_.DS.EffSrcCul.Name;
                    Session_.DS.IniObject.Language.Target = Session_.DS.EffTgtCul.Name;
                }
                else
                {
                    CloseFile(false);
                    Cursor = Cursors.Default;
                    return false;
                }
            }

            //Update the source and target culture settings everywhere by sending changes from the ini file to the other sources.
            //E.g. chkCul can be changed when opening the file and if there is an orphan terminology with the changed chkCul it should be switched.
            ExIniObject.SetCulturesInIni(Session_);

            if (Session_.UserSettings.ActivateSpellCheck)
            {
                foreach (CultureEntry CE in Session_.DS.CulCol.getAllCuls())
                {
                    SpellDic DIC = Session_.SpellDicManager.FindMatchingDict(CE.Eff);
                    if (DIC != null)
                    {
                        if (Session_.DS.IniObject.Language.getDICT(CE.Eff).exIsNullOrEmpty()) // Dictionary setting not present in dsf-ini
                        {
                            Session_.DS.IniObject.Language.setDICT(CE.Eff, DIC.DictName);
                        }
                    }
                }
            }

            bool success = true;
            Notify(WindowInfo.OnStartOpeningDataSource);
            BGW workerb = new BGW();
            workerb.DoWork += (o, e) => Session_.DS.GetTranslations(o as PrgSinkIF);
            workerb.RunWorkerCompleted += (o, e) => success = e.Error == null;
            ExecuteBgWorker(workerb);
            if (!success)
            {
                Cursor = Cursors.Default;
                return false;
            }

            // Sets the source and target culture in the datasource. This is consistent with the settings in the ini file
            // that are done while loading the datasource from file.
            (Session_.DS as DataSourceBase).SetSourceAndTargetCulturesFromIni();

            //Open correct TM, when datasource is available. 
            if (Session_.DS != null && Session_.hasTM)
            {
                Session_.TM.Open2(null, Session_.DS.EffCuls);
            }

            //Connect event from session.
            Session_.DS.DataSourceChanged += HandleDataSourceChanged;

            //Force initial the reload of all terminologies.
            Notify(WindowInfo.PrimaryTerminologyChanged); // the terminology window selects the first connected one
            Session_.Terminologies.Selected?.SwitchCul(Session_.DS.EffCuls, Session_.DS.IniObject.useChkCul, PrgSinkDummy.I);

            Notify(WindowInfo.OnEndOpeningDataSource);
            Notify(WindowInfo.DataContentsChanged); // the term marks bind to the loaded rows

            //helpful message after terminologies are initialized
            if (!LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS))
            {
                TEHelpers.UpdateLicenseMessage(false);
                CloseSplash();
                ShowLicenseIssue();
            }
            else
            {
                TEHelpers.UpdateLicenseMessage(true);
            }

            mnuViewRemoveFilter.Enabled = false;
            tsbtnRemoveFilter.Enabled = false;

            LoadLayout();

            wndTMCtx.Update("frmMain", WindowInfo.OnChangingActiveDoc, new object[] { null });
            wndTMCtx.Update("frmMain", WindowInfo.OnChangingActiveDoc, wndActive);

            mnuViewExpandCell.Checked = wndExp.DockState != DockState.Hidden;

            mnuViewTerminologyContextWindow.Checked = wndTrmCtx.DockState != DockState.Hidden;
            mnuViewTranslationMemoryContext.Checked = wndTMCtx.DockState != DockState.Hidden;
            mnuViewCompressionInfo.Checked = wndCompr.DockState != DockState.Unknown && wndCompr.DockState != DockState.Hidden;
            mnuViewContextLinks.Checked = wndCtxLinks.DockState != DockState.Unknown && wndCtxLinks.DockState != DockState.Hidden;

            mnuViewMessages.Checked = wndMsg.DockState != DockState.Hidden;
            mnuViewContextContent.Checked = wndCtxContent.DockState != DockState.Hidden;

            mnuViewAutoTranslation.Checked = wndAutoTrn.DockState != DockState.Unknown && wndAutoTrn.DockState != DockState.Hidden;
            mnuViewRevisionContext.Checked = wndRev.DockState != DockState.Unknown && wndRev.DockState != DockState.Hidden;

            Cursor = Cursors.Default;

            int autosaveinterval = Session_.UserSettings.AutosaveInterval;
            if (Session_.DS is DSFileIF && autosaveinterval != -1)
            {
                AutosaveTimer = new Timer(autosaveinterval * 60000);
                AutosaveTimer.Elapsed += HandleAutosaveTimer;
                AutosaveTimer.SynchronizingObject = this;
                AutosaveTimer.Enabled = true;
            }

            //Always show
            if (wndExp.DockPanel == null)
            {
                wndExp.Show(dockPanelMain, DockState.DockTop);
                mnuViewExpandCell.Checked = true;
            }

            //Always show
            if (wndMsg.DockPanel == null)
            {
                wndMsg.Show(dockPanelMain, DockState.Float);
                mnuViewMessages.Checked = true;
            }

            UpdateStatusStrip();
            return true;
        }

        /// <summary>
        /// validate the languages of the DocumentedDataSource.
        /// </summary>
        /// <param name="data">The session containing the Datasource.</param>
        private bool ValidateLanguages(SessionIF data)
        {
            if (!Session_.UserSettings.ValidateLanguages && !data.DS.CulCol.HasIntCul(Cul.InvariantCulture))
            {
                return true;
            }

            if (data.DS is FileDataSource)
            {
                CloseSplash();

                frmValidateLanguages f = new frmValidateLanguages(data);
                if (f.ShowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        private void LoadLayout()
        {
            dockPanelMain.Visible = true;
            m_suspendactivecontentchange = true;

            try
            {
                if (Session_.UserSettings.DockingLayout != null)
                {
                    dockPanelMain.SuspendLayout(true);
                    Session_.UserSettings.DockingLayout.Seek(0, SeekOrigin.Begin);
                    dockPanelMain.LoadFromXml(Session_.UserSettings.DockingLayout, deserializeDockContent);
                    dockPanelMain.ResumeLayout(true, true);
                }
                else
                {
                    CreateDefaultLayout();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Write("Error loading dockpanel layout.", ex);
                CreateDefaultLayout();
            }

            if (ExPrgStyle.isExtNetExtOrEnt(LicData.I.ProgramStyle))
            {
                wndTrm.Show(dockPanelMain, DockState.Document);
                wndTM.Show(dockPanelMain, DockState.Document);
                wndCtxInfo.Show(dockPanelMain, DockState.Document);

                wndCtxInfo.Hide();
                wndCtxContent.Hide();
            }
            else
            {
                wndTrm.Hide();
                wndTM.Hide();
                wndCtxInfo.Hide();
                wndTrmCtx.Hide();
                wndTMCtx.Hide();
                wndCompr.Hide();
                wndCtxLinks.Hide();
                wndRev.Hide();

                if (!wndExp.IsHidden) wndExp.Show();
            }

            m_suspendactivecontentchange = false;
            wndTrn.Show(dockPanelMain, DockState.Document);

            if (wndTrn.DockPanel != null)
            {
                wndTrn.Activate();
                wndTrn.Focus();
                wndActive = wndTrn;
            }
            else if (wndTM.DockPanel != null)
            {
                wndTM.Activate();
                wndTM.Focus();
                wndActive = wndTM;
            }
            else if (wndTrm.DockPanel != null)
            {
                wndTrm.Activate();
                wndTrm.Focus();
                wndActive = wndTrm;
            }
            else if (wndCtxInfo.DockPanel != null)
            {
                wndCtxInfo.Activate();
                wndCtxInfo.Focus();
                wndActive = wndCtxInfo;
            }

            wndAutoTrn.Currentwindow = wndActive;
            if (Type.GetType("Mono.Runtime") != null) // Mono's DockPanel follows no focus (no Windows hook): no active content change tells the editor
                Notify(WindowInfo.DocumentActivated, wndActive);

            UpdateMenus(wndActive);
        }

        private void HandleAutosaveTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Don't autosave if Editor is currently autosaving or Editor has no DataSource or DataSource is not licensed
            if (Autosaving || Session_.DS == null || !LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS))
            {
                return;
            }

            Autosaving = true;
            ErrorManager.Write(string.Format("Autosaving [{0}]...", Session_.DS.Filename), ErrorType.Info);
            BGW bw = new BGW() { WorkerReportsProgress = true };
            bw.DoWork += (_sender, _e) => { lock (SaveLock) { FileDataSource fds = Session_.DS as FileDataSource; if (fds != null) fds.Autosave(bw, Session_.GetLicensedCultures(false).Where(p => !p.isRef).ToList()); } };
            bw.RunWorkerCompleted += (_sender, _e) =>
            {
                if (_e.Error != null)
                {
                    ErrorManager.Write("Autosave failed. Reason:\n", _e.Error);
                    wndMsg.AddMessage(ExLngTxts.ExlngDefTxt("info.AutosavingFailed"));
                }
                else
                {
                    ErrorManager.Write("Autosaving succeeded.", ErrorType.Info);
                    wndMsg.AddMessage(ExLngTxts.ExlngDefTxt("info.AutosavingDone"));
                }
                Autosaving = false;
            };
            wndMsg.AddMessage(ExLngTxts.ExlngDefTxt("info.Autosaving"));
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// If no settings are given, the default layout is applied.
        /// </summary>
        private void CreateDefaultLayout()
        {
            ClearDockWindows();

            wndTrn.Show(dockPanelMain, DockState.Document);
            if (ExPrgStyle.isNetExtOrEnt(LicData.I.ProgramStyle))
            {
                wndCompr.Show(dockPanelMain, DockState.DockBottom);
                wndCompr.Hide();
                wndRev.Show(dockPanelMain, DockState.DockBottom);
                wndRev.Hide();
            }

            if (ExPrgStyle.isExtNetExtOrEnt(LicData.I.ProgramStyle))
            {
                wndTrm.Show(wndTrn.Pane, null);
                wndTM.Show(wndTrn.Pane, null);
                wndCtxInfo.Show(wndTrn.Pane, null);
                wndTrmCtx.Show(dockPanelMain, DockState.DockRight);
                wndCtxLinks.Show(wndTrmCtx.Pane, DockAlignment.Bottom, 0.5);
                wndCtxLinks.Hide();
                wndTMCtx.Show(dockPanelMain, DockState.DockBottom);

                wndCtxContent.Show(dockPanelMain, DockState.DockLeft);
                wndCtxContent.DockState = DockState.Hidden;
            }

            wndAutoTrn.Show(dockPanelMain, DockState.DockBottom);
            wndAutoTrn.Hide();

            wndExp.Show(dockPanelMain, DockState.DockTop);
            wndMsg.Show(dockPanelMain, DockState.DockBottom);
            wndMsg.Hide();

            Session_.UserSettings.DockingLayout = new MemoryStream();
        }

        private void HandleDataSourceChanged(object sender, System.EventArgs e)
        {
            if (InvokeRequired)
            {
                return;
            }

            if (LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS))
            {
                TEHelpers.UpdateLicenseMessage(true);
                mnuFileSave.Enabled = Session_.DS.HasChanged && Session_.DS.CanSave;
                tsbtnSave.Enabled = Session_.DS.HasChanged && Session_.DS.CanSave;
            }
            else
            {
                TEHelpers.UpdateLicenseMessage(false);
            }
        }

        private void ExportStats()
        {
            string pathtosave = ExFileDialog.I.ShowSave(Session_, FileExtEnum.xlsx);
            if (pathtosave == null)
            {
                return;
            }

            PGWDialogwKey pgw = new PGWDialogwKey(new AsyncExpStats(Session_, pathtosave), "progress.ExportStats", Path.GetFileName(pathtosave));
            pgw.DoWorkerAndWait(true);
        }

        /// <summary>
        /// Only called by menu entry to export statistics
        /// </summary>
        private void HandleClickFileExportStatistics(object sender, EventArgs e)
        {
            ExportStats();
        }

        private void HandleClickFileStatistics(object sender, EventArgs e)
        {
            frmStatistics fp = null;
            if (Session_.DS is PostgreSQLDataSource)
            {
                fp = new frmStatistics(ExportStats);
            }
            else
            {
                fp = new frmStatistics();
            }

            fp.txtStatistics.Lines = Session_.DS.GetStatisticsText();
            fp.ShowDialog();
        }

        private void HandleClickFileProperties(object sender, EventArgs e)
        {
            IniObject ini = Session_.DS.IniObject;

            frmProperties fp = new frmProperties(Session_, LicData.I.ProgramStyle == EnumPrgStyle.TeExt, ini);
            if (fp.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            bool clearTM = fp.UseCulOnlyContext ^ ini.ContextWins.USECULONLY;

            //Save DSF For update spelling dictionary
            if (fp.SaveNeeded)
            {
                HandleClickFileSave(this, EventArgs.Empty);
            }

            //Update the ini file with new values
            fp.FrmToIni(ini);
            ini.ContextWins.USECULONLY = fp.UseCulOnlyContext;
            // Save changes to eff.ini in one place. Avoids Errors while trying to save it in different places concurrently.
            Session_.DS.IniObject.Save(false);

            //To use the enabled flag, the order of function calls is important.
            Session_.DS.CulCol.HideAll();
            Session_.DS.CulCol.SetSrc(fp.SrcCul1);
            Session_.DS.CulCol.SetVisible(fp.SrcCul2, fp.SrcCul2 != null);
            Session_.DS.CulCol.SetTgt(fp.TgtCul);

            //This changes the source and target culture in the Datasource, if they differ from the stored cultures in the IniObject.
            //This is only necesarry for orphan terminologies, which are irrelevant in this case.
            //Currently, the dsf supports two source languages and one target language. 
            Cursor = Cursors.WaitCursor;
            Notify(WindowInfo.EReloadTranslations);

            //License and messages could also be updated here.
            if (!LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS))
            {
                TEHelpers.UpdateLicenseMessage(false);
                ShowLicenseIssue();
            }
            else
            {
                TEHelpers.UpdateLicenseMessage(true);
            }
            UpdateMenuStates(wndTrn);
            UpdateStatusStrip();
            Notify(WindowInfo.OnChangingActiveDoc, null);
            Notify(WindowInfo.OnChangingActiveDoc, wndActive);
            Cursor = Cursors.Default;

            //If the context should only change within a culture, the TM has to be re-opened.
            if (clearTM)
            {
                //Calls the notify within.
                ActionsTM.ForceReload(Session_, null);
                if (Session_.Terminologies.Count > 0)
                {
                    wndTrm.ForceReload();
                }
            }
        }

        /// <summary>
        /// Shows a message with informations about license issues.
        /// </summary>
        private void ShowLicenseIssue()
        {
            bool appIsValid = true;
            string language = "";
            string DSAppTypes = null; //can be several types in case of DBType and if kind of files differ

            if (Session_.DS.ApplicationType != ApplicationType.PostGreSQL)
            {
                appIsValid = LicData.I.IsValid(Session_.DS.ApplicationType, null);
                DSAppTypes = ExApplicationType.toAppVisual(Session_.DS.ApplicationType);
            }
            else
            {
                foreach (ImportedFileInfo ifi in (Session_.DS as DSDBIF).ImportedFiles)
                {
                    if (!LicData.I.IsValid(ifi.AppType, null))
                    {
                        appIsValid = false;
                        DSAppTypes = string.Join(", ", (DSAppTypes ?? string.Empty) + ExReflection.GetTypeName(ifi.AppType));
                        break;
                    }
                }
            }

            bool langIsValid = LicData.I.IsValid(ApplicationType.NULL, Session_.DS.EffTgtCul);
            if (Session_.DS.EffTgtCul != null)
            {
                List<EnumLicLng> list = LanguageToGroup.GetLanguageGroup(Session_.DS.EffTgtCul.Name);
                language = Enum.GetName(typeof(EnumLicLng), list.Count < 1 ? EnumLicLng.UNKNOWN : list.FirstOrDefault());
            }

            if (!appIsValid && !langIsValid)
            {
                //Without return. Shows both messages
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmMain.LicNotValid",
                    new string[] { DSAppTypes, language });
            }
            else if (!appIsValid)
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmMain.AppLicNotValid",
                    new string[] { DSAppTypes });
            }
            else if (!langIsValid)
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("frmMain.LangLicNotValid",
                    new string[] { language });
            }
        }

        /// <summary>
        /// Switch to or from ignoring the entries already given in the DSDoc.
        /// </summary>
        internal void ReloadFile()
        {
            Notify(WindowInfo.OnStartOpeningDataSource);
            bool success = true;
            BGW bw = new BGW();
            bw.DoWork += (sender, e) => Session_.DS.GetTranslations(bw);
            bw.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    success = false;
                }
            };
            ExecuteBgWorker(bw);
            if (!success)
            {
                CloseFile(true);
                return;
            }

            //Sets the source and target culture in the datasource. This is consistent with the settings in the ini file
            //that are done while loading the datasource from file.
            (Session_.DS as DataSourceBase).SetSourceAndTargetCulturesFromIni();

            Notify(WindowInfo.OnEndOpeningDataSource);

            UpdateStatusStrip();

            if (Session_.DS.History != null)
            {
                Session_.DS.History.Clear();
            }
            UpdateMenus(wndActive);
            UpdateUndoRedoStates();
        }

        #region Menu Items

        #region Help

        /// <summary>
        /// When the "Info" item in the help menu is pressed, the About window is opened.
        /// </summary>
        private void HandleClickHelpAbout(object sender, EventArgs e)
        {
            frmAbout f = new frmAbout(this);
            f.ShowDialog();
        }

        private void HandleClickDictInstall(object sender, EventArgs e)
        {
            if (IsNewestDictVersion(out string dlurl, out string message))
            {
                return;
            }

            frmInstallDictionaries fID = new frmInstallDictionaries() { Link = message };
            if (fID.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string spellcheckInstallerPath = Path.Combine(Application.StartupPath, "TESpellCheckInstaller.exe");
            if (spellcheckInstallerPath.Contains("\\bin\\x86\\Debug"))
            {
                spellcheckInstallerPath = spellcheckInstallerPath.Replace("\\20 TE Client\\Telvinia.TE.TranslationEditor\\bin\\x86\\Debug\\", "\\24 TE SpellCheckInstaller\\TESpellCheckInstaller\\bin\\x86\\Debug\\");
            }

            if (!File.Exists(spellcheckInstallerPath))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowError("error.InstallationBroken");
                return;
            }

            ProcessStartInfo psi = new ProcessStartInfo(spellcheckInstallerPath,
                  '"' + Application.StartupPath
                + "\" \"" + dlurl.Replace("\"", string.Empty) + "\" "
                + ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts).Name);

            Process p = new Process() { EnableRaisingEvents = true, StartInfo = psi };
            p.Exited += HandleDictInstallerExited;
            p.Start();
        }

        private bool IsNewestDictVersion(out string dlurl, out string message)
        {
            FileDownloader versionDownloadClient = new FileDownloader();
            versionDownloadClient.Timeout = new TimeSpan(0, 0, 10);
            versionDownloadClient.Overwrite = true;

            // get spell dictionary path from settings file
            string dictionaryPath = Session_.UserSettings.SpellCheckDictionaryPath;
            if (dictionaryPath.exIsNullOrEmpty())
            {
                dictionaryPath = S.FILES.APP_DATA_DIR_SPELL;
            }

            string dlFile = S.UPD.ACTUALVERSIONFILESPELL; // actuallasttversion.xml is the name of the version check file
            string dlDir = Path.GetTempPath();           // stored localy in temp folder
            string dlFilePath = Path.Combine(dlDir, dlFile);

            // downloading file to check the last version
            Cursor = Cursors.WaitCursor;
            string dlserver = UpdateCheck.OnServer(@"https://updates.example/versioncheck/spellcheck/" + dlFile);
            versionDownloadClient.Download(dlserver, dlDir);
            Cursor = Cursors.Default;

            try
            {
                //all version infos are stored in the .xml file
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;

                // read installed (actual) version
                // (e.g. actual version is 2.0.9.0)
                Version actVersion;
                try
                {
                    using (StreamReader sr = new StreamReader(Path.Combine(dictionaryPath, "version.txt")))
                    {
                        actVersion = new Version(sr.ReadLine());
                        sr.Close();
                    }
                }
                catch (Exception)
                {
                    actVersion = new Version(0, 0, 0, 0);
                }

                // read last version from downloaded file
                doc.Load(dlFilePath);
                Version dlVersion = new Version(doc.SelectNodes("version/lastversion")[0].InnerText);
                dlurl = doc.SelectNodes("version/downloadurl")[0].InnerText;
                message = doc.SelectNodes("version/downloadtext")[0].InnerText;

                if (dlVersion <= actVersion)
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.MessageInstalledVersionEqual");
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                dlurl = message = null;
                //there were errors opening the .xml document, therefore no version check is possible
                ErrorManager.Write("Could not check dictionary versions", ex);
                ExTEMessageBoxIF.ActiveUIFB.ShowError("error.UpdateVersionCheck", ex.Message); // "unable to check the last version of the dictionairies\n"
                return true;
            }
        }

        private void HandleDictInstallerExited(object sender, EventArgs e)
        {
            if (!(sender is Process))
            {
                return;
            }

            string envTMP = Environment.GetEnvironmentVariable("Temp");
            string spellcheckPathFile = Path.Combine(envTMP, "te_spellcheckinstallpath.dccte");

            if (!File.Exists(spellcheckPathFile))
            {
                return;
            }

            try
            {
                StreamReader sr = new StreamReader(spellcheckPathFile);
                string spellCheckPath = sr.ReadLine();
                sr.Close();

                // Delete file
                try
                {
                    File.Delete(spellcheckPathFile);
                }
                catch (Exception) { /* if delete does not work don't care */ }

                if (!string.IsNullOrEmpty(spellCheckPath))
                {
                    DirectoryInfo di = new DirectoryInfo(spellCheckPath);
                    if (!di.Exists) return;
                    Session_.UserSettings.SpellCheckDictionaryPath = spellCheckPath;
                    Session_.UserSettings.ActivateSpellCheck = true;
                }

                if (string.IsNullOrEmpty(Session_.UserSettings.SpellCheckUserDictionaryPath))
                {
                    Session_.UserSettings.SpellCheckUserDictionaryPath = S.FILES.APP_DATA_DIR;
                }
            }
            catch (Exception) { }
        }

        private void HandleClickHelpUpdateCheck(object sender, EventArgs e)
        {
            frmVersionCheck form = new frmVersionCheck();
            form.Add(this);
            form.ShowDialog();
        }

        private void HandleClickHelpContents(object sender, EventArgs e)
        {
            IntPtr check_handle = IntPtr.Zero;

            string helpfile = string.Format("Translation Editor_{0}.chm", ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts).TwoLetterISOLanguageName);
            try
            {
                check_handle = HtmlHelp(this.Handle, Path.Combine(Application.StartupPath, helpfile), 0, 0);
            }
            catch (Exception ex)
            {
                ErrorManager.Write("Could not open help file", ex);
                ExTEMessageBoxIF.ActiveUIFB.ShowError("frmMain.HelpError");
            }
            if (check_handle.Equals(IntPtr.Zero))
                ExTEMessageBoxIF.ActiveUIFB.ShowError("frmMain.HelpNotFound");
        }

        #endregion Help

        #endregion Menu Items

        #endregion
    }
}
