/*
 * Supplies the setup for bulk operations on text rows, looked up by a string key such as a menu or
 * toolbar control name. Static tables map each key to a license level, an image, a row-operation
 * object and a seven-slot array of localization keys. CreateIniObject combines one entry from each
 * table into a BulkDelegateInit. TextMap decides whether a key is known at all, while the other
 * tables fall back to defaults for absent keys. The factory methods then wrap that init object in
 * a UI-driven or a callback-driven operation, with special cases for the two translation commands,
 * and a per-key spell-recheck flag that defaults to true.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.TE.Ops;

namespace Telvinia.TE.DataSource
{
    using Resources = Telvinia.Resources.Resources;

    /// <summary>
    /// Holds only static state and static methods, so every table is built once, on first use of
    /// the type, and is shared by all callers. The Resources images and the row-operation objects
    /// in BaresMap are created at that moment too. The tables read by CreateIniObject are joined
    /// only by their string keys, so a key must be spelled the same in each of them for its
    /// settings to combine.
    /// </summary>
    public class BulkDelegateInitFact
    {
        /// <summary>
        /// Lists keys whose operation is built without a spell recheck; getSpellRecheck takes a
        /// stored false as "no recheck" and treats any key that is not listed as true. With the
        /// single entry here, mnuEditTextUnsetUncompressed yields false while
        /// mnuEditTextUncompressTexts, for example, yields true. Adding a key with the value true
        /// has the same effect as leaving it out.
        /// </summary>
        static private readonly Dictionary<string, bool> keyToSpellRecheck = new()
        {
            { "mnuEditTextUnsetUncompressed", false }
        };
        static private readonly Dictionary<string, bool[]> DSMap = new Dictionary<string, bool[]>
        {
        };
        /// <summary>
        /// Gives the license level for each key, passed as the first argument of BulkDelegateInit.
        /// A key missing here gets MenuEntry.All in CreateIniObject, which is what every tsbQS
        /// toolbar key receives, since none of them appear in this table. An entry here alone does
        /// not make a key usable: mnuEditTexts has a level but no TextMap entry, so CreateIniObject
        /// returns null for it. Most entries are All; the two RLE keys and the TagsAny,
        /// TagsMismatch and LineTarget filters carry NETEXT_ONLY, and three filter keys carry
        /// ENT_NET.
        /// </summary>
        static private readonly Dictionary<string, Data.Base.MenuEntry> LicenseMap = new Dictionary<string, Data.Base.MenuEntry>
        {
            ["mnuEditTexts"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextUpperCasing"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextLowerCasing"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextChangeCasing"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextCapitalizeAll"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextCapitalizeFirst"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextKanaFullwidth"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextKanaHalfwidth"] = Data.Base.MenuEntry.All,
            ["mnuFormatTextAsianFullToASCII"] = Data.Base.MenuEntry.All,
            ["mnuFormatDeleteRLE"] = Data.Base.MenuEntry.NETEXT_ONLY,
            ["mnuFormatInsertRLE"] = Data.Base.MenuEntry.NETEXT_ONLY,
            ["mnuEditTextAutoTranslate"] = Data.Base.MenuEntry.All,
            ["mnuEditTextDummyTranslate"] = Data.Base.MenuEntry.All,
            ["mnuEditTextRemoveTrailingSpaces"] = Data.Base.MenuEntry.All,
            ["mnuEditTextRemoveLeadingSpaces"] = Data.Base.MenuEntry.All,
            ["mnuEditTextCopySource1Target"] = Data.Base.MenuEntry.All,
            ["mnuEditTextClearTarget"] = Data.Base.MenuEntry.All,
            ["mnuEditTextUncompressTexts"] = Data.Base.MenuEntry.All,
            ["mnuEditTextUnsetUncompressed"] = Data.Base.MenuEntry.All,
            ["mnuEditStateNotEdited"] = Data.Base.MenuEntry.All,
            ["mnuEditStateEdited"] = Data.Base.MenuEntry.All,
            ["mnuEditStateQuestion"] = Data.Base.MenuEntry.All,
            ["mnuEditStateNeedsCorrection"] = Data.Base.MenuEntry.All,
            ["mnuEditStateTranslated"] = Data.Base.MenuEntry.All,
            ["mnuEditStateApproved"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsImported"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsNotImported"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsSet1"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsClear1"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsSet2"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsClear2"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsSet3"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsClear3"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsSet4"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsClear4"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsSet5"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsClear5"] = Data.Base.MenuEntry.All,
            ["mnuCustomFlagsClearAll"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterUppercase"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterSpelling"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterAmbiguousCompression"] = Data.Base.MenuEntry.ENT_NET,
            ["mnuViewFilterUncompressed"] = Data.Base.MenuEntry.ENT_NET,
            ["mnuViewFilterChangesToRevision"] = Data.Base.MenuEntry.ENT_NET,
            ["mnuViewFilterDigits"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterPunctuation"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterSimTranslation"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterEqualTranslation"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterLength"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterLengthAbs"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterLengthRel"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterFormats"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterTagsAny"] = Data.Base.MenuEntry.NETEXT_ONLY,
            ["mnuViewFilterTagsMismatch"] = Data.Base.MenuEntry.NETEXT_ONLY,
            ["mnuViewFilterLineCount"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterLineTarget"] = Data.Base.MenuEntry.NETEXT_ONLY,
            ["mnuViewFilterUnusedTerminology"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterUsedTerminology"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterNoTerminologyEntry"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterTrmEmpty"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterNoTMMatch"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterTMMatch"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterTMMultiMatches"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterCustomFlags"] = Data.Base.MenuEntry.All,
            ["mnuViewFilterCodePage"] = Data.Base.MenuEntry.All,
        };
        /// <summary>
        /// Gives the row-operation object for each key, passed as the third argument of
        /// BulkDelegateInit. Each instance is created once here, and the same reference is handed
        /// to every init object built for that key, so repeated calls and duplicate keys share it,
        /// along with any state it holds. A null entry and a missing key give the same null
        /// argument. mnuEditTextAutoTranslate, mnuViewFilterCustomFlags and mnuViewFilterCodePage
        /// are stored as null, while the other mnuViewFilter keys and all tsbQS keys have no entry
        /// at all.
        /// </summary>
        static private readonly Dictionary<string, IBareDelegate> BaresMap = new Dictionary<string, IBareDelegate>
        {
            ["mnuFormatTextUpperCasing"] = new BareToUpper(),
            ["mnuFormatTextLowerCasing"] = new BareToLower(),
            ["mnuFormatTextChangeCasing"] = new BareInvertCasing(),
            ["mnuFormatTextCapitalizeAll"] = new BareCapitalizeAllWordsFirstLetter(),
            ["mnuFormatTextCapitalizeFirst"] = new BareCapitalizeFirstWordFirstLetter(),
            ["mnuFormatTextKanaFullwidth"] = new BareKanaToFullWidth(),
            ["mnuFormatTextKanaHalfwidth"] = new BareKanaToHalfWidth(),
            ["mnuFormatTextAsianFullToASCII"] = new BareKanaToASCII(),
            ["mnuFormatDeleteRLE"] = new BareDeleteRLE(),
            ["mnuFormatInsertRLE"] = new BareInsertRLE(),
            ["mnuEditTextAutoTranslate"] = null,
            ["mnuEditTextDummyTranslate"] = new BareDummyTranslate(),
            ["mnuEditTextRemoveTrailingSpaces"] = new BareRemoveTrailWS(),
            ["mnuEditTextRemoveLeadingSpaces"] = new BareRemoveLeadWS(),
            ["mnuEditTextCopySource1Target"] = new BareCopySource(),
            ["mnuEditTextClearTarget"] = new BareClearTarget(),
            ["mnuEditTextUncompressTexts"] = new BareUnCompress(),
            ["mnuEditTextUnsetUncompressed"] = new BareUnsetUncompressed(),
            ["mnuEditStateNotEdited"] = new BareEditStateNotEdited(),
            ["mnuEditStateEdited"] = new BareEditStateEdited(),
            ["mnuEditStateQuestion"] = new BareEditStateQuestion(),
            ["mnuEditStateNeedsCorrection"] = new BareEditStateNeedCorr(),
            ["mnuEditStateTranslated"] = new BareEditStateTranslated(),
            ["mnuEditStateApproved"] = new BareEditStateApproved(),
            ["mnuCustomFlagsImported"] = new BareFlagImport(),
            ["mnuCustomFlagsNotImported"] = new BareFlagNotImport(),
            ["mnuCustomFlagsSet1"] = new BareSetFlag1(),
            ["mnuCustomFlagsClear1"] = new BareClearFlag1(),
            ["mnuCustomFlagsSet2"] = new BareSetFlag2(),
            ["mnuCustomFlagsClear2"] = new BareClearFlag2(),
            ["mnuCustomFlagsSet3"] = new BareSetFlag3(),
            ["mnuCustomFlagsClear3"] = new BareClearFlag3(),
            ["mnuCustomFlagsSet4"] = new BareSetFlag4(),
            ["mnuCustomFlagsClear4"] = new BareClearFlag4(),
            ["mnuCustomFlagsSet5"] = new BareSetFlag5(),
            ["mnuCustomFlagsClear5"] = new BareClearFlag5(),
            ["mnuCustomFlagsClearAll"] = new BareClearFlagAll(),
            ["mnuViewFilterCustomFlags"] = null,
            ["mnuViewFilterCodePage"] = null,
        };
        /// <summary>
        /// Maps a filter name to its Type. Because the key comes from nameof, it stays equal to the
        /// class name FilterSpelling when the class is renamed in code. That key is a class name,
        /// not a control name like mnuViewFilterSpelling, so it does not line up with the keys of
        /// the other tables.
        /// </summary>
        static private readonly Dictionary<string, System.Type> FilterMap = new Dictionary<string, System.Type>
        {
            [nameof(FilterSpelling)] = typeof(FilterSpelling),
        };
        /// <summary>
        /// Gives the image for each key, passed as the second argument of BulkDelegateInit. An
        /// explicit null entry and a missing key both produce a null image in CreateIniObject, so
        /// the null entries only mark keys that have no icon. Each tsbQS toolbar key reuses a
        /// Resources image that a menu key also uses. The Resources properties are read once, when
        /// the static tables are built, and the Image stored for a key is then handed to every init
        /// object built for that key.
        /// </summary>
        static private readonly Dictionary<string, Image> ImageMap = new Dictionary<string, Image>
        {
            ["mnuFormatTextUpperCasing"] = Resources.fmt_change_lowercase,
            ["mnuFormatTextLowerCasing"] = Resources.fmt_change_uppercase,
            ["mnuFormatTextChangeCasing"] = Resources.fmt_change_case,
            ["mnuFormatTextCapitalizeAll"] = Resources.fmt_change_wordupper,
            ["mnuFormatTextCapitalizeFirst"] = null,
            ["mnuFormatTextKanaFullwidth"] = Resources.fmt_katakana_fullwidth,
            ["mnuFormatTextKanaHalfwidth"] = Resources.fmt_katakana_halfwidth,
            ["mnuFormatTextAsianFullToASCII"] = Resources.fmt_asian_ascii,
            ["mnuFormatDeleteRLE"] = null,
            ["mnuFormatInsertRLE"] = null,
            ["mnuEditTextAutoTranslate"] = Resources.edit_text_autotranslation_24,
            ["mnuEditTextDummyTranslate"] = Resources.edit_text_autotranslation_24,
            ["mnuEditTextRemoveTrailingSpaces"] = Resources.edit_text_autotranslation_24,
            ["mnuEditTextRemoveLeadingSpaces"] = Resources.edit_text_autotranslation_24,
            ["mnuEditTextCopySource1Target"] = Resources.edit_text_copysourcetotarget_24,
            ["mnuEditTextClearTarget"] = Resources.edit_text_deletetarget_24,
            ["mnuEditTextUncompressTexts"] = null,
            ["mnuEditTextUnsetUncompressed"] = null,
            ["mnuEditStateNotEdited"] = Resources.EditState_NotEdited,
            ["mnuEditStateEdited"] = Resources.EditState_Edited,
            ["mnuEditStateQuestion"] = Resources.EditState_Question,
            ["mnuEditStateNeedsCorrection"] = Resources.EditState_NeedsCorrection,
            ["mnuEditStateTranslated"] = Resources.EditState_Translated,
            ["mnuEditStateApproved"] = Resources.EditState_Approved,
            ["mnuCustomFlagsImported"] = Resources.CustomFlagIcon_000__full_24x24,
            ["mnuCustomFlagsNotImported"] = Resources.CustomFlagIcon_000__strk_24x24,
            ["mnuCustomFlagsSet1"] = Resources.CustomFlagIcon_001__full_24x24,
            ["mnuCustomFlagsClear1"] = Resources.CustomFlagIcon_001__strk_24x24,
            ["mnuCustomFlagsSet2"] = Resources.CustomFlagIcon_002__full_24x24,
            ["mnuCustomFlagsClear2"] = Resources.CustomFlagIcon_002__strk_24x24,
            ["mnuCustomFlagsSet3"] = Resources.CustomFlagIcon_003__full_24x24,
            ["mnuCustomFlagsClear3"] = Resources.CustomFlagIcon_003__strk_24x24,
            ["mnuCustomFlagsSet4"] = Resources.CustomFlagIcon_004__full_24x24,
            ["mnuCustomFlagsClear4"] = Resources.CustomFlagIcon_004__strk_24x24,
            ["mnuCustomFlagsSet5"] = Resources.CustomFlagIcon_005__full_24x24,
            ["mnuCustomFlagsClear5"] = Resources.CustomFlagIcon_005__strk_24x24,
            ["mnuCustomFlagsClearAll"] = null,
            ["mnuViewFilterUppercase"] = Resources.filter_uppercase,
            ["mnuViewFilterSpelling"] = null,
            ["mnuViewFilterAmbiguousCompression"] = null,
            ["mnuViewFilterUncompressed"] = null,
            ["mnuViewFilterChangesToRevision"] = null,
            ["mnuViewFilterDigits"] = Resources.qs_filter_digit,
            ["mnuViewFilterPunctuation"] = Resources.qs_filter_sign,
            ["mnuViewFilterSimTranslation"] = Resources.qs_filter_similarity,
            ["mnuViewFilterEqualTranslation"] = Resources.qs_filter_identität,
            ["mnuViewFilterLength"] = Resources.qs_filter_textlänge,
            ["mnuViewFilterLengthAbs"] = Resources.qs_filter_textlänge,
            ["mnuViewFilterLengthRel"] = Resources.qs_filter_textlänge,
            ["mnuViewFilterFormats"] = Resources.qs_filter_xml_format,
            ["mnuViewFilterTagsAny"] = null,
            ["mnuViewFilterTagsMismatch"] = null,
            ["mnuViewFilterLineCount"] = Resources.qs_filter_different_line_number,
            ["mnuViewFilterLineTarget"] = null,
            ["mnuViewFilterUnusedTerminology"] = Resources.qs_filter_term_nicht_benutzt,
            ["mnuViewFilterUsedTerminology"] = Resources.qs_filter_term_benutzt,
            ["mnuViewFilterNoTerminologyEntry"] = Resources.qs_filter_term_ohne,
            ["mnuViewFilterTrmEmpty"] = null,
            ["mnuViewFilterNoTMMatch"] = Resources.qs_filter_tm_nicht_benutzt,
            ["mnuViewFilterTMMatch"] = Resources.qs_filter_tm_benutzt,
            ["mnuViewFilterTMMultiMatches"] = Resources.qs_filter_tm_multiple_übersetzungen,

            ["tsbQSDigits"] = Resources.qs_filter_digit,
            ["tsbQSSign"] = Resources.qs_filter_sign,
            ["tsbQSSSimilar"] = Resources.qs_filter_similarity,
            ["tsbQSIdentity"] = Resources.qs_filter_identität,
            ["tsbQSLength"] = Resources.qs_filter_textlänge,
            ["tsbQSFormats"] = Resources.qs_filter_xml_format,
            ["tsbQSLineCount"] = Resources.qs_filter_different_line_number,
            ["tsbQSTermNotUsed"] = Resources.qs_filter_term_ohne,
            ["tsbQSTermUsed"] = Resources.qs_filter_term_benutzt,
            ["tsbQSTermWithout"] = Resources.qs_filter_term_nicht_benutzt,
            ["tsbQSTMNotUsed"] = Resources.qs_filter_tm_nicht_benutzt,
            ["tsbQSTMUsed"] = Resources.qs_filter_tm_benutzt,
            ["mnuViewFilterCustomFlags"] = null,
            ["mnuViewFilterCodePage"] = null,
        };
        /// <summary>
        /// Holds seven localization keys per command, in the slot order commented on the first
        /// entry, passed as the fourth argument of BulkDelegateInit. CreateIniObject checks this
        /// table first, so a key must be listed here to be usable at all. Slots that do not apply
        /// are null: the filter and tsbQS entries fill only the first three, the edit-state and
        /// flag entries leave both revision slots null, and the translate and space-removal entries
        /// leave the two confirm-all slots null. The tsbQS entries use an empty string rather than
        /// null in the context slot.
        /// </summary>
        static private readonly Dictionary<string, string[]> TextMap = new Dictionary<string, string[]>
        {
            ["mnuFormatTextUpperCasing"] = new string[]
            {
                "frmMain.mnuFormatTextUpperCasing", // Context
                "mnuFormatTextUpperCasing", // MenuLabel
                "progress.Convert", // Description
                "info.AskFormatAll", // DescriptionAll
                "info.AskFormatAllTitle", // DescriptionAllTitle
                "info.AutoRevConverttoUpperBefore", // RevBefore
		        "info.AutoRevConverttoUpperAfter", // RevAfter
            },
            ["mnuFormatTextLowerCasing"] = new string[]
            {
                "frmMain.mnuFormatTextLowerCasing",
                "mnuFormatTextLowerCasing",
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevConverttoLowerBefore",
		        "info.AutoRevConverttoLowerAfter",
            },
            ["mnuFormatTextChangeCasing"] = new string[]
            {
                "frmMain.mnuFormatTextChangeCasing",
                "mnuFormatTextChangeCasing",
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevInvertCaseBefore",
		        "info.AutoRevInvertCaseAfter",
            },
            ["mnuFormatTextCapitalizeAll"] = new string[]
            {
                "frmMain.mnuFormatTextCapitalizeAll",
                "mnuFormatTextCapitalizeAll",
                "progress.CapitalizeTarget",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevCapitalizationBefore",
		        "info.AutoRevCapitalizationAfter",
            },
            ["mnuFormatTextCapitalizeFirst"] = new string[]
            {
                "frmMain.mnuFormatTextCapitalizeFirst",
                "mnuFormatTextCapitalizeFirst",
                "progress.CapitalizeTarget",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevCapitalizationBefore",
		        "info.AutoRevCapitalizationAfter",
            },
            ["mnuFormatTextKanaFullwidth"] = new string[]
            {
                "frmMain.mnuFormatTextKanaFullwidth",
                "mnuFormatTextKanaFullwidth",
                "progress.Convert",
                "info.AskKanaFullwidthAll",
                "info.AskKanaFullwidthAllTitle",
                "info.AutoRevConvHalfToFullBefore",
		        "info.AutoRevConvHalfToFullAfter",
            },
            ["mnuFormatTextKanaHalfwidth"] = new string[]
            {
                "frmMain.mnuFormatTextKanaHalfwidth",
                "mnuFormatTextKanaHalfwidth",
                "progress.Convert",
                "info.AskKanaHalfwidthAll",
                "info.AskKanaHalfwidthAllTitle",
                "info.AutoRevConvFullToHalfBefore",
		        "info.AutoRevConvFullToHalfAfter",
            },
            ["mnuFormatTextAsianFullToASCII"] = new string[]
            {
                "frmMain.mnuFormatTextAsianFullToASCII",
                "mnuFormatTextAsianFullToASCII",
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevFullToASCIIBefore",
		        "info.AutoRevFullToASCIIAfter",
            },
            ["mnuFormatDeleteRLE"] = new string[]
            {
                "frmMain.mnuFormatDeleteRLE",
                "mnuFormatDeleteRLE",
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevDeleteRLEBefore",
		        "info.AutoRevDeleteRLEAfter",
            },
            ["mnuFormatInsertRLE"] = new string[]
            {
                "frmMain.mnuFormatInsertRLE",
                "mnuFormatInsertRLE",
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevInsertRLEBefore",
		        "info.AutoRevInsertRLEAfter",
            },
            ["mnuEditTextAutoTranslate"] = new string[]
            {
                "frmMain.mnuEditTextAutoTranslate",
                "mnuEditTextAutoTranslate",
                "info.AutoTranslateShort",
                null,
        		null,
                "info.AutoRevAutoTranslatedDescBefore",
        		"info.AutoRevAutoTranslatedDescAfter",
            },
            ["mnuEditTextDummyTranslate"] = new string[]
            {
                "frmMain.mnuEditTextDummyTranslate",
                "mnuEditTextDummyTranslate",
                "info.AutoTranslateShort",
                null,
        		null,
                "info.AutoRevAutoTranslatedDescBefore",
        		"info.AutoRevAutoTranslatedDescAfter",
            },
            ["mnuEditTextRemoveTrailingSpaces"] = new string[]
            {
                "frmMain.HandleClickEditRemoveTrailingSpaces",
                "mnuEditTextRemoveTrailingSpaces",
                "progress.removeTrailingSpaces",
                null,
        		null,
                "info.AutoRevRemTrailSpaceDescBefore",
        		"info.AutoRevRemTrailSpaceDescAfter",
            },
            ["mnuEditTextRemoveLeadingSpaces"] = new string[]
            {
                "frmMain.mnuEditTextRemoveLeadingSpaces",
                "mnuEditTextRemoveLeadingSpaces",
                "progress.removeLeadingSpaces",
                null,
        		null,
                "info.AutoRevRemLeadSpaceDescBefore",
        		"info.AutoRevRemLeadSpaceDescAfter",
            },
            ["mnuEditTextCopySource1Target"] = new string[]
            {
                "frmMain.mnuEditTextCopySource1Target",
                "mnuEditTextCopySource1Target",
                "progress.CopyTarget",
                "info.AskReplaceAll",
                "info.AskReplaceAllTitle",
                "info.AutoRevCopySourceDescBefore",
        		"info.AutoRevCopySourceDescAfter",
            },
            ["mnuEditTextClearTarget"] = new string[]
            {
                "frmMain.mnuEditTextClearTarget",
                "mnuEditTextClearTarget",
                "progress.ClearTarget",
                "info.AskDeleteAll",
                "info.Delete",
                "info.AutoRevClearTargetBefore",
        		"info.AutoRevClearTargetAfter",
            },
            ["mnuEditTextUncompressTexts"] = new string[]
            {
                "frmMain.mnuEditTextUncompressTexts",
                "mnuEditTextUncompressTexts",
                "WindowTranslation.UncompressTextsShort",
                "WindowTranslation.UncompressTexts",
                "WindowTranslation.UncompressTextsShort",
                "info.AutoRevUncompressBefore",
        		"info.AutoRevUncompressAfter",
            },
            ["mnuEditTextUnsetUncompressed"] = new string[]
            {
                "frmMain.mnuEditTextUnsetUncompressed",
                "mnuEditTextUnsetUncompressed",
                "WindowTranslation.UnsetUncompressedShort",
                "WindowTranslation.UnsetUncompressed",
                "WindowTranslation.UnsetUncompressedShort",
                "info.AutoRevUnsetUncmpBefore",
        		"info.AutoRevUnsetUncmpAfter",
            },
            ["mnuEditStateNotEdited"] = new string[]
            {
                "frmMain.NotEdited",
                "mnuEditStateNotEdited",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuEditStateEdited"] = new string[]
            {
                "frmMain.Edited",
                "mnuEditStateEdited",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuEditStateQuestion"] = new string[]
            {
                "frmMain.Question",
                "mnuEditStateQuestion",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuEditStateNeedsCorrection"] = new string[]
            {
                "frmMain.NeedsCorrection",
                "mnuEditStateNeedsCorrection",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuEditStateTranslated"] = new string[]
            {
                "frmMain.Translated",
                "mnuEditStateTranslated",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuEditStateApproved"] = new string[]
            {
                "frmMain.Approved",
                "mnuEditStateApproved",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsImported"] = new string[]
            {
                "frmMain.Imported",
                "mnuCustomFlagsImported",
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsNotImported"] = new string[]
            {
                "frmMain.Notimported",
                "mnuCustomFlagsNotImported",
                "progress.Flags",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsSet1"] = new string[]
            {
                "frmMain.mnuCustomFlagsSet1",
                "mnuCustomFlagsSet1",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsClear1"] = new string[]
            {
                "frmMain.mnuCustomFlagsClear1",
                "mnuCustomFlagsClear1",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsSet2"] = new string[]
            {
                "frmMain.mnuCustomFlagsSet2",
                "mnuCustomFlagsSet2",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsClear2"] = new string[]
            {
                "frmMain.mnuCustomFlagsClear2",
                "mnuCustomFlagsClear2",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsSet3"] = new string[]
            {
                "frmMain.mnuCustomFlagsSet3",
                "mnuCustomFlagsSet3",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsClear3"] = new string[]
            {
                "frmMain.mnuCustomFlagsClear3",
                "mnuCustomFlagsClear3",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsSet4"] = new string[]
            {
                "frmMain.mnuCustomFlagsSet4",
                "mnuCustomFlagsSet4",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsClear4"] = new string[]
            {
                "frmMain.mnuCustomFlagsClear4",
                "mnuCustomFlagsClear4",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsSet5"] = new string[]
            {
                "frmMain.mnuCustomFlagsSet5",
                "mnuCustomFlagsSet5",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsClear5"] = new string[]
            {
                "frmMain.mnuCustomFlagsClear5",
                "mnuCustomFlagsClear5",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuCustomFlagsClearAll"] = new string[]
            {
                "frmMain.mnuCustomFlagsClearAll",
                "mnuCustomFlagsClearAll",
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            ["mnuViewFilterUppercase"] = new string[]
            {
                "frmMain.mnuViewFilterUppercase",
                "mnuViewFilterUppercase",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterSpelling"] = new string[]
            {
                "frmMain.mnuViewFilterSpelling",
                "mnuViewFilterSpelling",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterAmbiguousCompression"] = new string[]
            {
                "frmMain.mnuViewFilterAmbiguousCompression",
                "mnuViewFilterAmbiguousCompression",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterUncompressed"] = new string[]
            {
                "frmMain.mnuViewFilterUncompressed",
                "mnuViewFilterUncompressed",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterChangesToRevision"] = new string[]
            {
                "frmMain.mnuViewFilterChangesToRevision",
                "mnuViewFilterChangesToRevision",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterDigits"] = new string[]
            {
                "frmMain.mnuViewFilterDigits",
                "mnuViewFilterDigits",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterPunctuation"] = new string[]
            {
                "frmMain.mnuViewFilterPunctuation",
                "mnuViewFilterPunctuation",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterSimTranslation"] = new string[]
            {
                "frmMain.mnuViewFilterSimTranslation",
                "mnuViewFilterSimTranslation",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterEqualTranslation"] = new string[]
            {
                "frmMain.mnuViewFilterEqualTranslation",
                "mnuViewFilterEqualTranslation",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterLength"] = new string[]
            {
                "frmMain.mnuViewFilterLength",
                "mnuViewFilterLength",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterLengthAbs"] = new string[]
            {
                "frmMain.mnuViewFilterLengthAbs",
                "mnuViewFilterLengthAbs",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterLengthRel"] = new string[]
            {
                "frmMain.mnuViewFilterLengthRel",
                "mnuViewFilterLengthRel",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterFormats"] = new string[]
            {
                "frmMain.mnuViewFilterFormats",
                "mnuViewFilterFormats",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterTagsAny"] = new string[]
            {
                "frmMain.mnuViewFilterTagsAny",
                "mnuViewFilterTagsAny",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterTagsMismatch"] = new string[]
            {
                "frmMain.mnuViewFilterTagsMismatch",
                "mnuViewFilterTagsMismatch",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterLineCount"] = new string[]
            {
                "frmMain.mnuViewFilterLineCount",
                "mnuViewFilterLineCount",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterLineTarget"] = new string[]
            {
                "frmMain.mnuViewFilterLineTarget",
                "mnuViewFilterLineTarget",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterUnusedTerminology"] = new string[]
            {
                "frmMain.mnuViewFilterUnusedTerminology",
                "mnuViewFilterUnusedTerminology",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterUsedTerminology"] = new string[]
            {
                "frmMain.mnuViewFilterUsedTerminology",
                "mnuViewFilterUsedTerminology",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterNoTerminologyEntry"] = new string[]
            {
                "frmMain.mnuViewFilterNoTerminologyEntry",
                "mnuViewFilterNoTerminologyEntry",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterTrmEmpty"] = new string[]
            {
                "frmMain.mnuViewFilterTrmEmpty",
                "mnuViewFilterTrmEmpty",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterNoTMMatch"] = new string[]
            {
                "frmMain.mnuViewFilterNoTMMatch",
                "mnuViewFilterNoTMMatch",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterTMMatch"] = new string[]
            {
                "frmMain.mnuViewFilterTMMatch",
                "mnuViewFilterTMMatch",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterTMMultiMatches"] = new string[]
            {
                "frmMain.mnuViewFilterTMMultiMatches",
                "mnuViewFilterTMMultiMatches",
                "progress.Filter",
                null,
                null,
                null,
                null
            },

            ["tsbQSDigits"] = new string[]
		    {
			    "", // Shortcut Context, since it is bound to tsb dynamically, it has no shortcut
			    "tsbQSDigits",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSSign"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSSign",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSSSimilar"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSSSimilar",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSIdentity"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSIdentity",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSLength"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSLength",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSFormats"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSFormats",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSLineCount"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSLineCount",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSTermNotUsed"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSTermNotUsed",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSTermUsed"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSTermUsed",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSTermWithout"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSTermWithout",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSTMNotUsed"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSTMNotUsed",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
			["tsbQSTMUsed"] = new string[]
		    {
			    "", // Shortcut
			    "tsbQSTMUsed",
			    "progress.Filter",
			    null,
                null,
                null,
                null
            },
            ["mnuViewFilterCustomFlags"] = new string[]
            {
                "frmMain.mnuViewFilterCustomFlags",
                "mnuViewFilterCustomFlags",
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            ["mnuViewFilterCodePage"] = new string[]
            {
                "frmMain.mnuViewFilterCodePage",
                "mnuViewFilterCodePage",
                "progress.Filter",
                null,
                null,
                null,
                null
            }
        };

        /// <summary>
        /// Builds the setup for one key by combining the tables. TextMap supplies the text slots
        /// and must contain the key; LicenseMap defaults to MenuEntry.All, and ImageMap and
        /// BaresMap default to null. For example, tsbQSDigits has no license or delegate entry, so
        /// it gets All, the qs_filter_digit image, a null delegate and its own text array. A new
        /// BulkDelegateInit is created on every call, but the values passed to it are the shared
        /// static instances from the tables.
        /// </summary>
        public static BulkDelegateInit CreateIniObject(string key)
        {
            // Unknown keys return null instead of an object, and so do keys such as mnuEditTexts
            // that appear only in LicenseMap. Callers that use the result therefore need the key
            // to be in TextMap. A null key makes ContainsKey throw ArgumentNullException before
            // anything is built.
            if (!TextMap.ContainsKey(key))
                return null;
            // Each conditional turns a missing key into its default value, so the indexer is only
            // reached for keys that are present and cannot throw KeyNotFoundException. TextMap is
            // indexed directly because the check above has already proved the key is in it.
            return new BulkDelegateInit(
                    LicenseMap.ContainsKey(key)
                        ? LicenseMap[key]
                        : Data.Base.MenuEntry.All,
                    ImageMap.ContainsKey(key)
                        ? ImageMap[key]
                        : null,
                    BaresMap.ContainsKey(key)
                        ? BaresMap[key]
                        : null,
                    TextMap[key]
                    , -1
                );
        }

        /// <summary>
        /// Returns the UI-driven operation for a key. The two translation keys get dedicated
        /// classes, and every other key gets a BulkOpGenericUI built from its init object, the
        /// delegate taken from that object, and its spell-recheck flag.
        /// </summary>
        public static IBulkOpDelegate CreateBulkOpDelegate(string key)
        {
            // These string tests run before any table lookup, so the two translate keys bypass
            // CreateIniObject and getSpellRecheck entirely. Their TextMap, ImageMap and LicenseMap
            // entries are not read on this path.
            if (key == "mnuEditTextAutoTranslate")
                return new BulkOpAutoTranslate(); // its row operation needs its dialog (BaresMap holds none for it)
            // Both translate branches create a new operation object on each call. This differs
            // from the row-operation objects in BaresMap, which are shared between calls.
            if (key == "mnuEditTextDummyTranslate")
                return new BulkOpDummyTranslate(); // the dialog makes the model of its row operation
            // For every remaining key, the key must be present in TextMap, because ini is used on
            // the next line without a null check.
            var ini = CreateIniObject(key);
            // The spell-recheck flag is true for every key except mnuEditTextUnsetUncompressed.
            // For mnuFormatTextUpperCasing the call passes true; for mnuEditTextUnsetUncompressed
            // it passes false.
            return new BulkOpGenericUI(ini.Delegate, ini, getSpellRecheck(key));
        }

        /// <summary>
        /// Builds the callback-driven variant for a key, handing cb to BulkOpGenericShell. Unlike
        /// CreateBulkOpDelegate, it has no special case for the translation keys and passes no
        /// spell-recheck flag. The two translation keys therefore go through CreateIniObject here
        /// like any other key, and the init object for auto-translate is built with a null delegate
        /// because its BaresMap entry is null.
        /// </summary>
        public static IBulkOpDelegate CreateBulkOpDelegateShell(string key, BulkDelegateCallBacksBase cb)
        {
            // The same rule applies as on the UI path: the key must be in TextMap, or ini is null
            // when it is used on the next line.
            var ini = CreateIniObject(key);
            // cb is passed through as given; nothing here checks it for null.
            return new BulkOpGenericShell(ini.Delegate, ini, cb);
        }

        /// <summary>
        /// Maps a sequence of keys to UI operations, one per key and in the same order, by calling
        /// CreateBulkOpDelegate for each key. Duplicate keys produce separate operation objects,
        /// although generic keys still share the same BaresMap row-operation instance. An empty
        /// sequence gives an empty list.
        /// </summary>
        public static IList<IBulkOpDelegate> CreateBulkOpDelegates(IEnumerable<string> keys)
        {
            // Count() sets the list's starting capacity. For a sequence that is not a collection,
            // it enumerates keys once more before the loop, so keys should give the same items on
            // both passes.
            IList<IBulkOpDelegate> ibodList = new List<IBulkOpDelegate>(keys.Count());
            foreach (var key in keys)
            {
                // If CreateBulkOpDelegate throws for a key, the exception leaves this method, and
                // the list built so far is not returned.
                ibodList.Add(CreateBulkOpDelegate(key));
            }
            // The result is a new list, so callers may add or remove items without touching the
            // static tables.
            return ibodList;
        }

        /// <summary>
        /// Returns true unless the key is listed with false. For an unlisted key, the negated
        /// ContainsKey is already true and the indexer is skipped; for a listed key, the stored
        /// value decides. So mnuEditTextUnsetUncompressed gives false and mnuEditStateApproved
        /// gives true.
        /// </summary>
        private static bool getSpellRecheck(string k) => !keyToSpellRecheck.ContainsKey(k) || keyToSpellRecheck[k];
    }
}
