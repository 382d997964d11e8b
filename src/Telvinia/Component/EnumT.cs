/*
 * Declares the shared enums, one string constant and the Win32 native imports used across the
 * component: dialog buttons and results, log and error levels, file extensions, host-check
 * outcomes, text-section bit flags and the notification kinds carried by ISubject.Notify. Many
 * enums add alias members that reuse an earlier member's value. Such names compare equal, and .NET
 * does not define which of them ToString prints for that value. When implicit numbering follows an
 * alias, it continues from the alias's value.
 */
using System;

namespace Telvinia.Component
{
    /// <summary>
    /// Only three distinct values exist: forbd 0, allow 1 and force 2. disallow, always, clean and
    /// Multiple are aliases, so a switch cannot hold separate cases for, say, force and clean.
    /// </summary>
    public enum AllowEnum { forbd, allow, force, disallow = forbd, always = force, clean = force, Multiple = allow };
    public enum BitOp { Set, Clear, Toggle };
    public enum DiaIcon { Information = 0, Warning, Question, Inf = Information, Warn = Warning, Ques = Question }
    public static class Const
    {
        public const string MAGIC_BACKUP = "DCCTEBACKUP";
    }
    public enum DiaButtons { AbortRetryIgnore = 0, YesNoCancel, YesNo, OK }
    /// <summary>
    /// Only three values exist: Positiv 0, Negativ2 1 and Cancel2 2. Yes and Ok share 0, and Cancel
    /// and Abort share 2, so a result cannot tell Yes from Ok or Cancel from Abort.
    /// </summary>
    public enum DiaRes { Positiv = 0, Negativ2, Cancel2, Yes = Positiv, Ok = Positiv, Cancel = Cancel2, Abort = Cancel2 }
    /// <summary>
    /// Each single button is its own power of two, and the combinations are bitwise ORs; for
    /// example RetryCancel is 32 | 2 = 34. The type is not marked [Flags], so ToString of an
    /// unnamed combination such as OK | Retry prints the number 33.
    /// </summary>
    public enum EnumCtlBtn
    {
        None = 0, OK = 1, Cancel = 2, Abort = 4, Yes = 8, No = 16, Retry = 32, Skip = 64,
        RetryCancel = Retry | Cancel, RetrySkip = Retry | Skip, OKCancel = OK | Cancel, YesNo = Yes | No
    };
    public enum EnumSort { nil, asc, dsc };
    public enum ErrLvl { NONE, Exception, Fatal, ERR = Exception, err = Exception }
    [Flags]
    public enum ErrorType
    {
        None = 0,
        Info = 1,
        Error = 2,
        Message = 4,
        Critical = 8,
        ERROR_WARNING = 16,
        Information = Info,
    }
    public enum FileEncoding
    {
        ERROR,
        UCS2BigEndian,
        UCS2LittleEndian,
        UTF8,
        Other
    };
    /// <summary>
    /// Every extension has an explicit number from 0 to 35 with no gaps, and NONE sits outside that
    /// range at -1.
    /// </summary>
    public enum FileExtEnum
    {
        NONE = -1,
        tmp = 0, imt = 1, xml = 2, xaml = 3, txt = 4, csv = 5, tecsv = 6, tbx = 7,
        tmx = 8, mdb = 9, xls = 10, xlsx = 11, xlsm = 12, log = 13, nbk = 14, cs = 15,
        csproj = 16, json = 17, yml = 18, tf_ = 19, rdl = 20, par = 21,dtb = 22,ang = 23,
        properties = 24, WinMerge = 25,
        accdb = 26, gz = 27, plc = 28, tebak = 29, tsv = 30, pmLanguage = 31, TE_DBMS = 32,
        TeXml = 33, Portable = 34, XmlDefinition = 35
    };
    public enum HostState
    {
        Unknown,
        Valid,
        Unreachable,
        InvalidURI,
        InvalidPort,
        SocketError,
        SecurityError,
        PostGresError,
        InvalidFQHN,
        VALID = Valid,
        /// <summary>
        /// NOT_EXISTENT is pinned to InvalidFQHN + 1, which is 9. Without it, implicit numbering
        /// would continue from VALID (1) and give it 2, the value of Unreachable. OTHER_ERROR
        /// through WRONG_FORMAT then follow as 10 to 13.
        /// </summary>
        NOT_EXISTENT = InvalidFQHN + 1,
        OTHER_ERROR,
        REFUSED,
        TIMEOUT,
        WRONG_FORMAT
    };
    /// <summary>
    /// Values run in declaration order from NONE 0 to Method 7, so ordering by value places Error
    /// (6) after Verbose (5), not next to Fatal and Exception.
    /// </summary>
    public enum LogLvl { NONE, Fatal, Exception, Warning, Info, Verbose, Error, Method };
    public enum MatchTagTypes
    {
        none,
        otherTag,//e.g. comment or XML declaration
        openingSingleTag, closingSingleTag,
        openingField, closingField,
        openingText, closingText, openingTextList, clostingTextList,
        TIA
    };
    public enum MsgTyp { Warn, Info, Error, Retry, Ask };
    public enum OrdRel : byte
    {
        NONE = 255,
        eq = 0,
        lt = 1,
        gt = 2,
        le = 3,
        ge = 4
    }
    public enum ResultEnum
    {
        UNKNOWN,
        Success,
        ErrorAbort,
        Skip
    }
    /// <summary>
    /// Uninitialized follows the alias No (2) and so gets 3, the only value distinct from NIL, TRU
    /// and FLS.
    /// </summary>
    public enum TriStateEnum { NIL, TRU, FLS, Undefined = NIL, Yes = TRU, No = FLS, Uninitialized };
    /// <summary>
    /// These are bit flags on a 64-bit base. nonTag (0x1E) is txt | num | spc | ws, which is every
    /// single class except tag. NONE is the bit 0x40000000, not zero, so it must be tested as a
    /// bit, and the value 0 has no name.
    /// </summary>
    [Flags]
    public enum TxtSecType : ulong
    {
        tag = 1,
        txt = 2,
        num = 4,
        spc = 8,
        ws = 0x010,
        nonTag = 0x01E,
        otrnum = 0x200,
        NONE = 0x040000000,
        Eow = 0x400,
        Inr = 0x800,
        letter = txt,
        number = num,
        whitespace = ws,
        special = spc,
        normal = nonTag,
        Tag = tag,
        Txt = txt,
        Num = num,
        TRANSLATABLE = txt,
    }
    /// <summary>
    /// SendMessage blocks until the target window's procedure has handled the message. PostMessage
    /// only queues the message and returns whether queuing succeeded.
    /// </summary>
    public static class Win32Helpers
    {
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hwnd, WindowsMessages msg, int wParam, IntPtr lParam);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, WindowsMessages Msg, int wParam, IntPtr lParam);
        /// <summary>
        /// The returned short is negative while the key is down, and its low bit reports the toggle
        /// state of keys such as Caps Lock.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern short GetKeyState(int vKey);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();


    }
    /// <summary>
    /// No member has an explicit value, so each value is its position in the list, and inserting a
    /// member anywhere but the end shifts every later value.
    /// </summary>
    public enum WindowInfo
    {
        TESTthreadfinished,
        TESTthreadprogress,
        TestFilterFinished,
        testdsrowMetainfo,
        TrnMetaChanged,
        DataChanged,
        SessionDatasourceChanging,
        SessionDatasourceChanged,
        TerminologyChanged,
        TerminologyCollChanged,
        TerminologyCollChanging,
        TranslationMemoryChanged,
        DatasourceSettingsChanged,
        GlobalSettingsChanged,
        CloseSession,
        WorkerStart,
        WorkerEnd,
        Exit,
        StopEdit,
        RecordChanged,
        CellChanged,
        ViewChanged,
        RequestCell,
        ResetCell,
        RestoreCell,
        Filtered,
        Sorted,
        WindowFocus,
        DataRequest,
        Invalidate,
        InsertText,
        ReplaceText,
        InfoMessage,
        RowInserted,
        StatusbarEditContextChange,
        ALAssertCellEndEdit, ALAssertCellInsertText, ALAssertCellSetValue, ALAssertDisableGridSelection,
        ALAssertEnableGridSelection, ALAssertGotoTranslation, ActivatedCellChanged, ActiveWindowChanged,
        AppSettingsFieldColor, CONTEXTINFORMATION_CURRENT_CELL_CHANGED, CONTEXTINFORMATION_REF_CHANGED,
        CTXTRANSUPD, CacheCleared, CellSelectChanged, CellSelected, CellchangedTM, Close, CloseViewer,
        ClosingImport, ColumnsChanged, CommitChanges, CultureViewSaved, CulturesChanged, CurrRecordChanged,
        DS_NEW_LOADED, DVRefreshRequest, DataCellChanged, DataColsChanged, DataContentsChanged,
        DataSourceClosed, DataSourceOpened, DbClose, DgvrSelected, DiscardChanges, DisplaySettingsChanged,
        DockStateChanged, DocumentActivated, EDIT_TERM_CHANGE, EReloadTranslations, ExpandActivated,
        ExpandChanged, ExpandedClose, ExpandedHold, FilterIndicatorClear, GridFiltered, GridSorted, Help,
        Imported, ImportedDS, Init, Initialized, Language, LanguageSwitched, MainClose, NewFileAvailable,
        NewSession, OnChangingActiveDoc, OnEndOpeningDataSource, OnStartOpeningDataSource, Open, Options,
        OptionsRtlInputChanged, POST_AUTOTRANS, PREP_AUTOTRANS, PrimaryTerminologyChanged, ProfileDeleted,
        ProfileEdited, QueryActiveCell, QueryActiveRow, RECORD_COUNTS_CHANGED, REFRESH, RTFContentChanged,
        RefreshDataGrids, RefreshFonts, RefreshFontsWorkspace, RevContextSelected, RightsChanged,
        RightsReloaded, RmvMouseObj, SAVINGDATA, Select, ShowWindow, SourceCellSelected, SourceCultureChanged,
        SourceCultureSaved, SubWindowActivated, TFWIDTHSSAVE, TMConnected, TMRestructured, TMTranslate,
        TRANSWND_FILTERS_CHANGED_STATUS, TRANSWND_HTML_WARNING, TRANSWND_SEARCH, TargetCultureSaved,
        TargetSuggestion, TermiDeleted, TermiFinished, TerminologyNew, TerminologyRemove, TerminologySelected,
        TerminologySettingsChanged, TermsContentsChanged, TranslationCursor, TranslationRowUpdated,
        UpdateColumns, UpdateSource, UpdateTranslationRows, UserSettingsChanged, ViewSele, WindowActivated,
        WindowAdd, WindowsDestroyContent, WorkingFinished, substitute
    }
}
