/*
 * Links the main form and its docked windows in both directions, builds the menus, windows and
 * toolstrips, and keeps the menus and status bar matched to the active window. CreateWindows
 * registers each window as an observer of the form and the form as an observer of each window. A
 * notice that a window sends through Update reaches every other window but not its sender, and the
 * form then reacts to a few kinds itself. Docking events set wndActive and broadcast the
 * activation notices, while the View menu and layout buttons show or hide panel windows and tick
 * their items through m_viewmenus. CreateWindows must run before CreateToolStrips, which reads
 * wndTrn's toolstrips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms.TE;
using WeifenLuo.WinFormsUI.Docking;
using static Telvinia.Resources.LanguageTexts;

namespace Telvinia.TE.Client
{
    public partial class frmMain : Form, SubjObserverIF
    {
        /// <summary>The View menu item of each window that can be shown and hidden.</summary>
        readonly Dictionary<Window, ToolStripMenuItem> m_viewmenus = new Dictionary<Window, ToolStripMenuItem>();

        /// <summary>The names under which the windows wait for the change of the active document window.</summary>
        static readonly WindowInfo[] ActivationInfos = {
            WindowInfo.OnChangingActiveDoc, WindowInfo.DocumentActivated, WindowInfo.ActiveWindowChanged,
            WindowInfo.SubWindowActivated, WindowInfo.WindowActivated, WindowInfo.ShowWindow, WindowInfo.ViewSele };

        /// <summary>
        /// A new array is built from the current fields on each access, so before CreateWindows
        /// runs every entry is null; Dispose filters out nulls for that reason. It lists fourteen
        /// windows.
        /// </summary>
        private IEnumerable<Window> AllWindows => new Window[] {
            wndTrn, wndAsync, wndCompr, wndTrm, wndTrmCtx, wndCtxLinks, wndExp,
            wndTM, wndTMCtx, wndMsg, wndCtxContent, wndCtxInfo, wndAutoTrn, wndRev };

        #region Observer
        public void AddObs(IObserver observer)
        {
            // No duplicate check is made, so an observer added twice receives each notice twice.
            m_observerlist.Add(observer);
        }

        public void Remove(IObserver observer)
        {
            m_observerlist.Remove(observer);
        }

        public void Notify(WindowInfo info, params object[] data)
        {
            // Enumerating a snapshot lets an observer add or remove observers inside its Update
            // without the list changing underneath the loop, which would throw
            // InvalidOperationException.
            foreach (IObserver observer in m_observerlist.ToArray())
                observer.Update(Name, info, data);
        }

        /// <summary>
        /// A window tells what happened: the other windows hear it, the main form updates its menus and status bar.
        /// </summary>
        public void Update(string name, WindowInfo info, params object[] data)
        {
            // Iterates a snapshot for the same reason as Notify, and relays the sender's name
            // rather than the form's.
            foreach (IObserver observer in m_observerlist.ToArray())
            {
                // Only a Window whose Name equals the sender's name is skipped, so observers that
                // are not windows get every notice. For example, if wndTM sends CurrRecordChanged,
                // all other windows receive it but wndTM does not.
                if (!(observer is Window w) || w.Name != name)
                    observer.Update(name, info, data);
            }

            // The form reacts only after the relay, so the windows have already handled the notice
            // when menus and status bar refresh.
            switch (info)
            {
                case WindowInfo.TRANSWND_FILTERS_CHANGED_STATUS:
                case WindowInfo.FilterIndicatorClear:
                case WindowInfo.GridFiltered:
                case WindowInfo.CurrRecordChanged:
                case WindowInfo.RECORD_COUNTS_CHANGED:
                    if (Session_.Terminologies == null) // a file closing (CloseFile updates the menus at its end)
                        break;
                    // The refresh targets wndActive, whichever window sent the notice.
                    UpdateMenuStates(wndActive);
                    UpdateStatusStrip();
                    break;
                // The sender must pass a State<bool> as the first data item, and any other type
                // throws InvalidCastException. The CloseFile result is written into it so the
                // sender can read whether the file closed.
                case WindowInfo.CloseViewer:
                    // the updater replaces the program: the open file closes first (the user may keep it open)
                    ((State<bool>)data[0]).Value = CloseFile(false);
                    break;
                case WindowInfo.TRANSWND_HTML_WARNING:
                case WindowInfo.StatusbarEditContextChange:
                    // Only the edit-context labels are refreshed here, not the whole status strip.
                    updateTssEdit();
                    break;
            }
        }
        #endregion

        #region Creation of menus, windows and toolstrips
        private void CreateMenus()
        {
            // Uses the literal key "frmMain", while UpdateUILocale later uses the form's Name.
            DefaultTexts.LocalizeToolstrip(mnuMainMenu, "frmMain");
        }

        private void CreateWindows()
        {
            // The lambda reads wndAsync.CacheUpdaterTrm only when called, because wndAsync is
            // created on the next line and is still null at this point.
            wndTrn = new WindowTranslation(this, Session_, () => wndAsync.CacheUpdaterTrm);
            wndAsync = new WindowAsync(Session_, this, wndTrn);
            // Like wndTrn above, this window gets wndTrn through a lambda, so it reads the field's
            // current value at call time.
            wndCompr = new WindowCompressionInfo(Session_, () => wndTrn);
            wndTrm = new WindowTerminologyOLD(Session_);
            wndTrmCtx = new WindowTerminologyContext(Session_);
            wndCtxLinks = new WindowContextLinks(Session_);
            wndExp = new WindowExpanded(Session_);
            wndTM = new WindowTranslationMemory(Session_);
            wndTMCtx = new WindowTranslationMemoryContext(Session_);
            wndMsg = new WindowMessages(Session_);
            wndCtxContent = new WindowContextContent(Session_);
            wndCtxInfo = new WindowContextInformation(Session_);
            wndAutoTrn = new WindowAutoTranslationContext(Session_);
            wndRev = new WindowRevisionContext(Session_);

            // The form's _editContext object is given to wndTrn, and updateTssEdit reads the same
            // object, so the window's changes show in the status bar labels.
            wndTrn.editContext = _editContext;

            // Each window observes the form, which is how Notify reaches it, and the form observes
            // each window, which is how window notices reach Update. Each window's menu is also
            // merged into the main menu.
            foreach (Window w in AllWindows)
            {
                AddObs(w);
                w.AddObs(this);
                InsertMenu(w.GetMenu());
            }

            // Only nine of the fourteen windows have a View item. SetWindowVisible indexes this
            // dictionary directly, so it must only be given windows mapped here, or it throws
            // KeyNotFoundException.
            m_viewmenus[wndExp] = mnuViewExpandCell;
            m_viewmenus[wndTrmCtx] = mnuViewTerminologyContextWindow;
            m_viewmenus[wndTMCtx] = mnuViewTranslationMemoryContext;
            m_viewmenus[wndCompr] = mnuViewCompressionInfo;
            m_viewmenus[wndAutoTrn] = mnuViewAutoTranslation;
            m_viewmenus[wndMsg] = mnuViewMessages;
            m_viewmenus[wndCtxContent] = mnuViewContextContent;
            m_viewmenus[wndCtxLinks] = mnuViewContextLinks;
            m_viewmenus[wndRev] = mnuViewRevisionContext;
        }

        /// <summary>
        /// The main toolstrips and those of the windows go into the top panel, at their stored positions; items of a
        /// window toolstrip named like a main one (the quick filters) join the main one.
        /// </summary>
        private void CreateToolStrips()
        {
            // The three main strips come first; window strips are then either added or merged into
            // them.
            m_toolstrips = new List<ToolStrip> { tsFileEdit, tsQSFilter, tsLayout };
            foreach (ToolStrip ts in wndTrn.GetToolStripMenus())
            {
                // Strips are matched by Name only.
                ToolStrip own = m_toolstrips.Find(p => p.Name == ts.Name);
                if (own == null)
                {
                    m_toolstrips.Add(ts);
                    continue;
                }
                // Items are copied to an array first, because moving each item out of ts.Items
                // changes that collection during the loop.
                foreach (ToolStripItem item in ts.Items.OfType<ToolStripItem>().ToArray())
                {
                    ts.Items.Remove(item);
                    own.Items.Add(item);
                }
            }

            // Layout is suspended so the panel lays out once after all joins, not after each one.
            toolstripMain.TopToolStripPanel.SuspendLayout();
            foreach (ToolStrip ts in m_toolstrips)
                toolstripMain.TopToolStripPanel.Join(ts, StoredToolstripLocation(ts) ?? ts.Location);
            toolstripMain.TopToolStripPanel.ResumeLayout();
        }

        private Point? StoredToolstripLocation(ToolStrip ts)
        {
            try
            {
                // The settings property is found by reflection as the strip's Name plus
                // "Location", for example tsLayoutLocation. If no such property exists, ?. yields
                // null.
                var s = typeof(TEUserSettingsIF).GetProperty(ts.Name + "Location")?.GetValue(Session_.UserSettings) as string;
                // The text is parsed with the invariant-culture PointConverter, so "10, 25"
                // becomes Point(10, 25).
                return s.exIsNullOrEmpty() ? (Point?)null : (Point)new PointConverter().ConvertFromInvariantString(s);
            }
            catch (Exception)
            {
                // Any failure in the lookup or parsing falls back to the strip's own location
                // instead of stopping startup.
                return null;
            }
        }

        /// <summary>
        /// Windows never docked are no child controls: they go with the main form (the translation window ends its
        /// workers, which would keep the process alive).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // The null filter covers disposal before CreateWindows has filled the fields, and
                // the IsDisposed filter skips windows already disposed by base disposal of docked
                // child controls.
                foreach (Window w in AllWindows.Where(p => p != null && !p.IsDisposed))
                    w.Dispose();
            }
            base.Dispose(disposing);
        }

        private IDockContent GetContentFromPersistString(string persistString)
        {
            // Serves as the DockPanel layout-restore callback: a persist string matches a window
            // by Name, and an unknown name gives null.
            return AllWindows.FirstOrDefault(w => w.Name == persistString);
        }

        private void ClearDockWindows()
        {
            // Contents is copied first because setting DockPanel to null removes each content from
            // that collection.
            foreach (IDockContent content in dockPanelMain.Contents.ToArray())
                content.DockHandler.DockPanel = null;
            // Clearing wndActive stops menu actions from targeting a window that is no longer
            // docked.
            wndActive = null;
        }
        #endregion

        #region Window events
        private void HandleDockPanelActiveContentChanged(object sender, EventArgs e)
        {
            // A flag set elsewhere mutes this handler, for instance while the docking layout is
            // rebuilt.
            if (m_suspendactivecontentchange)
                return;
            // A Window sender comes from the Mono VisibleChanged hook, where only a window
            // becoming visible counts and a hidden one gives null. Otherwise the DockPanel's
            // ActiveContent is used.
            Window w = sender is Window s ? (s.Visible ? s : null) : dockPanelMain.ActiveContent as Window;
            // Content that is not a Window, cannot activate, or is already active is ignored, so
            // the notices go out only on a real change.
            if (w == null || !w.CanActivate || w == wndActive)
                return;

            // The previously active window is kept before switching.
            lastActiveWindow = wndActive;
            wndActive = w;
            UpdateMenus(wndActive);
            UpdateStatusStrip();
            // Each of the seven activation notices carries the new active window.
            foreach (WindowInfo info in ActivationInfos)
                Notify(info, wndActive);
        }

        /// <summary>Closing a panel window by the user hides it.</summary>
        private void HandlePanelWindowClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as application exit, pass through so the window really
            // closes.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            // Cancelling keeps the window object alive, so it can be shown again later.
            e.Cancel = true;
            Window w = (Window)sender;
            w.Hide();
            // TryGetValue is used because some hooked windows, such as wndAsync, wndTM and
            // wndCtxInfo, have no View item.
            if (m_viewmenus.TryGetValue(w, out ToolStripMenuItem mnu))
                mnu.Checked = false;
        }

        private bool ValidateRecentFile(object item)
        {
            // Entries containing "(PostgreSQL)" are kept without a disk check. Other strings must
            // name an existing file, and non-strings are rejected.
            return item is string s && (s.Contains("(PostgreSQL)") || File.Exists(s));
        }

        private void check_UpdateInfoAvailable(object sender, EventArgs e)
        {
            if (!(sender is UpdateCheck check && check.CheckAvailable
                && new Version(Application.ProductVersion) < check.VersionData.last))
                return;
            // the check at start may answer before the window is there
            if (IsHandleCreated)
                BeginInvoke(new Action(() => HandleClickHelpUpdateCheck(this, EventArgs.Empty)));
            else
                Shown += HandleClickHelpUpdateCheck;
        }
        #endregion

        #region Command line
        /// <summary>
        /// The argument is a file to open or a database address "db@host:port" (login first).
        /// </summary>
        private void ParseArguments()
        {
            // Index 1 is safe only because HandlefrmMainShown calls this method when there are at
            // least two arguments.
            string arg = Environment.GetCommandLineArgs()[1];
            // An existing file counts as a file even if its path contains "@". A non-existing
            // "proj@srv:5432" goes the database path, while a non-existing "x.xml" is still handed
            // to OpenFile.
            if (File.Exists(arg) || !arg.Contains("@"))
            {
                ExSession.SetDummyTaskRights(Session_);
                OpenFile(arg);
                return;
            }

            // The splash is closed first so it does not cover the login dialog.
            CloseSplash();
            FullDBAddress addr = ExtFullDBAddress.GetDBFullAddress(arg);
            TEMasterDBIF TEMaster = ExtSession.DatabaseLogin(Session_, addr.ServerPort, null);
            // A null result, such as a failed or cancelled login, ends the method without opening
            // anything.
            if (TEMaster == null) return;

            Session_.TEMaster = TEMaster;
            // Rights come from the user's effective rights with empty GUIDs, and TaskType.Invalid
            // leaves the status bar task label blank.
            Session_.TaskRights = new TaskRights(Session_.TEMaster.GetUserWithEffectiveRights(Session_.Username,
                                      Guid.Empty, Guid.Empty), TaskType.Invalid);
            // Menus are refreshed for the logged-in state before any window is active.
            UpdateMenuStates(null);
            OpenDB(addr.dbname, false, false);
        }

        private void CloseSplash()
        {
            if (frmSplash.IsOpen)
                frmSplash.CloseForm();
        }
        #endregion

        #region Menus and status bar
        private void UpdateMenus()
        {
            UpdateMenus(wndActive);
        }

        private void UpdateMenuStates()
        {
            UpdateMenuStates(wndActive);
        }

        private void UpdateUndoRedoStates()
        {
            // Menu and toolbar buttons are set together, and both are disabled when no window is
            // active.
            mnuEditUndo.Enabled = tsbtnUndo.Enabled = wndActive != null && wndActive.CanUndo;
            mnuEditRedo.Enabled = tsbtnRedo.Enabled = wndActive != null && wndActive.CanRedo;
        }

        /// <summary>The main form's own captions (menus, tool strips); the docked windows localise theirs (UpdateLanguage).</summary>
        private void UpdateUILocale()
        {
            // Covers every ToolStrip in every ToolStripPanel of the container, with the main menu
            // prepended so it is localized first. The form's Name is the text key.
            foreach (ToolStrip ts in toolstripMain.Controls.OfType<ToolStripPanel>().SelectMany(p => p.Controls.OfType<ToolStrip>()).Prepend(mnuMainMenu))
                DefaultTexts.LocalizeToolstrip(ts, Name);
            UpdateStatusStrip();
        }

        private void UpdateStatusStrip()
        {
            // Record and filter labels need both an open data source and an active window, and are
            // blanked otherwise.
            bool hasWindow = Session_.DS != null && wndActive != null;
            // With FilterCount 3 the label reads the localized filter caption followed by " 3",
            // and with 0 it is empty.
            tssLabelFilter.Text = hasWindow && wndActive.FilterCount > 0
                ? ExLngTxts.ExlngDefTxt("info.Filter") + " " + wndActive.FilterCount : "";
            // With 12 records shown out of 40, the label reads "12/40".
            tssLabelRecords.Text = hasWindow ? wndActive.RecordCount + "/" + wndActive.TotalRecords : "";
            tssLabelDBType.Text = Session_.DS != null ? Session_.DS.ApplicationType.ToString() : "";
            tssLabelUser.Text = Session_.TEMaster != null ? Session_.Username : "";
            // Session_.TaskRights must be non-null here; the constructor sets a dummy before the
            // first call.
            tssLabelTask.Text = Session_.TaskRights.TaskType != TaskType.Invalid
                ? ExLngTxts.ExlngDefTxt("TaskType." + Session_.TaskRights.TaskType.ToString()) : "";
            updateTssEdit();
        }

        /// <summary>Runs the worker and waits for it; its progress shows in the status bar.</summary>
        private void ExecuteBgWorker(BGW bw)
        {
            // The completion handler sets this flag, which ends the wait loop.
            bool done = false;
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += HandleWorkerProgressChanged;
            bw.RunWorkerCompleted += (o, e) => done = true;
            bw.RunWorkerAsync();
            // BackgroundWorker raises ProgressChanged and RunWorkerCompleted through the UI
            // thread's synchronization context, so messages must be pumped here or the flag would
            // never be set. The 10 ms sleep keeps the loop from spinning at full speed.
            while (!done)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The progress handler is removed, so a reused worker does not report into the bar
            // twice.
            bw.ProgressChanged -= HandleWorkerProgressChanged;
            tssProgress.Value = 0;
        }
        #endregion

        #region View menu
        /// <summary>Shows the window (at its default place the first time) or hides it, and checks its menu item.</summary>
        private void SetWindowVisible(Window w, DockState firstState, bool show)
        {
            if (show)
            {
                // A window never docked is placed in dockPanelMain at firstState, and later shows
                // return it to its last place.
                if (w.DockPanel == null)
                    w.Show(dockPanelMain, firstState);
                else
                    w.Show();
            }
            else if (w.DockPanel != null)
            {
                w.Hide();
            }
            m_viewmenus[w].Checked = show;
        }

        private void ToggleWindow(Window w, DockState firstState)
        {
            // The window is shown when it was never docked or is hidden, and hidden otherwise. A
            // docked, visible wndMsg is therefore hidden.
            SetWindowVisible(w, firstState, w.DockPanel == null || w.IsHidden);
        }

        private void HandleClickViewTerminologyContextWindow(object sender, EventArgs e) => ToggleWindow(wndTrmCtx, DockState.DockRight);
        private void HandleClickViewTranslationMemoryContext(object sender, EventArgs e) => ToggleWindow(wndTMCtx, DockState.DockBottom);
        private void HandleClickViewCompressionInfo(object sender, EventArgs e) => ToggleWindow(wndCompr, DockState.DockBottom);
        private void HandleClickViewAutoTranslation(object sender, EventArgs e) => ToggleWindow(wndAutoTrn, DockState.DockBottom);
        private void HandleClickViewExpandCell(object sender, EventArgs e) => ToggleWindow(wndExp, DockState.DockTop);
        private void HandleClickViewMessages(object sender, EventArgs e) => ToggleWindow(wndMsg, DockState.DockBottom);
        private void HandleClickViewContent(object sender, EventArgs e) => ToggleWindow(wndCtxContent, DockState.DockLeft);
        private void HandleClickViewContextLinks(object sender, EventArgs e) => ToggleWindow(wndCtxLinks, DockState.DockRight);
        private void HandleClickViewRevisionContext(object sender, EventArgs e) => ToggleWindow(wndRev, DockState.DockBottom);

        /// <summary>The layouts of the toolbar: translations with the expanded cell, terminology and TM context.</summary>
        private void ShowLayout(bool expanded, bool terminology, bool translationMemory)
        {
            // Example: Layout3 (false, false, true) hides the expanded cell and terminology
            // context and shows only the TM context.
            SetWindowVisible(wndExp, DockState.DockTop, expanded);
            SetWindowVisible(wndTrmCtx, DockState.DockRight, terminology);
            SetWindowVisible(wndTMCtx, DockState.DockBottom, translationMemory);
            // Activating the translation window makes it the active content, so menus and status
            // bar follow it.
            wndTrn.Activate();
        }

        private void HandleClickViewLayout1(object sender, EventArgs e) => ShowLayout(false, true, true);
        private void HandleClickViewLayout2(object sender, EventArgs e) => ShowLayout(true, true, true);
        private void HandleClickViewLayout3(object sender, EventArgs e) => ShowLayout(false, false, true);
        private void HandleClickViewLayout4(object sender, EventArgs e) => ShowLayout(false, true, false);
        #endregion

        #region Tools menu
        private void HandleClickToolsOptions(object sender, EventArgs e)
        {
            EnumPrgStyle ps = LicData.I.ProgramStyle;
            // The Net style and the styles that isNetExtOrEnt accepts count as network versions;
            // only these get the servers tab applied.
            bool isnetversion = ps == EnumPrgStyle.TeNet || ps.isNetExtOrEnt();
            frmOptions dlg = new frmOptions(DefaultTexts.Culs.Select(p => CulFac.FromSG(p)).ToArray(), isnetversion, Session_);
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // The old path is read before ToSession overwrites the settings, so a change can be
            // detected.
            string dictionaryPath = Session_.UserSettings.SpellCheckDictionaryPath;
            dlg.ToSession(Session_);
            if (isnetversion) // the servers tab
                Session_.UserSettings.Servers = dlg.Servers;
            if (Session_.UserSettings.SpellCheckDictionaryPath != dictionaryPath)
                Session_.SpellDicManager = new SpellDicManager(Session_.UserSettings.SpellCheckDictionaryPath);
            // Settings are saved before the notice, so windows react to settings already written.
            Session_.UserSettings.Save();
            Notify(WindowInfo.UserSettingsChanged);
        }

        private void HandleClickToolsUserAdministration(object sender, EventArgs e)
        {
            // Opened non-modally and without an owner.
            new frmDBAdministrationModel(Session_).Show();
        }
        #endregion
    }
}
