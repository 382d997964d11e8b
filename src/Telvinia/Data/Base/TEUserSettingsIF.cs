/*
 * Defines per-user settings. They cover the UI language and input options, window placement and
 * row height, and highlight color and percentage. They also cover spell-check paths, autosave and
 * backups, the server list and last selections, search and replace histories, and a docking layout
 * in a MemoryStream. The rest are API key strings named for Google and DeepL, threading options,
 * and defaults for term matching, auto filters and similarity filters. Save is the only method.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    public interface TEUserSettingsIF
    {
        CultureInfo UILanguage { get; set; }
        bool EnableRTLInput { get; set; }
        bool AutoRowHeight { get; set; }
        /// <summary>
        /// HighlightColor works together with HighlightPercent and ActivateTargetHighlight.
        /// </summary>
        Color HighlightColor { get; set; }
        bool ShowCompressedNumbers { get; set; }
        bool CheckForUpdates { get; set; }
        bool WindowMaximized { get; set; }
        bool ActivateIME { get; set; }
        bool ActivateSpellCheck { get; set; }
        bool ValidateLanguages { get; set; }
        int RowHeightLines { get; set; }
        bool ActivateTargetHighlight { get; set; }
        string SpellCheckUserDictionaryPath { get; set; }
        int AutosaveInterval { get; set; }
        string SpellCheckDictionaryPath { get; set; }
        string tsWinCCFlexLocation { get; set; }
        string tsLayoutLocation { get; set; }
        string tsQSFilterLocation { get; set; }
        string tsFileEditLocation { get; set; }
        string LastDirectory { get; set; }
        /// <summary>
        /// WindowLocation and WindowSize use System.Drawing Point and Size, and WindowMaximized is
        /// stored separately.
        /// </summary>
        Point WindowLocation { get; set; }
        Size WindowSize { get; set; }
        string PGDumpPath { get; set; }
        string LastBackupDirectory { get; set; }
        int HighlightPercent { get; set; }
        bool BackupFiles { get; set; }
        bool CloseOnExitButton { get; set; }
        /// <summary>
        /// This uses the same BackupFileFormat type that DSIF.CopyFonts and
        /// DSFileIF.SaveTranslations take.
        /// </summary>
        BackupFileFormat BackupFilesFormat { get; set; }
        /// <summary>
        /// Servers maps a string to a string, and LastSelectedServer is kept next to it.
        /// </summary>
        Dictionary<string, string> Servers { get; set; }
        string LastSelectedServer { get; set; }
        string LastSelectedUsername { get; set; }
        string GoogleAPIkey { get; set; }
        string DeeplAPIkey { get; set; }
        List<string> SearchHistory { get; set; }
        List<string> ReplaceHistory { get; set; }
        /// <summary>
        /// The docking layout is held as a MemoryStream rather than a string.
        /// </summary>
        MemoryStream DockingLayout { get; set; }
        string TermMatchOption { get; set; }
        bool TermMatchEdit { get; set; }
        bool EditDynFilter { get; set; }
        bool AddAutoFilterBase { get; set; }
        /// <summary>
        /// AddAutoFilterNonExt is get-only, unlike AddAutoFilterBase next to it.
        /// </summary>
        bool AddAutoFilterNonExt { get; }
        /// <summary>
        /// UseMultiThreading is a switch, and ThreadCount and ThreadChunkCount are int settings
        /// next to it.
        /// </summary>
        bool UseMultiThreading { get; set; }
        int ThreadCount { get; set; }
        int ThreadChunkCount { get; set; }
        string AutoRevision { get; set; }
        /// <summary>
        /// AutoRevParsed is a read-only int that goes with the settable string AutoRevision.
        /// </summary>
        int AutoRevParsed { get; }
        string SimilarityFilterSettings { get; set; }
        string SimilarityFilterCheckBoxLanguageDefaultValue { get; set; }
        string SimilarityFilterDefaultStringValue { get; set; }
        string SimilarityFilterStringValueOrCheckBoxDefault { get; set; }
        string AutoCompletionEnabled { get; set; }
        bool AutoInvalidateTermi { get; set; }
        void Save();
    }
}
