/*
 * Holds the name of each user setting as a string constant, so code can refer to a setting by a
 * compile-time name instead of a literal. Each value is the same text as the matching
 * TEUserSettings property name. That name is the key for the ApplicationSettingsBase indexer, and
 * TEUserSettingsProvider writes it as the name attribute of each setting element in the settings
 * file.
 */
namespace Telvinia.TE.ApplicationSettings
{
    /// <summary>
    /// Has only const members, so it needs no instance and holds no state.
    /// </summary>
    public class SettingNames
    {
		/// <summary>
		/// If a value here changes without the TEUserSettings property of the same name, the two
		/// disagree, and indexer lookups with this constant no longer reach the stored setting.
		/// </summary>
		public const string UILanguage = "UILanguage";
		public const string EnableRTLInput = "EnableRTLInput";
		public const string AutoRowHeight = "AutoRowHeight";
		public const string HighlightColor = "HighlightColor";
		public const string ShowCompressedNumbers = "ShowCompressedNumbers";
		public const string CheckForUpdates = "CheckForUpdates";
		public const string WindowMaximized = "WindowMaximized";
		public const string DynamicFiltering = "DynamicFiltering";
		public const string ActivateIME = "ActivateIME";
		public const string ActivateSpellCheck = "ActivateSpellCheck";
		public const string ValidateLanguages = "ValidateLanguages";
		public const string RowHeightLines = "RowHeightLines";
		public const string ActivateTargetHighlight = "ActivateTargetHighlight";
		public const string SpellCheckUserDictionaryPath = "SpellCheckUserDictionaryPath";
		public const string AutosaveInterval = "AutosaveInterval";
		public const string SpellCheckDictionaryPath = "SpellCheckDictionaryPath";
		/// <summary>
		/// The ts-prefixed names keep their lower-case prefix. Values must match the property names
		/// exactly, because the provider's XPath match on the name attribute is case-sensitive.
		/// </summary>
		public const string tsWinCCFlexLocation = "tsWinCCFlexLocation";
		public const string tsLayoutLocation = "tsLayoutLocation";
		public const string tsQSFilterLocation = "tsQSFilterLocation";
		public const string tsFileEditLocation = "tsFileEditLocation";
		public const string LastDirectory = "LastDirectory";
		public const string WindowLocation = "WindowLocation";
		public const string WindowSize = "WindowSize";
		public const string PGDumpPath = "PGDumpPath";
		public const string LastBackupDirectory = "LastBackupDirectory";
		public const string HighlightPercent = "HighlightPercent";
		public const string BackupFiles = "BackupFiles";
		public const string BackupFilesFormat = "BackupFilesFormat";
		/// <summary>
		/// Servers, SearchHistory, ReplaceHistory and DockingLayout are stored provider-specific,
		/// as item elements or raw XML rather than as one text value.
		/// </summary>
		public const string Servers = "Servers";
		public const string LastSelectedServer = "LastSelectedServer";
		public const string LastSelectedUsername = "LastSelectedUsername";
		public const string SearchHistory = "SearchHistory";
		public const string ReplaceHistory = "ReplaceHistory";
		public const string DockingLayout = "DockingLayout";
		public const string CloseOnExitButton = "CloseOnExitButton";
		public const string GoogleAPIkey = "GoogleAPIkey";
		public const string DeeplAPIkey = "DeeplAPIkey";
		public const string TermMatchOption = "TermMatchOption";
		public const string AutoRevision = "AutoRevision";
		public const string SimilarityFilterSettings = "SimilarityFilterSettings";
		public const string SimilarityFilterDefaultStringValue = "SimilarityFilterDefaultStringValue";
		public const string SimilarityFilterCheckBoxLanguageDefaultValue = "SimilarityFilterCheckBoxLanguageDefaultValue";
		public const string SimilarityFilterStringValueOrCheckBoxDefault = "SimilarityFilterStringValueOrCheckBoxDefault";
		public const string AutoCompletionEnabled = "AutoCompletionEnabled";
		public const string TermMatchEdit = "TermMatchEdit";
		public const string UseMultiThreading = "UseMultiThreading";
		public const string ThreadCount = "ThreadCount";
		public const string ThreadChunkCount = "ThreadChunkCount";
		public const string AutoInvalidateTermi = "AutoInvalidateTermi";

        public const string SEMICOLON_DUMMY = null;
    }
}
//eof namespace    
