/*
 * Holds the main form's state and startup: the session shared with every window, the observer
 * list, the edit context, the window fields and the designer controls. The constructor follows a
 * fixed sequence: it loads init data, prepares the app-data and temp folders, checks the license
 * behind a splash, and reads user settings. It then builds the designer controls, followed by the
 * search dialog, recent list, menus, windows, toolstrips, close handlers and an optional update
 * check. Load restores the saved placement, and Shown handles command-line arguments or an initial
 * database login. WndProc treats a user message as a cue to read a database address from a named
 * pipe and open that database, logging in or switching server first.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using static Telvinia.Resources.LanguageTexts;
using Telvinia.UIForms.TE;
using Telvinia.Resources;
using Telvinia.TE.Components.Search;
using Telvinia.TE.Ops;
using Telvinia.TE.Forms;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.LicenseCheck;
using WeifenLuo.WinFormsUI.Docking;

namespace Telvinia.TE.Client
{
    public partial class frmMain : Form, SubjObserverIF
    {
        /// <summary>
        /// This single session object is passed to every window in CreateWindows, so all windows
        /// share it.
        /// </summary>
        readonly SessionIF Session_ = new Session(null);
        readonly List<IObserver> m_observerlist = new List<IObserver>();
        public Object SaveLock { get; } = new Object();

        readonly EditContext _editContext = new EditContext();
        readonly SetEnabledFunction SetEnabled =
            delegate (ToolStripItem item, bool v)
            {
                item.Enabled = v;
            };

        readonly Dictionary<ToolStripItem, MenuEntry> m_menuentries = new Dictionary<ToolStripItem, MenuEntry>();
        readonly Dictionary<ToolStripItem, EventHandler> m_mnuevtdict = new Dictionary<ToolStripItem, EventHandler>();

        /// <summary>
        /// The callback for restoring the DockPanel layout maps persisted names to windows; the
        /// constructor creates it first.
        /// </summary>
        DeserializeDockContent deserializeDockContent { get; }
        readonly MRUList mruList;
        frmSearch dlgSearch { get; }

        /// <summary>
        /// Null when no window is active. HandleDockPanelActiveContentChanged sets it and moves the
        /// previous value to lastActiveWindow.
        /// </summary>
        Window wndActive;
        Window lastActiveWindow;
        bool m_suspendactivecontentchange;

        WindowTranslation wndTrn;
        WindowCompressionInfo wndCompr;
        /// <summary>
        /// Declared as the base type; CreateWindows stores a WindowTerminologyOLD in it.
        /// </summary>
        WindowTerminologyBase wndTrm;
        WindowTerminologyContext wndTrmCtx;
        WindowContextLinks wndCtxLinks;
        WindowExpanded wndExp;
        WindowTranslationMemory wndTM;
        WindowTranslationMemoryContext wndTMCtx;
        WindowMessages wndMsg;
        WindowContextContent wndCtxContent;
        WindowContextInformation wndCtxInfo;
        WindowAutoTranslationContext wndAutoTrn;
        WindowRevisionContext wndRev;
        WindowAsync wndAsync;

        List<ToolStrip> m_toolstrips;

        const int LabelWidthEx = 42;
        const int LabelWidth1Digits = 7;
        const int LabelWidth2Digits = 14;
        const int LabelWidth3Digits = 21;
        const int LabelWidth4Digits = 28;
        const int LabelWidth1DigitsEx = 49;
        const int LabelWidth2DigitsEx = 56;
        const int LabelWidth3DigitsEx = 63;
        const int LabelWidth1DigitsExEx = 91;
        const int LabelWidth2DigitsExEx = 98;
        const int LabelWidth3DigitsExEx = 105;
        const int EditContextLabelWidth = 95;
        const int EditContextLabelWidthEx = 110;

        private IContainer components;
        private ToolStrip tsFileEdit;
        private ToolStripButton tsbtnOpen;
        private ToolStripButton tsbtnSave;
        private ToolStripSeparator tsSepCopyPaste;
        private ToolStripButton tsbtnCut;
        private ToolStripButton tsbtnCopy;
        private ToolStripButton tsbtnPaste;
        private ToolStripButton tsbtnDelete;
        private ToolStripSeparator tsSepDeleteUndo;
        private ToolStripButton tsbtnUndo;
        private ToolStripButton tsbtnRedo;
        private ToolStripSeparator tsSepFilter;
        private ToolStripButton tsbtnSearchReplace;
        private ToolStripButton tsbtnApplyFilter;
        private ToolStripButton tsbtnRemoveFilter;
        private ToolStripSeparator tsbFilterSep;
        private MenuStrip mnuMainMenu;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuFileOpen;
        private ToolStripMenuItem mnuFileSave;
        private ToolStripMenuItem mnuFileSaveAs;
        private ToolStripMenuItem mnuFileClose;
        private ToolStripSeparator tsSepFileSaveAsCreateDB;
        private ToolStripMenuItem mnuFileImportExportFiles;
        private ToolStripSeparator tsSepFileImportPrint;
        private ToolStripMenuItem mnuFilePrint;
        private ToolStripMenuItem mnuFilePrintPreview;
        private ToolStripMenuItem mnuFileProperties;
        private ToolStripSeparator tsSepFilePropRecent;
        private ToolStripMenuItem mnuFileRecent;
        private ToolStripMenuItem mnuFileExit;
        private ToolStripSeparator tsSepFileRecentEnd;
        private ToolStripMenuItem mnuEdit;
        private ToolStripMenuItem mnuEditUndo;
        private ToolStripMenuItem mnuEditRedo;
        private ToolStripSeparator tsSepEditRedoCut;
        private ToolStripMenuItem mnuEditCut;
        private ToolStripMenuItem mnuEditCopy;
        private ToolStripMenuItem mnuEditPaste;
        private ToolStripMenuItem mnuEditDelete;
        private ToolStripSeparator tsSepEditPasteSearch;
        private ToolStripMenuItem mnuEditSearchReplace;
        private ToolStripMenuItem mnuEditReplace;
        private ToolStripMenuItem mnuView;
        private ToolStripMenuItem mnuViewRemoveFilter;
        private ToolStripMenuItem mnuViewExpandCell;
        private ToolStripMenuItem mnuTools;
        private ToolStripSeparator tsSepToolsOption;
        private ToolStripMenuItem mnuToolsOptions;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuHelpContents;
        private ToolStripSeparator tsSepHelpDictCheck;
        private ToolStripMenuItem mnuHelpUpdateCheck;
        private ToolStripMenuItem mnuHelpAbout;
        private StatusStrip stripStatus;
        private ToolStripStatusLabel tssLabelFilter;
        private ToolStripStatusLabel tssLabelRecords;
        private ToolStripStatusLabel tssLabelInfo;
        private ToolStripProgressBar tssProgress;
        private ToolStripStatusLabel tssLabelDBType;
        private ToolStripSeparator tsSepViewFilterExpand;
        private ToolStripMenuItem mnuViewTerminologyContextWindow;
        private ToolStripSeparator tsSepFileExportDBExportTrans;
        private ToolStripButton tsbtnOpenDB;
        private ToolStripMenuItem mnuFileStatistics;
        private ToolStripContainer toolstripMain;
        private DockPanel dockPanelMain;
        private ToolStripSeparator tsSepFileCloseSave;
        private ToolStripSeparator tsSepFilePrintStatistics;
        private ToolStripSeparator tsSepFileRecentExit;
        private ToolStripMenuItem mnuViewTranslationMemoryContext;
        private ToolStripSeparator tsSepHelpContentsDict;
        private ToolStripMenuItem mnuHelpDictInstall;
        private ToolStripMenuItem mnuViewMessages;
        private ToolStrip tsLayout;
        private ToolStripButton tsbtnLayoutTransDetailTermTM;
        private ToolStripButton tsbtnLayoutTransTerm;
        private ToolStripButton tsbtnLayoutTransTermTM;
        private ToolStripButton tsbtnLayoutTransTM;
        private ToolStripMenuItem mnuFileExportXLS;
        private ToolStripMenuItem mnuFileImportXLS;
        private ToolStripMenuItem mnuFileImportDS;
        private ToolStripMenuItem mnuFormat;
        private ToolStrip tsQSFilter;
        private ToolStripButton tsbQSDigits;
        private ToolStripButton tsbQSSign;
        private ToolStripButton tsbQSIdentity;
        private ToolStripButton tsbQSSSimilar;
        private ToolStripButton tsbQSLength;
        private ToolStripButton tsbQSFormats;
        private ToolStripButton tsbQSLineCount;
        private ToolStripButton tsbQSTermNotUsed;
        private ToolStripButton tsbQSTermUsed;
        private ToolStripButton tsbQSTermWithout;
        private ToolStripButton tsbQSTMUsed;
        private ToolStripButton tsbQSTMNotUsed;
        private ToolStripSeparator tsbQSTermSep;
        private ToolStripSeparator tsbQSTMSep;
        private ToolStripMenuItem mnuFileTask;
        private ToolStripStatusLabel tssLabelUser;
        private ToolStripStatusLabel tssLabelTask;
        private ToolStripStatusLabel tssLabelMaxLen;
        private ToolStripStatusLabel tssLabelCurLen;
        private ToolStripStatusLabel tssLabelCursor;
        private ToolStripStatusLabel tssLabelSelLen;
        private ToolStripMenuItem mnuViewContextContent;
        private ToolStripMenuItem mnuViewAutoTranslation;
        private ToolStripMenuItem mnuViewTextFilter;
        private ToolStripMenuItem mnuViewApplyTextFilter;
        private ToolStripMenuItem mnuViewCompressionInfo;
        private ToolStripMenuItem mnuViewContextLinks;
        private ToolStripMenuItem mnuViewRevisionContext;
        private ToolStripMenuItem mnuDatabase;
        private ToolStripMenuItem mnuDatabaseCreate;
        private ToolStripMenuItem mnuDatabaseOpen;
        private ToolStripMenuItem mnuDatabaseDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuDatabaseBackup;
        private ToolStripMenuItem mnuDatabaseRestore;
        private ToolStripMenuItem mnuDatabaseRevisions;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mnuDatabaseAdmin;
        private ToolStripMenuItem mnuDatabaseLogin;
        private ToolStripMenuItem mnuDatabaseLogout;
        private ToolStripMenuItem mnuToolsUserAdministration;
        private ToolStripSeparator toolStripSeparator4;

        public frmMain()
        {
            // This is the first step, before any settings or controls exist.
            deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
            INIT.LOAD();

            if (!Directory.Exists(S.FILES.APP_DATA_DIR))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(S.FILES.APP_DATA_DIR);
            }

            // Temporary files go to a "TE3" folder under the system temp path, which is cleaned at
            // each start.
            TempFile.Initialize(Path.Combine(Path.GetTempPath(), "TE3"), false);
            TempFile.Clean();

            // The license file is looked up next to the executable. The returned message is empty
            // on success and otherwise shown as an error below.
            string defLicMsg = ValidateLicense.Init(Path.Combine(Application.StartupPath, "TELVINIA Translation Editor.lic"),
               13912, "te3", "1.1");

            // Every program style except ext gets a splash. Its second text appears only when
            // command-line arguments will load data.
            if (LicData.I.ProgramStyle != EnumPrgStyle.ext)
            {
                frmSplash.ShowSplashScreen(ExLngTxts.ExlngDefTxt("frmMain.QueryLicense"),
                (Environment.GetCommandLineArgs().Length > 1)
                ? ExLngTxts.ExlngDefTxt("actions.LoadData") : "");
                Thread.Sleep(20);
            }

            if (defLicMsg != "")
            {
                // The splash is closed so the error box is not hidden behind it. Startup then
                // continues.
                frmSplash.CloseForm();
                Telvinia.Component.ExTEMessageBoxIF.ActiveUIFB.ShowError("error.LicenseError", new object[] { defLicMsg });
            }

            if (frmSplash.IsOpen) frmSplash.StatusText = LicData.I.LicenseName;

            try
            {
                // If reading fails, the error is logged and UserSettings keeps whatever value it
                // had before.
                Session_.UserSettings = new TEUserSettings(LicData.I.ProgramStyle.ToString());
            }
            catch (Exception ex)
            {
                ErrorManager.Write("Error reading configuration file", ex);
            }

            (Session_.UserSettings as TEUserSettings).PropertyChanged += HandleUserSettingsPropertyChanged;

            TEHelpers.UpdateLicenseMessage();

            // Dummy rights make TaskRights non-null before UpdateStatusStrip reads its TaskType.
            Session_.TaskRights = TaskRights.getDummy();

            // Built from the settings path; HandleClickToolsOptions rebuilds it when that path
            // changes.
            Session_.SpellDicManager = new SpellDicManager(Session_.UserSettings.SpellCheckDictionaryPath);

            // Controls are created only after settings are read, and the UI language is applied
            // right after.
            InitializeComponent();

            // UI Language may/should have been overwritten by existing settings (if present)
            DefaultTexts.SetLanguage(Session_.UserSettings.UILanguage.Name);

            // Initialize search dialog
            dlgSearch = new frmSearch(HandleDlgsearchSearchStateChanged, Telvinia.Component.ExTEMessageBoxIF.ActiveUIFB);

            // The dock panel starts hidden.
            dockPanelMain.Visible = false;

            dockPanelMain.ActiveContentChanged += HandleDockPanelActiveContentChanged;

            // Keeps up to 10 recent entries in the given registry key, checked by
            // ValidateRecentFile, and adds them to the File > Recent menu.
            mruList = new MRUList(this, @"Software\TELVINIA global GmbH\TELVINIA TE", mnuFileRecent, 10, ValidateRecentFile);
            mruList.MRUItemClicked += HandleClickMRUItem;

            // The order matters: CreateToolStrips reads wndTrn, which CreateWindows creates.
            CreateMenus();
            CreateWindows();
            CreateToolStrips();

            FormClosing += HandlefrmMainFormClosing;

            // Eleven panel windows are hidden rather than closed when the user closes them.
            // wndTrn, wndTrm and wndCompr are not hooked, so they close normally.
            wndAsync.FormClosing += HandlePanelWindowClosing;

            wndExp.FormClosing += HandlePanelWindowClosing;
            wndTrmCtx.FormClosing += HandlePanelWindowClosing;
            wndCtxLinks.FormClosing += HandlePanelWindowClosing;
            wndTM.FormClosing += HandlePanelWindowClosing;
            wndTMCtx.FormClosing += HandlePanelWindowClosing;
            wndAutoTrn.FormClosing += HandlePanelWindowClosing;

            wndMsg.FormClosing += HandlePanelWindowClosing;
            wndCtxContent.FormClosing += HandlePanelWindowClosing;
            wndCtxInfo.FormClosing += HandlePanelWindowClosing;
            wndRev.FormClosing += HandlePanelWindowClosing;
            if (Type.GetType("Mono.Runtime") != null) // Mono's DockPanel follows no focus (no Windows hook): the document tab brought to front is the active content
                foreach (Window w in new Window[] { wndTrn, wndTM, wndTrm, wndCtxInfo })
                    w.VisibleChanged += HandleDockPanelActiveContentChanged;

            // Menu events and entries are set up once the windows have merged their menus.
            ConnectMenuEvents();
            GenerateMenuEntries();
            // The initial menu state has no active window.
            UpdateMenus(null);
            UpdateStatusStrip();

            // The update check is skipped when the settings disable it or a debugger is attached.
            if (Session_.UserSettings.CheckForUpdates && !Debugger.IsAttached)
            {
                UpdateCheck check = new UpdateCheck();
                check.UpdateInfoAvailable += check_UpdateInfoAvailable;
                check.Start(true);
            }

            ExLngTxts.LocalizeControl(this);

            // Load and Shown are hooked last, so they run only after the whole setup above.
            Load += new EventHandler(HandlefrmMainLoad);
            Shown += new EventHandler(HandlefrmMainShown);
        }

        private void HandlefrmMainLoad(object sender, EventArgs e)
        {
            // Restore window settings
            if (Session_.UserSettings.WindowMaximized)
            {
                // Restores the maximized flag saved in the user settings.
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }

            Point location = Session_.UserSettings.WindowLocation;
            // Negative coordinates are clamped to 0, so a saved (-8, 120) becomes (0, 120).
            location.X = location.X < 0 ? 0 : location.X;
            location.Y = location.Y < 0 ? 0 : location.Y;
            Location = location;

            Size = Session_.UserSettings.WindowSize;
        }


        #region Command line arguments
        private void HandlefrmMainShown(object sender, EventArgs e)
        {
            // With arguments, ParseArguments opens a file or database and the splash is marked
            // done.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                ParseArguments();
                frmSplash.WorkDone = true;
            }
            else if(ExPrgStyle.isExtNetExtOrEnt(LicData.I.ProgramStyle))
            {
                if (frmSplash.IsOpen) CloseSplash();

                TEMasterDBIF TEMaster = ExtSession.DatabaseLogin(Session_, null, null);
                // A failed or cancelled login returns here and skips the status update and splash
                // completion below.
                if (TEMaster == null) return;

                Session_.TEMaster = TEMaster;
                Session_.TaskRights = new TaskRights(
                                        Session_.TEMaster.GetUserWithEffectiveRights(Session_.Username,
                                                Guid.Empty, Guid.Empty), TaskType.Invalid);
                UpdateMenuStates(null);
            }

            // Refreshes the user, task and database labels after any login.
            UpdateStatusStrip();

            frmSplash.WorkDone = true;
        }

        void HandleUserSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only UILanguage changes are handled: the culture is set first, then the captions are
            // refreshed.
            if (e.PropertyName == "UILanguage")
            {
                DefaultTexts.CurrentCulture = Session_.UserSettings.UILanguage;
                UpdateUILocale();
            }
        }

        /// <summary>
        /// Imports the Unicode HtmlHelpW entry point from hhctrl.ocx; the file name is marshalled
        /// as a wide string.
        /// </summary>
        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW")]
        internal static extern IntPtr HtmlHelp(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string file, uint cmd,
            uint p);


        protected override void WndProc(ref Message m)
        {
            // A USER message is consumed here and not passed to the base WndProc.
            if (ExWindowsMessages.toWM(m.Msg) == WindowsMessages.USER)
            {
                string dbAddr = null;

                // Connects to the local pipe "tepipe" and disposes it after reading.
                using (NamedPipeClientStream pipeClient = new NamedPipeClientStream("tepipe"))
                {
                    try
                    {
                        // Waits up to 5000 ms and throws if no server is listening.
                        pipeClient.Connect(5000);

                        List<byte> dbaddrByte = new List<byte>();

                        // Reads bytes until ReadByte returns -1, the end of the stream once the
                        // server has written and closed, then decodes them as UTF-8.
                        while (true)
                        {
                            int data = pipeClient.ReadByte();

                            if (data == -1) break;
                            dbaddrByte.Add((byte)data);
                        }

                        dbAddr = Encoding.UTF8.GetString(dbaddrByte.ToArray());
                    }
                    catch (Exception)
                    {
                        // On any failure a message box is shown and dbAddr stays null, so nothing
                        // is opened.
                        MessageBox.Show("TEInfo antwortet nicht.");
                    }
                }

                if (!String.IsNullOrEmpty(dbAddr))
                {
                    FullDBAddress addr = ExtFullDBAddress.GetDBFullAddress(dbAddr);

                    // When already logged in to a different server, the form logs out first; if
                    // DatabaseLogout returns false, the request ends.
                    if (Session_.TEMaster != null && !Session_.TEMaster.ServerPort.Equals(addr.ServerPort))
                    {
                        if (!DatabaseLogout()) return;
                    }

                    // Logs in only when no master is connected, which also covers the case right
                    // after the logout above.
                    if (Session_.TEMaster == null)
                    {
                        TEMasterDBIF TEMaster = ExtSession.DatabaseLogin(Session_, addr.ServerPort, null);
                        if (TEMaster == null) return;

                        Session_.TEMaster = TEMaster;
                        Session_.TaskRights = new TaskRights(Session_.TEMaster.GetUserWithEffectiveRights(Session_.Username,
                                          Guid.Empty, Guid.Empty), TaskType.Invalid);
                    }

                    OpenDB(addr.dbname, false, false);
                }

                // Returns so the consumed message never reaches base.WndProc.
                return;
            }

            base.WndProc(ref m);
        }
        #endregion

        #region Forms events and functions
        private void updateTssEdit()
        {
            // All four edit labels share one localized unit description, passed in along with each
            // label's own caption.
            string descript = ExLngTxts.ExlngDefTxt("info.CharDescr");

            // Each label's text comes from the shared _editContext, which the translation window
            // updates, so these labels show the state of the cell being edited.
            tssLabelMaxLen.Text = _editContext.getLimitString(ExLngTxts.ExlngDefTxt("info.Maximum"),
                descript,
                ExLngTxts.ExlngDefTxt("info.MaxPerLine"),
                ExLngTxts.ExlngDefTxt("info.MaxTotal"));

            tssLabelCursor.Text = _editContext.getCompleteCursorString(ExLngTxts.ExlngDefTxt("info.Cursor"), descript);
            tssLabelCurLen.Text = _editContext.getCurrentString(ExLngTxts.ExlngDefTxt("info.Current"), descript);
            tssLabelSelLen.Text = _editContext.getSelectString(ExLngTxts.ExlngDefTxt("info.Select"), descript);
        }
        #endregion
    }
}
