/*
 * Builds and refreshes the main form's menus and toolbar buttons. m_menuentries maps each menu or
 * toolbar item to a MenuEntry that holds one flag per program style. GenerateMenuEntries fills
 * that map, InsertMenu adds items to it, and HideMismatchedEntries hides every mapped item whose
 * flag is false for the licensed ProgramStyle. UpdateMenus refreshes states in a fixed order: the
 * tool windows, this form's Enabled states, the window-bound click handlers, the active window,
 * and hiding last. Handlers bound to the active window are recorded in m_mnuevtdict so the next
 * refresh can detach them before binding the new window.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    public partial class frmMain : Form, SubjObserverIF
    {
        /// <summary>
        /// Assigns a MenuEntry preset to each built-in item, keyed by the item itself, so
        /// HideMismatchedEntries can decide its visibility per program style. Separators get
        /// entries as well, so a separator hides together with the items beside it. Assigning
        /// through the indexer overwrites any earlier entry, so running this again gives the same
        /// result.
        /// </summary>
        private void GenerateMenuEntries()
        {
            // mnufile and its submenues
            m_menuentries[mnuFile] = Data.Base.MenuEntry.All;
            // Items set to All keep their flag for every program style; the other presets carry
            // their own combination of flags.
            m_menuentries[mnuFileOpen] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileClose] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepFileCloseSave] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileSave] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileSaveAs] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileTask] = Data.Base.MenuEntry.ENT_NET;
            m_menuentries[tsSepFileSaveAsCreateDB] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileImportExportFiles] = Data.Base.MenuEntry.ENT_NET;
            m_menuentries[tsSepFileExportDBExportTrans] = Data.Base.MenuEntry.ENT_NET;
            m_menuentries[mnuFileImportXLS] = Data.Base.MenuEntry.EXTPLS;
            m_menuentries[mnuFileImportDS] = Data.Base.MenuEntry.ENTNETEXT;
            m_menuentries[mnuFileExportXLS] = Data.Base.MenuEntry.EXTPLS;
            m_menuentries[tsSepFileImportPrint] = Data.Base.MenuEntry.EXTPLS;
            m_menuentries[mnuFilePrint] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFilePrintPreview] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepFilePrintStatistics] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileStatistics] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileProperties] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepFilePropRecent] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileRecent] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepFileRecentExit] = Data.Base.MenuEntry.All;
            m_menuentries[mnuFileExit] = Data.Base.MenuEntry.All;

            m_menuentries[mnuDatabase] = Data.Base.MenuEntry.ENT_NET;

            m_menuentries[mnuEdit] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditUndo] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditRedo] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepEditRedoCut] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditCut] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditPaste] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditCopy] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepCopyPaste] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditDelete] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepDeleteUndo] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepEditPasteSearch] = Data.Base.MenuEntry.All;
            m_menuentries[mnuEditSearchReplace] = Data.Base.MenuEntry.All;
            // The NONE preset: under any of the five styles checked by HideMismatchedEntries,
            // Replace is hidden and reachable only through code, not through the menu.
            m_menuentries[mnuEditReplace] = Data.Base.MenuEntry.NONE;

            m_menuentries[mnuFormat] = Data.Base.MenuEntry.All;

            m_menuentries[mnuView] = Data.Base.MenuEntry.All;
            m_menuentries[mnuViewApplyTextFilter] = Data.Base.MenuEntry.All;
            m_menuentries[mnuViewRemoveFilter] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepViewFilterExpand] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepFilter] = Data.Base.MenuEntry.All;
            m_menuentries[mnuViewExpandCell] = Data.Base.MenuEntry.All;
            m_menuentries[mnuViewTerminologyContextWindow] = Data.Base.MenuEntry.EXTPLS;
            m_menuentries[mnuViewTranslationMemoryContext] = Data.Base.MenuEntry.EXTPLS;
            m_menuentries[mnuViewCompressionInfo] = Data.Base.MenuEntry.ENT_NET;
            m_menuentries[mnuViewContextLinks] = Data.Base.MenuEntry.All;
            m_menuentries[mnuViewAutoTranslation] = Data.Base.MenuEntry.All;
            m_menuentries[mnuViewMessages] = Data.Base.MenuEntry.All;
            // A hand-built MenuEntry with five flags instead of a preset; its flags differ from
            // every preset used above.
            m_menuentries[mnuViewContextContent] = new Data.Base.MenuEntry(false, true, true, true, false);
            m_menuentries[mnuViewRevisionContext] = Data.Base.MenuEntry.ENT_NET;
            m_menuentries[mnuTools] = Data.Base.MenuEntry.All;
            m_menuentries[mnuToolsOptions] = Data.Base.MenuEntry.All;
            m_menuentries[mnuToolsUserAdministration] = Data.Base.MenuEntry.ENT_NET;
            m_menuentries[tsSepToolsOption] = Data.Base.MenuEntry.EXTPLS;
            m_menuentries[mnuHelp] = Data.Base.MenuEntry.All;
            m_menuentries[mnuHelpContents] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepHelpContentsDict] = Data.Base.MenuEntry.All;
            m_menuentries[mnuHelpDictInstall] = Data.Base.MenuEntry.All;
            m_menuentries[tsSepHelpDictCheck] = Data.Base.MenuEntry.All;
            m_menuentries[mnuHelpUpdateCheck] = Data.Base.MenuEntry.All;
            m_menuentries[mnuHelpAbout] = Data.Base.MenuEntry.All;
        }

        /// <summary>
        /// Hides each mapped item whose flag for the current program style is false. It only ever
        /// sets Visible to false, so a hidden item stays hidden until other code shows it again.
        /// Items missing from m_menuentries, and every item when ProgramStyle is none of the five
        /// listed values, are left untouched.
        /// </summary>
        private void HideMismatchedEntries()
        {
            // The style is read once before the loop, so every item is judged against the same
            // value.
            LicenseCheck.EnumPrgStyle ps = LicenseCheck.LicData.I.ProgramStyle;
            foreach (ToolStripItem mi in m_menuentries.Keys)
            {
                // Only one clause can apply, the one matching ps. For example, with ps TeNet and
                // an entry whose tenet flag is false, the item is hidden, whatever its te or tee
                // flags say.
                if ((ps == LicenseCheck.EnumPrgStyle.Te && m_menuentries[mi].te == false)
                 || (ps == LicenseCheck.EnumPrgStyle.TeExt && m_menuentries[mi].teext == false)
                 || (ps == LicenseCheck.EnumPrgStyle.TeNet && m_menuentries[mi].tenet == false)
                 || (ps == LicenseCheck.EnumPrgStyle.TeNetExt && m_menuentries[mi].tenetext == false)
                 || (ps == LicenseCheck.EnumPrgStyle.TeEnterprise && m_menuentries[mi].tee == false)
                    )
                    mi.Visible = false;
            }
        }



        /// <summary>
        /// Depth-first search by Name, starting at menu itself and then descending through its
        /// drop-down items. It returns the first match in drop-down order, or null when nothing in
        /// the subtree matches.
        /// </summary>
        private ToolStripMenuItem FindMenu(ToolStripMenuItem menu, string menuname)
        {
            // Compares Name, not Text, so a match does not depend on the translated caption.
            if (menu.Name == menuname)
                return menu;
            // Leaf items end the recursion here and report no match.
            if (menu.HasDropDownItems)
            {
                ToolStripMenuItem result = null;
                foreach (ToolStripItem mi in menu.DropDownItems)
                    if (mi is ToolStripMenuItem)
                    {
                        // Separators and other non-menu items are skipped, because they cannot
                        // hold sub-items to search.
                        result = FindMenu((ToolStripMenuItem)mi, menuname);
                        if (result != null)
                            break;
                    }
                // Null when no child subtree contained the name.
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Merges extra menu items into the main menu strip. For each key, it finds an existing
        /// menu with the same Name, or inserts the key itself as a new top-level menu, then places
        /// the listed items into that menu's drop-down and registers their entries. Registering
        /// them lets HideMismatchedEntries apply style filtering to added items too. A null
        /// dictionary is ignored.
        /// </summary>
        private void InsertMenu(Dictionary<ToolStripItem, List<Data.Base.MenuItemEntry>> menus)
        {
            ToolStripMenuItem foundmenu = null;
            // Null means there is nothing to insert.
            if (menus == null)
                return;
            foreach (var menu in menus)
            {
                // search given menu first
                foreach (ToolStripMenuItem mi in this.MainMenuStrip.Items)
                {
                    // Each top-level menu is searched with its whole subtree, so the target can be
                    // a nested submenu as well as a top-level one.
                    foundmenu = FindMenu(mi, menu.Key.Name);
                    if (foundmenu != null)
                        break;
                }
                // create given menu if not found
                if (foundmenu == null && (!MainMenuStrip.Items.ContainsKey(menu.Key.Name)))
                {
                    // Inserts before the last two top-level items. With 7 items, for example, the
                    // new menu goes to index 5, and the two items that were last keep the final
                    // positions.
                    this.MainMenuStrip.Items.Insert(this.MainMenuStrip.Items.Count - 2, menu.Key);
                    // Looks the new menu up by its key name, which finds the key object just
                    // inserted.
                    foundmenu = MainMenuStrip.Items[menu.Key.Name] as ToolStripMenuItem;
                }
                // add menuitems to menu
                foreach (var mitem in menu.Value)
                {
                    // An index of -1 appends at the end of the drop-down; any other value inserts
                    // at that position and shifts the later items down.
                    if (mitem.index == -1)
                        foundmenu.DropDownItems.Add(mitem.menuitem);
                    else
                        foundmenu.DropDownItems.Insert(mitem.index, mitem.menuitem);
                    // The indexer overwrites an existing entry for the same item, so adding it
                    // again keeps only the latest flags.
                    m_menuentries[mitem.menuitem] = mitem.entry;
                }

            }

        }

        // Menu handling
        private void UpdateMenus(UIForms.TE.Window window)
        {
            // The signature is built from the session and its current data source and handed to
            // the translation window's own update.
            TE.DataSource.DSSignature dssig = new TE.DataSource.DSSignature(Session_, Session_.DS);

            // The tool windows refresh their own states before this form does.
            wndTrm.UpdateMenuStates();
            wndTrn.UpdateMenuStates(dssig, window);
            wndTM.UpdateMenuStates();
            this.UpdateMenuStates(window);
            this.ConnectMenuEvents(window);
            // The active window updates its own items after the frame has set the shared ones.
            if (window != null)
                window.UpdateMenuStates();

            // remove entries not in current program style
            HideMismatchedEntries();
        }

        /// <summary>
        /// Computes Enabled and Available for the frame's own items from the session: open master
        /// database, open data source, licence, task rights and the active window. Each flag that
        /// touches Session_.DS is joined to dsisopen with a short-circuit &amp;&amp;, so nothing
        /// reads DS while no data source is open. It finishes with UpdateWindowStates, which sets
        /// the items driven by the active window.
        /// </summary>
        private void UpdateMenuStates(UIForms.TE.Window window)
        {
            // the states of the various menu items in the frm window are
            // defined here (not in its window class)

            if (m_menuentries == null)
                GenerateMenuEntries();
            // A non-null TEMaster counts as a connected database, independent of whether a data
            // source is open.
            bool dbisopen = Session_.TEMaster != null;
            bool dsisopen = Session_.DS != null;
            // True only when the open data source implements DSDBIF; the database-only items and
            // the cast further down depend on it.
            bool dsisdb = dsisopen && Session_.DS is Data.Base.DSDBIF;
            bool windowisopen = window != null;
            // The licence check runs only when a data source is open; otherwise the flag is false.
            bool fileislicensed = dsisopen && LicenseCheck.ExDSIF.IsDataSourceLicensed(Session_.DS);
            bool trnisopen = dsisopen && windowisopen && window == wndTrn;
            bool termisopen = trnisopen && Session_.TM != null;
            bool hasontologies = trnisopen && Session_.Terminologies.hasAnyTermi;
            TE.DataSource.DSSignature dssig = new TE.DataSource.DSSignature(Session_, Session_.DS);

            // File menu
            this.mnuFileClose.Enabled = dsisopen;
            // Save needs an open data source that can save, has unsaved changes and is licensed.
            // The toolbar Save button below uses the same condition.
            this.mnuFileSave.Enabled = dsisopen && (Session_.DS.CanSave && Session_.DS.HasChanged) && fileislicensed;
            this.mnuFileSaveAs.Enabled = dsisopen && (Session_.DS.CanSave && Session_.DS.CanSaveAs) && fileislicensed;
            // Task is enabled only for a valid task type and an ExtDS application type.
            this.mnuFileTask.Enabled = dsisopen && Session_.TaskRights.TaskType != Data.Base.TaskType.Invalid && Session_.DS.ApplicationType == ApplicationType.ExtDS;
            this.tsbtnSave.Enabled = dsisopen && (Session_.DS.CanSave && Session_.DS.HasChanged) && fileislicensed;
            this.mnuFileProperties.Enabled = dsisopen && Session_.TaskRights.CanReadTranslation;
            // && binds tighter than ||, so the item is enabled for either import rights with an
            // importable source, or read rights with an exportable, licensed source.
            this.mnuFileImportExportFiles.Enabled = dsisopen &&
                (Session_.TaskRights.CanImportFiles && Session_.DS.CanImport
                || (Session_.TaskRights.CanReadTranslation && Session_.DS.CanExport && fileislicensed)
                );
            this.mnuFileStatistics.Enabled = dsisopen && Session_.TaskRights.CanReadTranslation;
            this.mnuFileExportXLS.Enabled = dsisopen && Session_.TaskRights.CanReadTranslation;
            // A chained assignment gives both import items the same value.
            this.mnuFileImportDS.Enabled = this.mnuFileImportXLS.Enabled = dsisopen && Session_.TaskRights.CanImportTranslation;

            this.tsSepFileImportPrint.Enabled = dsisopen;

            // database menu
            this.mnuDatabaseOpen.Enabled = dbisopen;
            this.mnuDatabaseCreate.Enabled = dbisopen;
            // The delete, revisions, backup, restore and admin items need the open data source to
            // be a database, not just a database connection.
            this.mnuDatabaseDelete.Enabled = dsisdb;
            this.mnuDatabaseRevisions.Enabled = dsisdb;
            this.mnuDatabaseBackup.Enabled = dsisdb;
            this.mnuDatabaseRestore.Enabled = dsisdb;
            this.mnuDatabaseAdmin.Enabled = dsisdb;
            // Login and Logout are opposites, so exactly one of them is enabled at a time.
            this.mnuDatabaseLogin.Enabled = !dbisopen;
            this.mnuDatabaseLogout.Enabled = dbisopen;
            this.tsbtnOpenDB.Enabled = dbisopen;

            // tools menu
            mnuToolsUserAdministration.Enabled = dbisopen;

            // view menu
            this.mnuViewTextFilter.Enabled = dsisopen && windowisopen && window.CanFilter;
            // These view items depend only on an open data source.
            this.mnuViewExpandCell.Enabled = dsisopen;
            this.mnuViewMessages.Enabled = dsisopen;
            this.mnuViewAutoTranslation.Enabled = dsisopen;
            this.mnuViewContextContent.Enabled = dsisopen && Session_.DS.SupportsContextInformation;
            // Available false keeps the item out of the menu whatever its Enabled value is.
            this.mnuViewContextContent.Available = false;
            this.mnuViewRevisionContext.Enabled = dsisopen && dsisdb;

            this.mnuViewTerminologyContextWindow.Enabled = dsisopen && Session_.TaskRights.CanReadTerminology && Session_.TaskRights.CanReadTranslation;
            this.mnuViewTranslationMemoryContext.Enabled = dsisopen && Session_.TaskRights.CanReadTranslationMemory && Session_.TaskRights.CanReadTranslation;
            this.mnuViewCompressionInfo.Available = dsisdb;
            // The short-circuit on dsisdb comes before the cast, so the cast runs only when DS
            // implements DSDBIF. A database with no ReferenceCulture leaves the item visible but
            // disabled.
            this.mnuViewCompressionInfo.Enabled = dsisopen && dsisdb &&
              ((Data.Base.DSDBIF)Session_.DS).ReferenceCulture != null;
            this.mnuViewContextLinks.Enabled = dsisopen;

            // Each layout button needs read rights for every pane its layout shows: translation,
            // plus terminology, translation memory, or both.
            this.tsbtnLayoutTransDetailTermTM.Enabled = dsisopen
              && Session_.TaskRights.CanReadTranslation
              && Session_.TaskRights.CanReadTerminology
              && Session_.TaskRights.CanReadTranslationMemory;
            this.tsbtnLayoutTransTerm.Enabled = dsisopen
              && Session_.TaskRights.CanReadTranslation
              && Session_.TaskRights.CanReadTerminology;
            this.tsbtnLayoutTransTermTM.Enabled = dsisopen
              && Session_.TaskRights.CanReadTranslation
              && Session_.TaskRights.CanReadTerminology
              && Session_.TaskRights.CanReadTranslationMemory;
            this.tsbtnLayoutTransTM.Enabled = dsisopen
                  && Session_.TaskRights.CanReadTranslation
           && Session_.TaskRights.CanReadTranslationMemory;

            // The window-driven states are set last and overwrite nothing set above, because they
            // touch different items.
            this.UpdateWindowStates(window);
        }

        /// <summary>
        /// Sets the Edit, Print and Filter states from the capabilities the active window reports.
        /// With no window, every flag below is false, so all these items are disabled. Chained
        /// assignments give each menu item and its toolbar button the same state.
        /// </summary>
        private void UpdateWindowStates(UIForms.TE.Window window)
        {
            // the state of menus is set from the current window (rather than the menu windows)
            bool haswindow = window != null;
            // haswindow guards each capability read, so a null window is never dereferenced.
            bool canCopy = window != null && window.CanCopy;
            bool canCut = haswindow && window.CanCut;
            bool canPaste = haswindow && window.CanPaste;
            bool canDelete = haswindow && window.CanDelete;
            bool isFilterable = haswindow && window.CanFilter;
            bool isSearchable = haswindow && window.CanSearch;
            bool canUndo = haswindow && window.CanUndo;
            bool canRedo = haswindow && window.CanRedo;
            bool isPrintable = haswindow && window.CanPrint;

            // Edit menu
            this.mnuEditCopy.Enabled = this.tsbtnCopy.Enabled = canCopy;
            // Each menu item and its toolbar twin always get the same value, so they cannot
            // disagree.
            this.mnuEditCut.Enabled = this.tsbtnCut.Enabled = canCut;
            this.mnuEditDelete.Enabled = this.tsbtnDelete.Enabled = canDelete;
            this.mnuEditPaste.Enabled = this.tsbtnPaste.Enabled = canPaste;
            this.mnuEditRedo.Enabled = this.tsbtnRedo.Enabled = canRedo;
            this.mnuEditUndo.Enabled = this.tsbtnUndo.Enabled = canUndo;

            // Search, Search-and-Replace and the toolbar button all follow the single isSearchable
            // flag.
            this.tsbtnSearchReplace.Enabled = this.mnuEditSearchReplace.Enabled = this.mnuEditReplace.Enabled = isSearchable;
            // When the window is searchable and the TM window is activated, the captions switch to
            // the TM texts; otherwise the standard texts are used. The texts are fetched by key
            // through ExLngTxts.
            this.tsbtnSearchReplace.Text = this.mnuEditSearchReplace.Text = ExLngTxts.ExlngDefTxt(isSearchable && wndTM.IsActivated ? "frmMain.mnuEditSearchTM" : "frmMain.mnuEditSearchReplace");
            this.mnuEditReplace.Text = ExLngTxts.ExlngDefTxt(isSearchable && wndTM.IsActivated ? "frmMain.mnuEditReplaceTM" : "frmMain.mnuEditReplace");

            // File menu
            this.mnuFilePrint.Enabled = isPrintable;
            this.mnuFilePrintPreview.Enabled = isPrintable;

            // View menu
            this.mnuViewApplyTextFilter.Enabled = isFilterable;
            this.tsbtnApplyFilter.Enabled = isFilterable;
            // isFilterable comes first, so FilterCount is read only when a window exists. Remove
            // Filter stays disabled until at least one filter is set.
            this.mnuViewRemoveFilter.Enabled = isFilterable && window.FilterCount != 0;
            this.tsbtnRemoveFilter.Enabled = isFilterable && window.FilterCount != 0;
        }


        /// <summary>
        /// Binds the handlers for items that do not depend on the active window. Each call adds
        /// another subscription with +=, so a second call would make every click run its handler
        /// twice.
        /// </summary>
        private void ConnectMenuEvents()
        {
            // Menu handling
            this.mnuFileOpen.Click += this.HandleClickFileOpen;
            this.mnuFileClose.Click += this.HandleClickFileClose;
            this.mnuFileSave.Click += this.HandleClickFileSave;
            this.mnuFileSaveAs.Click += this.HandleClickFileSaveAs;
            this.mnuFileImportExportFiles.Click += this.HandleClickFileImportExportFiles;
            this.mnuFileExportXLS.Click += this.HandleClickFileExportXLS;
            this.mnuFileImportXLS.Click += this.HandleClickFileImportXLS;
            this.mnuFileImportDS.Click += this.HandleClickFileImportDS;
            this.mnuFileStatistics.Click += this.HandleClickFileStatistics;
            this.mnuFileProperties.Click += this.HandleClickFileProperties;
            this.mnuFileExit.Click += this.HandleClickFileExit;
            this.mnuDatabaseCreate.Click += this.HandleClickDatabaseCreate;
            this.mnuDatabaseOpen.Click += this.hcTrnOpen;
            this.mnuDatabaseDelete.Click += this.HandleClickDatabaseDelete;
            this.mnuDatabaseRevisions.Click += this.HandleClickDatabaseRevisions;
            this.mnuDatabaseBackup.Click += this.HandleClickDatabaseBackup;
            this.mnuDatabaseRestore.Click += this.HandleClickDatabaseRestore;
            this.mnuDatabaseAdmin.Click += this.HandleClickDatabaseAdmin;
            this.mnuDatabaseLogin.Click += this.HandleClickDatabaseLogin;
            this.mnuDatabaseLogout.Click += this.HandleClickDatabaseLogout;
            this.mnuViewTerminologyContextWindow.Click += this.HandleClickViewTerminologyContextWindow;
            this.mnuViewTranslationMemoryContext.Click += this.HandleClickViewTranslationMemoryContext;
            this.mnuViewCompressionInfo.Click += this.HandleClickViewCompressionInfo;
            this.mnuViewAutoTranslation.Click += this.HandleClickViewAutoTranslation;
            this.mnuViewExpandCell.Click += this.HandleClickViewExpandCell;
            this.mnuViewMessages.Click += this.HandleClickViewMessages;
            this.mnuViewContextContent.Click += this.HandleClickViewContent;
            this.mnuViewContextLinks.Click += this.HandleClickViewContextLinks;
            this.mnuViewRevisionContext.Click += this.HandleClickViewRevisionContext;
            this.mnuToolsOptions.Click += this.HandleClickToolsOptions;
            this.mnuToolsUserAdministration.Click += this.HandleClickToolsUserAdministration;
            this.mnuHelpAbout.Click += this.HandleClickHelpAbout;
            this.mnuHelpUpdateCheck.Click += this.HandleClickHelpUpdateCheck;
            this.mnuHelpContents.Click += this.HandleClickHelpContents;
            this.mnuHelpDictInstall.Click += this.HandleClickDictInstall;
          // The toolbar Open, Open-database and Save buttons share their handlers with the
          // matching menu items.
          this.tsbtnOpen.Click += this.HandleClickFileOpen;
            this.tsbtnOpenDB.Click += this.hcTrnOpen;
            this.tsbtnSave.Click += this.HandleClickFileSave;

            // Each layout button maps to a numbered layout handler; the numbers do not follow the
            // button order.
            this.tsbtnLayoutTransTermTM.Click += this.HandleClickViewLayout1;
            this.tsbtnLayoutTransDetailTermTM.Click += this.HandleClickViewLayout2;
            this.tsbtnLayoutTransTM.Click += this.HandleClickViewLayout3;
            this.tsbtnLayoutTransTerm.Click += this.HandleClickViewLayout4;
        }

        /// <summary>
        /// Rebinds the items whose action belongs to the active window. The old bindings listed in
        /// m_mnuevtdict are detached first, then the new window's handlers are attached and
        /// recorded. Each pair is recorded so the next call can remove exactly those delegates;
        /// without this, clicks would still reach windows that are no longer active.
        /// </summary>
        private void ConnectMenuEvents(UIForms.TE.Window window)
        {
            // main handling
            this.dockPanelMain.ActiveContentChanged -= this.handleActivated;
            // Removing before adding keeps exactly one subscription however often this runs, since
            // removing a handler that was never added does nothing.
            this.dockPanelMain.ActiveContentChanged += this.handleActivated;

            // forcefully uncouple search grid (might be used from TM too)
            if (window == null)
            {
                // With no active window, the search dialog is detached from any grid it was bound
                // to.
                this.dlgSearch.Grid = null;
            }


            // With no window, there is nothing to bind, and the recorded handlers are left as they
            // are.
            if (window == null)
                return;

            // Clearing is also needed because Dictionary.Add throws on a key that is already
            // present.
            if (m_mnuevtdict.Count != 0)
            {
                foreach (var item in m_mnuevtdict.Keys)
                {
                    item.Click -= m_mnuevtdict[item];
                }
                m_mnuevtdict.Clear();
            }
            // main will do handling
            this.mnuFilePrint.Click += window.Print;
            // Each item maps to one delegate, and the same delegate is removed from that item
            // later.
            this.m_mnuevtdict.Add(this.mnuFilePrint, window.Print);
            this.mnuFilePrintPreview.Click += window.PrintPreview;
            this.m_mnuevtdict.Add(this.mnuFilePrintPreview, window.PrintPreview);
            this.mnuEditUndo.Click += window.Undo;
            this.tsbtnUndo.Click += window.Undo;
            this.m_mnuevtdict.Add(this.mnuEditUndo, window.Undo);
            this.m_mnuevtdict.Add(this.tsbtnUndo, window.Undo);
            this.mnuEditRedo.Click += window.Redo;
            this.tsbtnRedo.Click += window.Redo;
            this.m_mnuevtdict.Add(this.mnuEditRedo, window.Redo);
            this.m_mnuevtdict.Add(this.tsbtnRedo, window.Redo);
            // genual with focus handling for cut,copy,paste
            EventHandler doCut = (sender, e) => { if (window.HasInputFocus) window.Cut(); else TEHelpers.CutFromControl(TEHelpers.GetActiveControl(this)); };
            this.mnuEditCut.Click += doCut;
            this.tsbtnCut.Click += doCut;
            this.m_mnuevtdict.Add(this.mnuEditCut, doCut);
            this.m_mnuevtdict.Add(this.tsbtnCut, doCut);
            EventHandler doCopy = (sender, e) => { if (window.HasInputFocus) window.Copy(); else TEHelpers.CopyFromControl(TEHelpers.GetActiveControl(this)); };
            this.mnuEditCopy.Click += doCopy;
            this.tsbtnCopy.Click += doCopy;
            this.m_mnuevtdict.Add(this.mnuEditCopy, doCopy);
            this.m_mnuevtdict.Add(this.tsbtnCopy, doCopy);
            EventHandler doPaste = (sender, e) => { if (window.HasInputFocus) window.Paste(); else TEHelpers.PasteToControl(TEHelpers.GetActiveControl(this)); };
            this.mnuEditPaste.Click += doPaste;
            this.tsbtnPaste.Click += doPaste;
            this.m_mnuevtdict.Add(this.mnuEditPaste, doPaste);
            this.m_mnuevtdict.Add(this.tsbtnPaste, doPaste);
            EventHandler doClear = (sender, e) => { if (window.HasInputFocus) window.Delete(); else TEHelpers.ClearControl(TEHelpers.GetActiveControl(this)); };
            this.mnuEditDelete.Click += doClear;
            this.tsbtnDelete.Click += doClear;
            this.m_mnuevtdict.Add(this.mnuEditDelete, doClear);
            this.m_mnuevtdict.Add(this.tsbtnDelete, doClear);
            this.mnuEditSearchReplace.Click += this.HandleSearchRequest;
            this.mnuEditReplace.Click += this.HandleReplaceRequest;
            this.tsbtnSearchReplace.Click += this.HandleSearchRequest;
            // The form's own search handlers are recorded too, so they are removed and added again
            // on each rebind rather than piling up.
            this.m_mnuevtdict.Add(this.mnuEditSearchReplace, this.HandleSearchRequest);
            this.m_mnuevtdict.Add(this.mnuEditReplace, this.HandleReplaceRequest);
            this.m_mnuevtdict.Add(this.tsbtnSearchReplace, this.HandleSearchRequest);

            // Filter actions go straight to the window's own methods, through both the menu and
            // the toolbar.
            this.mnuViewApplyTextFilter.Click += window.Filter;
            this.tsbtnApplyFilter.Click += window.Filter;
            this.m_mnuevtdict.Add(this.mnuViewApplyTextFilter, window.Filter);
            this.m_mnuevtdict.Add(this.tsbtnApplyFilter, window.Filter);
            this.mnuViewRemoveFilter.Click += window.RemoveFilter;
            this.tsbtnRemoveFilter.Click += window.RemoveFilter;
            this.m_mnuevtdict.Add(this.mnuViewRemoveFilter, window.RemoveFilter);
            this.m_mnuevtdict.Add(this.tsbtnRemoveFilter, window.RemoveFilter);
        }


        // window handling
        private void handleActivated(object o, System.EventArgs e)
        {
            // Nothing to do when the active window has not changed.
            if (this.wndActive == lastActiveWindow)
                return;     // might relax constraint

            // Rebinding matters only while the search dialog is shown; a hidden dialog is bound
            // when it is next opened.
            if (!dlgSearch.Visible)   // search dlg was hidden or not yet visible
                return;

            // the search dlg is visible (and we want to force an update of the search grid)
            if (wndActive is WinTrnTMBase)
            {
                // Windows derived from WinTrnTMBase supply their own grid to the visible dialog.
                this.wndActive.setSearchGrid(this.dlgSearch);
            }
            else
            {
                // Other windows have no grid, so the dialog is detached from the previous one.
                this.dlgSearch.Grid = null;
            }
        }

        /// <summary>
        /// Switches the dialog to replace mode and seeds its text from the active window. Only the
        /// translation window opens the dialog here; other windows take over the replace
        /// themselves.
        /// </summary>
        private void HandleReplaceRequest(object sender, System.EventArgs e)
        {
            this.dlgSearch.ActivateRep();
            // The text is seeded before the early returns, so every active window fills the
            // dialog, even one that then handles the replace itself.
            this.wndActive.SetSearchText(this.dlgSearch);   // start string from window/TM
            if (this.wndActive != this.wndTrn)    // regular window will handle replace
                return;

            // An already visible dialog keeps its current grid binding; handleActivated keeps that
            // binding up to date.
            if (this.dlgSearch.Visible)
                return;
            this.wndActive.setSearchGrid(this.dlgSearch);
            this.dlgSearch.Show();                // Show search dialog as non-modal
        }
        /// <summary>
        /// Switches the dialog to find mode and seeds its text, then binds and shows it for windows
        /// derived from WinTrnTMBase. Unlike replace, the TM window opens the dialog here too.
        /// </summary>
        private void HandleSearchRequest(object sender, System.EventArgs e)
        {
            this.dlgSearch.ActivateFnd();
            this.wndActive.SetSearchText(this.dlgSearch);   // start string from window/TM
            // Windows not derived from WinTrnTMBase only receive the search text.
            if (!(this.wndActive is WinTrnTMBase))
                return;
            // The dialog is shown non-modal, so a second request while it is visible changes only
            // its mode and text.
            if (this.dlgSearch.Visible)
                return;
            this.wndActive.setSearchGrid(this.dlgSearch);
            this.dlgSearch.Show();                // Show search dialog as non-modal
        }
        // Search event handling (Show, Exit, Search:?)
        private void HandleDlgsearchSearchStateChanged(Object sender, Telvinia.TE.Components.Search.SearchEventArgs args)
        {
            // Forwards dialog state changes to the active window and ignores Close. Only the
            // translation window and the TM window receive the forwarded events, and each through
            // a handler of its own.
            if (args.Action == TE.Components.Search.SearchAction.Close)
                return;
            if (this.wndActive == this.wndTrn)
                this.wndTrn.HandleDlgsearchSearchStateChanged(sender, args);
            if (this.wndActive == this.wndTM)
                this.wndTM.HandleSearchRequest(sender, args);
        }

    }
}
