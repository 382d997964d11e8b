using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Telvinia.UIForms.TE {
    public abstract class Window : DockContent, SubjObserverIF {
        private List<IObserver> observers_ { get; } = new List<IObserver>();
        protected Dictionary<string, bool> UserSettingsChanged { get; private set; } = new Dictionary<string, bool>();

        public Window() : base() {
        }

        public Window(SessionIF session, string name) : base() {
            Width = 1000;
            Height = 1000;
            Session_ = session;
            Name = name;

            DockHandler.GetPersistStringCallback = () => Name;

            (UserSet as TEUserSettings).PropertyChanged += UserSettings_PropertyChanged;

            //This section contains all settings which require further actions when they are changed by the user
            //for instance only refreshing spellcheck instance after the language has changed
            //the property is set to true in UserSettings_PropertyChanged if it was changed. Set it to false before saving
            UserSettingsChanged.Add("DynamicFiltering", false);
            UserSettingsChanged.Add("ActivateSpellCheck", false);
            UserSettingsChanged.Add("ActivateTargetHighlight", false);
            UserSettingsChanged.Add("AutoRowHeight", false);
            UserSettingsChanged.Add("AutosaveInterval", false);
            UserSettingsChanged.Add("BackupFiles", false);
            UserSettingsChanged.Add("BackupFilesFormat", false);
            UserSettingsChanged.Add("CheckForUpdates", false);
            UserSettingsChanged.Add("EnableRTLInput", false);
            UserSettingsChanged.Add("HighlightColor", false);
            UserSettingsChanged.Add("HighlightPercent", false);
            UserSettingsChanged.Add("LastBackupDirectory", false);
            UserSettingsChanged.Add("LastDirectory", false);
            UserSettingsChanged.Add("LastSelectedServer", false);
            UserSettingsChanged.Add("LastSelectedUsername", false);
            UserSettingsChanged.Add("PGDumpPath", false);
            UserSettingsChanged.Add("ReplaceHistory", false);
            UserSettingsChanged.Add("RowHeightLines", false);
            UserSettingsChanged.Add("SearchHistory", false);
            UserSettingsChanged.Add("Servers", false);
            UserSettingsChanged.Add("ShowCompressedNumbers", false);
            UserSettingsChanged.Add("SpellCheckDictionaryPath", false);
            UserSettingsChanged.Add("SpellCheckUserDictionaryPath", false);
            UserSettingsChanged.Add("tsFileEditLocation", false);
            UserSettingsChanged.Add("tsLayoutLocation", false);
            UserSettingsChanged.Add("tsQSFilterLocation", false);
            UserSettingsChanged.Add("tsWinCCFlexLocation", false);
            UserSettingsChanged.Add("UILanguage", false);
            UserSettingsChanged.Add("ValidateLanguages", false);
            UserSettingsChanged.Add("WindowLocation", false);
            UserSettingsChanged.Add("WindowMaximized", false);
            UserSettingsChanged.Add("WindowSize", false);
        }
        protected override void Dispose(bool disposing) {
            if (disposing) {
                var userSettings = Session_?.UserSettings as TEUserSettings;
                if (userSettings != null) {
                    userSettings.PropertyChanged -= UserSettings_PropertyChanged;
                }
            }
            base.Dispose(disposing);
        }
        protected void ClearUserSettingsChangedStatus() {
            foreach (string key in new List<string>(UserSettingsChanged.Keys)) {
                UserSettingsChanged[key] = false;
            }
        }
        private void UserSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "UILanguage") {
                UpdateLanguage();
            }
            UserSettingsChanged[e.PropertyName] = true;
        }

        public virtual bool HasInputFocus {
            get {
                return TEHelpers.GetActiveControl(this).Focused;
            }
        }

        protected abstract void UpdateLanguage();

        public abstract bool CanActivate { get; }

        protected bool IsDocked() {
            return !IsUndocked();
        }
        protected bool IsUndocked() {
            return (DockState == DockState.Hidden || DockState == DockState.Unknown);
        }
        protected bool noDockPanel() {
            return this.DockPanel == null;
        }
        public CulPair EffCuls => DS_.EffCuls;
        public Cul SrcCul => EffCuls.Src;
        public Cul TgtCul => EffCuls.Tgt;

        public SessionIF Session_ { get; protected set; }

        //readonly Properties
        public TermiCollIF Trms {
            get {
                return Session_?.Terminologies;
            }
        }
        public TerminologyIF TermiSel {
            get {
                return Trms?.Selected;
            }
        }
        public TCIF TC {
            get {
                return TermiSel?.TC;
            }
        }
        public bool hasTrm {
            get {
                return TermiSel != null;
            }
        }
        public bool hasTrms {
            get {
                return Trms != null;
            }
        }
        public bool hasSelTC {
            get {
                return TC != null;
            }
        }
        public bool hasAnyTermi {
            get {
                return Trms != null && Trms.hasAnyTermi;
            }
        }
        public TranslationMemoryIF TM {
            get {
                return Session_.TM;
            }
        }
        public DataRowCacheTrn ChcTrn_ {
            get {
                return Session_.CacheTrn;
            }
        }
        public DataRowCacheTM ChcTM_ {
            get {
                return Session_.CacheTM;
            }
        }
        public TaskRights Rights {
            get {
                return Session_.TaskRights;
            }
        }
        public DSIF DS_ {
            get {
                return Session_?.DS;
            }
        }
        public ProjectIF Pro {
            get {
                return Session_?.Prj;
            }
        }
        public DSDBIF DB_ {
            get {
                return Session_?.DS as DSDBIF;
            }
        }
        public bool isDB {
            get {
                return DS_ is DSDBIF;
            }
        }
        public HistIF History {
            get {
                return DS_.History;
            }
        }
        public bool hasDS {
            get {
                return DS_ != null;
            }
        }
        public bool hasTM {
            get {
                return TM != null;
            }
        }
        public IniObject Ini_ {
            get {
                return DS_?.IniObject;
            }
        }
        public TEUserSettingsIF UserSet {
            get {
                return Session_.UserSettings;
            }
        }


        // <summary>
        // Gets a value indicating that the editor supports undo operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanUndo {
            get {
                return SupportsContext(ContextTypes.Undo);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports redo operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanRedo {
            get {
                return SupportsContext(ContextTypes.Redo);
            }
        }

        public virtual bool CanCut {
            get {
                return SupportsContext(ContextTypes.Cut);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports copy operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanCopy {
            get {
                return SupportsContext(ContextTypes.Copy);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports paste operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanPaste {
            get {
                return SupportsContext(ContextTypes.Paste);
            }
        }

        public virtual bool CanDelete {
            get {
                return SupportsContext(ContextTypes.Delete);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports filter operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanFilter {
            get {
                return SupportsContext(ContextTypes.Filter);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports print operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanPrint {
            get {
                return SupportsContext(ContextTypes.Print);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports replace operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanReplace {
            get {
                return SupportsContext(ContextTypes.Replace);
            }
        }

        // <summary>
        // Gets a value indicating that the editor supports search operation.
        // For the list of supported context types in editor windows please see
        // Window Class.
        // </summary>
        public virtual bool CanSearch {
            get {
                return SupportsContext(ContextTypes.Search);
            }
        }

        // <summary>
        // Gets the context types supported by that editor
        // </summary>
        public abstract ContextTypes ContextTypes { get; }

        // <summary>
        // Gets the number of records in the active document
        // </summary>
        public virtual int RecordCount {
            get {
                return 0;
            }
        }

        // <summary>
        // Gets the total number of records in the active document
        // Depending on the type of editor, the total number of records is greater when a filter is applied
        // </summary>
        public virtual int TotalRecords {
            get {
                return 0;
            }
        }

        // <summary>
        // Gets the number of filters in the active document
        // </summary>
        public virtual int FilterCount {
            get {
                return 0;
            }
        }

        //Window interface implementation

        // <summary>
        // Provide menus to be used in main form menu structure
        // </summary>
        public virtual Dictionary<ToolStripItem, List<MenuItemEntry>> GetMenu() {
            return null;
        }

        // <summary>
        // Method to provide toolstrip to be inserted into a common toolbar
        // Won't be displayed in the Window itself, has to added to the toolbar manually by the window
        // </summary>
        public virtual List<ToolStrip> GetToolStripMenus() {
            return new List<ToolStrip>();
        }

        // <summary>
        // Method to provide the menu update mechanism with changes
        // </summary>
        public virtual void UpdateMenuStates(DSSignature dss, Window w) {
            return;
        }

        // <summary>
        // Method to provide the window with an order to update menus
        // </summary>
        public virtual void UpdateMenuStates() {
        }

        // <summary>
        // Method that defines what a window shall do when a Cut is called;
        // </summary>
        public virtual void Cut() {
        }

        // <summary>
        // Event handler for menu Cut
        // </summary>
        public void Cut(object o, EventArgs e) {
            Cut();
        }

        // <summary>
        // Method that defines what a window shall do when a Copy is called;
        // </summary>
        public virtual void Copy() {
        }

        // <summary>
        // Event handler for menu Copy
        // </summary>
        public void Copy(object o, EventArgs e) {
            Copy();
        }

        // <summary>
        // Method that defines what a window shall do when a Paste is called;
        // </summary>
        public virtual void Paste() {
        }

        // <summary>
        // Event handler for menu Paste
        // </summary>
        public void Paste(object o, EventArgs e) {
            Paste();
        }

        // <summary>
        // Method that defines what a window shall do when a Delete is called;
        // </summary>
        public virtual void Delete() {
        }

        // <summary>
        // Event handler for menu Delete
        // </summary>
        public void Delete(object o, EventArgs e) {
            Delete();
        }

        // <summary>
        // Method that defines what a window shall do when a Undo is called;
        // </summary>
        public virtual void Undo() {
        }

        // <summary>
        // Event handler for menu Undo
        // </summary>
        public void Undo(object o, EventArgs e) {
            Undo();
        }

        // <summary>
        // Method that defines what a window shall do when a Redo is called;
        // </summary>
        public virtual void Redo() {
        }

        // <summary>
        // Event handler for menu Redo
        // </summary>
        public void Redo(object o, EventArgs e) {
            Redo();
        }

        // <summary>
        // Method provided to handle a search in all records
        // </summary>
        public virtual void SetSearchText(frmSearch d) {
        }

        // <summary>
        // Method provided to handle a search in all cells
        // </summary>
        public virtual void setSearchGrid(frmSearch d) {
        }

        // <summary>
        // Method that defines what a window shall do when a Filter is called;
        // </summary>
        public virtual void Filter() {
        }

        // <summary>
        // Event handler for menu Filter
        // </summary>
        public void Filter(object o, EventArgs e) {
            Filter();
        }

        // <summary>
        // Method that defines what a window shall do when a Remove Filter is called;
        // </summary>
        public virtual void RemoveFilter() {
        }

        // <summary>
        // Event handler for menu RemoveFilter
        // </summary>
        public void RemoveFilter(object o, EventArgs e) {
            RemoveFilter();
        }

        // <summary>
        // Method that defines what a window shall do when a Print is called;
        // </summary>
        public virtual void Print() {
        }

        // <summary>
        // Event handler for menu Print
        // </summary>
        public void Print(object o, EventArgs e) {
            Print();
        }

        // <summary>
        // Method that defines what a window shall do when a Print Preview is called;
        // </summary>
        public virtual void PrintPreview() {
        }

        // <summary>
        // Event handler for menu Print Preview
        // </summary>
        public void PrintPreview(object o, EventArgs e) {
            PrintPreview();
        }

        public virtual ExpandControl GetExpandControl() {
            return null;
        }
        public abstract void Update(string name, WindowInfo info, params object[] data);

        public void AddObs(IObserver observer) {
            observers_.Add(observer);
        }

        public void Remove(IObserver observer) {
            observers_.Remove(observer);
        }

        public void Notify(WindowInfo info, params object[] data) {
            foreach (var observer in observers_) observer.Update(Name, info, data);
        }

        // <summary>
        // Method to check if chosen context type is supported by specific editor window
        // </summary>
        public bool SupportsContext(ContextTypes type) {
            return (ContextTypes & type) == type;
        }
    }
}
