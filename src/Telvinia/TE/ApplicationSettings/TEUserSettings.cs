/*
 * Defines the editor's typed user settings on top of ApplicationSettingsBase. Each property reads
 * and writes the base indexer under its own name, and its attributes give the scope and the
 * default text. Loading and saving go through TEUserSettingsProvider, which keeps each instance's
 * values in an XML group named after the class and the settings key passed to the constructor.
 * Simple types are converted from and to text by the base class through their type converters,
 * while the list, dictionary and stream properties are handled by the provider itself.
 */
namespace Telvinia.TE.ApplicationSettings
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Drawing;
    using System.Globalization;
    using System.IO;

    using Telvinia.Data.Base;

    /// <summary>
    /// The user's settings, one group per settings key (the program style) in the file of <see cref="TEUserSettingsProvider"/>
    /// </summary>
    [SettingsProvider(typeof(TEUserSettingsProvider))]
    public class TEUserSettings : ApplicationSettingsBase, TEUserSettingsIF
    {
        /// <summary>
        /// The settings key separates several instances in one file: each distinct key gets its own
        /// group element, and two instances built with the same key read and write the same values.
        /// </summary>
        public TEUserSettings(string settingsKey) : base(settingsKey)
        {
            // Mono's ApplicationSettingsBase does not hand the key on to the provider
            Context["SettingsKey"] = settingsKey;
            // Reading Servers makes the base class load the values from the provider. Servers has
            // no default, so with no entry in the file it comes back null and is replaced by an
            // empty dictionary that callers can add to directly. The assignment marks the value
            // changed, so the next save writes an empty Servers entry.
            if (Servers == null)
            {
                Servers = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Default texts are converted to the property type by its type converter: here a culture
        /// from en-GB, and below a Color from Yellow, a Point from 0, 0 and a Size from 1024, 768.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("en-GB")]
        public CultureInfo UILanguage { get => (CultureInfo)this[nameof(UILanguage)]; set => this[nameof(UILanguage)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EnableRTLInput { get => (bool)this[nameof(EnableRTLInput)]; set => this[nameof(EnableRTLInput)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoRowHeight { get => (bool)this[nameof(AutoRowHeight)]; set => this[nameof(AutoRowHeight)] = value; }
        [UserScopedSetting, DefaultSettingValue("Yellow")]
        public Color HighlightColor { get => (Color)this[nameof(HighlightColor)]; set => this[nameof(HighlightColor)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowCompressedNumbers { get => (bool)this[nameof(ShowCompressedNumbers)]; set => this[nameof(ShowCompressedNumbers)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CheckForUpdates { get => (bool)this[nameof(CheckForUpdates)]; set => this[nameof(CheckForUpdates)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool WindowMaximized { get => (bool)this[nameof(WindowMaximized)]; set => this[nameof(WindowMaximized)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DynamicFiltering { get => (bool)this[nameof(DynamicFiltering)]; set => this[nameof(DynamicFiltering)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActivateIME { get => (bool)this[nameof(ActivateIME)]; set => this[nameof(ActivateIME)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActivateSpellCheck { get => (bool)this[nameof(ActivateSpellCheck)]; set => this[nameof(ActivateSpellCheck)] = value; }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ValidateLanguages { get => (bool)this[nameof(ValidateLanguages)]; set => this[nameof(ValidateLanguages)] = value; }
        /// <summary>
        /// Stored as a plain int with no range check here; any file value that converts to int is
        /// accepted.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3")]
        public int RowHeightLines { get => (int)this[nameof(RowHeightLines)]; set => this[nameof(RowHeightLines)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActivateTargetHighlight { get => (bool)this[nameof(ActivateTargetHighlight)]; set => this[nameof(ActivateTargetHighlight)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string SpellCheckUserDictionaryPath { get => (string)this[nameof(SpellCheckUserDictionaryPath)]; set => this[nameof(SpellCheckUserDictionaryPath)] = value; }
        /// <summary>
        /// The default of -1 is stored like any other int, and the getter gives negative values no
        /// special handling.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("-1")]
        public int AutosaveInterval { get => (int)this[nameof(AutosaveInterval)]; set => this[nameof(AutosaveInterval)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string SpellCheckDictionaryPath { get => (string)this[nameof(SpellCheckDictionaryPath)]; set => this[nameof(SpellCheckDictionaryPath)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string tsWinCCFlexLocation { get => (string)this[nameof(tsWinCCFlexLocation)]; set => this[nameof(tsWinCCFlexLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string tsLayoutLocation { get => (string)this[nameof(tsLayoutLocation)]; set => this[nameof(tsLayoutLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string tsQSFilterLocation { get => (string)this[nameof(tsQSFilterLocation)]; set => this[nameof(tsQSFilterLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string tsFileEditLocation { get => (string)this[nameof(tsFileEditLocation)]; set => this[nameof(tsFileEditLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastDirectory { get => (string)this[nameof(LastDirectory)]; set => this[nameof(LastDirectory)] = value; }
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point WindowLocation { get => (Point)this[nameof(WindowLocation)]; set => this[nameof(WindowLocation)] = value; }
        [UserScopedSetting, DefaultSettingValue("1024, 768")]
        public Size WindowSize { get => (Size)this[nameof(WindowSize)]; set => this[nameof(WindowSize)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string PGDumpPath { get => (string)this[nameof(PGDumpPath)]; set => this[nameof(PGDumpPath)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastBackupDirectory { get => (string)this[nameof(LastBackupDirectory)]; set => this[nameof(LastBackupDirectory)] = value; }
        [UserScopedSetting, DefaultSettingValue("100")]
        public int HighlightPercent { get => (int)this[nameof(HighlightPercent)]; set => this[nameof(HighlightPercent)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool BackupFiles { get => (bool)this[nameof(BackupFiles)]; set => this[nameof(BackupFiles)] = value; }
        /// <summary>
        /// The default text BakCsv is converted by name to a BackupFileFormat, so it must stay the
        /// name of a member of that enum.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("BakCsv")]
        public BackupFileFormat BackupFilesFormat { get => (BackupFileFormat)this[nameof(BackupFilesFormat)]; set => this[nameof(BackupFilesFormat)] = value; }
        /// <summary>
        /// This and the other provider-specific properties have no default, so with no entry in the
        /// file the provider returns null. The provider writes each pair as an item with key and
        /// value children.
        /// </summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.ProviderSpecific)]
        public Dictionary<string, string> Servers { get => (Dictionary<string, string>)this[nameof(Servers)]; set => this[nameof(Servers)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastSelectedServer { get => (string)this[nameof(LastSelectedServer)]; set => this[nameof(LastSelectedServer)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastSelectedUsername { get => (string)this[nameof(LastSelectedUsername)]; set => this[nameof(LastSelectedUsername)] = value; }
        /// <summary>
        /// Kept as one item element per string, in list order; with no entry in the file it stays
        /// null, since the constructor only fills in Servers.
        /// </summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.ProviderSpecific)]
        public List<string> SearchHistory { get => (List<string>)this[nameof(SearchHistory)]; set => this[nameof(SearchHistory)] = value; }
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.ProviderSpecific)]
        public List<string> ReplaceHistory { get => (List<string>)this[nameof(ReplaceHistory)]; set => this[nameof(ReplaceHistory)] = value; }
        /// <summary>
        /// Saved as its bytes decoded as UTF-8 and placed as raw XML inside the value element, so
        /// it must hold a well-formed XML fragment; an empty stored value reads back as null.
        /// </summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.ProviderSpecific)]
        public MemoryStream DockingLayout { get => (MemoryStream)this[nameof(DockingLayout)]; set => this[nameof(DockingLayout)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CloseOnExitButton { get => (bool)this[nameof(CloseOnExitButton)]; set => this[nameof(CloseOnExitButton)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string GoogleAPIkey { get => (string)this[nameof(GoogleAPIkey)]; set => this[nameof(GoogleAPIkey)] = value; }
        [UserScopedSetting, DefaultSettingValue("")]
        public string DeeplAPIkey { get => (string)this[nameof(DeeplAPIkey)]; set => this[nameof(DeeplAPIkey)] = value; }
        /// <summary>
        /// TermMatchOption and AutoRevision hold digits as strings; AutoRevParsed turns
        /// AutoRevision into a number.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public string TermMatchOption { get => (string)this[nameof(TermMatchOption)]; set => this[nameof(TermMatchOption)] = value; }
        [UserScopedSetting, DefaultSettingValue("1")]
        public string AutoRevision { get => (string)this[nameof(AutoRevision)]; set => this[nameof(AutoRevision)] = value; }
        /// <summary>
        /// Kept as one opaque string; this class neither splits nor validates it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("00000000000000")]
        public string SimilarityFilterSettings { get => (string)this[nameof(SimilarityFilterSettings)]; set => this[nameof(SimilarityFilterSettings)] = value; }
        [UserScopedSetting, DefaultSettingValue(" ")]
        public string SimilarityFilterDefaultStringValue { get => (string)this[nameof(SimilarityFilterDefaultStringValue)]; set => this[nameof(SimilarityFilterDefaultStringValue)] = value; }
        [UserScopedSetting, DefaultSettingValue("f")]
        public string SimilarityFilterCheckBoxLanguageDefaultValue { get => (string)this[nameof(SimilarityFilterCheckBoxLanguageDefaultValue)]; set => this[nameof(SimilarityFilterCheckBoxLanguageDefaultValue)] = value; }
        [UserScopedSetting, DefaultSettingValue("Checkbox")]
        public string SimilarityFilterStringValueOrCheckBoxDefault { get => (string)this[nameof(SimilarityFilterStringValueOrCheckBoxDefault)]; set => this[nameof(SimilarityFilterStringValueOrCheckBoxDefault)] = value; }
        /// <summary>
        /// Unlike the bool settings, this one is a string whose default is the text False, so
        /// readers get text rather than a bool.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public string AutoCompletionEnabled { get => (string)this[nameof(AutoCompletionEnabled)]; set => this[nameof(AutoCompletionEnabled)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TermMatchEdit { get => (bool)this[nameof(TermMatchEdit)]; set => this[nameof(TermMatchEdit)] = value; }
        /// <summary>
        /// Read through the AddAutoFilterNonExt alias below, which returns exactly this value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AddAutoFilterBase { get => (bool)this[nameof(AddAutoFilterBase)]; set => this[nameof(AddAutoFilterBase)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseMultiThreading { get => (bool)this[nameof(UseMultiThreading)]; set => this[nameof(UseMultiThreading)] = value; }
        /// <summary>
        /// Neither ThreadCount nor ThreadChunkCount is bounded here, so zero or negative values
        /// from the file are returned as stored.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("4")]
        public int ThreadCount { get => (int)this[nameof(ThreadCount)]; set => this[nameof(ThreadCount)] = value; }
        [UserScopedSetting, DefaultSettingValue("100")]
        public int ThreadChunkCount { get => (int)this[nameof(ThreadChunkCount)]; set => this[nameof(ThreadChunkCount)] = value; }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoInvalidateTermi { get => (bool)this[nameof(AutoInvalidateTermi)]; set => this[nameof(AutoInvalidateTermi)] = value; }

        /// <summary>stored as <see cref="DynamicFiltering"/></summary>
        public bool EditDynFilter { get => DynamicFiltering; set => DynamicFiltering = value; }
        /// <summary>
        /// A read-only alias with no settings attribute, so the base class does not treat it as a
        /// setting and nothing extra is stored.
        /// </summary>
        public bool AddAutoFilterNonExt => AddAutoFilterBase;
        /// <summary>
        /// Parses AutoRevision with the current culture on every read. The default 1 gives 1, an
        /// empty or non-numeric value makes int.Parse throw FormatException, and a number beyond
        /// int range throws OverflowException.
        /// </summary>
        public int AutoRevParsed => int.Parse(AutoRevision);
    }
}
//eof namespace
