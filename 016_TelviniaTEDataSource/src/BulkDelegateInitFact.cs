using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.TE.Ops;

namespace Telvinia.TE.DataSource
{
    using Resources = Telvinia.Resources.Resources;

    public class BulkDelegateInitFact
    {
        static private readonly Dictionary<string, bool> keyToSpellRecheck = new()
        {
            { "mnuEditTextUnsetUncompressed", false }
        };
        static private readonly Dictionary<string, bool[]> DSMap = new Dictionary<string, bool[]>
        {
        };
        static private readonly Dictionary<string, Data.Base.MenuEntry> LicenseMap = new Dictionary<string, Data.Base.MenuEntry>
        {
            [nameof(frmMain.mnuEditTexts)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextUpperCasing)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextLowerCasing)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextChangeCasing)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextCapitalizeAll)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextCapitalizeFirst)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextKanaFullwidth)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextKanaHalfwidth)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatTextAsianFullToASCII)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuFormatDeleteRLE)] = Data.Base.MenuEntry.NETEXT_ONLY,
            [nameof(frmMain.mnuFormatInsertRLE)] = Data.Base.MenuEntry.NETEXT_ONLY,
            [nameof(frmMain.mnuEditTextAutoTranslate)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextDummyTranslate)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextRemoveTrailingSpaces)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextRemoveLeadingSpaces)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextCopySource1Target)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextClearTarget)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextUncompressTexts)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditTextUnsetUncompressed)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditStateNotEdited)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditStateEdited)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditStateQuestion)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditStateNeedsCorrection)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditStateTranslated)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuEditStateApproved)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsImported)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsNotImported)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsSet1)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsClear1)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsSet2)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsClear2)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsSet3)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsClear3)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsSet4)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsClear4)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsSet5)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsClear5)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuCustomFlagsClearAll)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterUppercase)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterSpelling)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterAmbiguousCompression)] = Data.Base.MenuEntry.ENT_NET,
            [nameof(frmMain.mnuViewFilterUncompressed)] = Data.Base.MenuEntry.ENT_NET,
            [nameof(frmMain.mnuViewFilterChangesToRevision)] = Data.Base.MenuEntry.ENT_NET,
            [nameof(frmMain.mnuViewFilterDigits)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterPunctuation)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterSimTranslation)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterEqualTranslation)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterLength)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterLengthAbs)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterLengthRel)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterFormats)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterTagsAny)] = Data.Base.MenuEntry.NETEXT_ONLY,
            [nameof(frmMain.mnuViewFilterTagsMismatch)] = Data.Base.MenuEntry.NETEXT_ONLY,
            [nameof(frmMain.mnuViewFilterLineCount)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterLineTarget)] = Data.Base.MenuEntry.NETEXT_ONLY,
            [nameof(frmMain.mnuViewFilterUnusedTerminology)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterUsedTerminology)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterNoTerminologyEntry)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterTrmEmpty)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterNoTMMatch)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterTMMatch)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterTMMultiMatches)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterCustomFlags)] = Data.Base.MenuEntry.All,
            [nameof(frmMain.mnuViewFilterCodePage)] = Data.Base.MenuEntry.All,
        };
        static private readonly Dictionary<string, IBareDelegate> BaresMap = new Dictionary<string, IBareDelegate>
        {
            [nameof(frmMain.mnuFormatTextUpperCasing)] = new BareToUpper(),
            [nameof(frmMain.mnuFormatTextLowerCasing)] = new BareToLower(),
            [nameof(frmMain.mnuFormatTextChangeCasing)] = new BareInvertCasing(),
            [nameof(frmMain.mnuFormatTextCapitalizeAll)] = new BareCapitalizeAllWordsFirstLetter(),
            [nameof(frmMain.mnuFormatTextCapitalizeFirst)] = new BareCapitalizeFirstWordFirstLetter(),
            [nameof(frmMain.mnuFormatTextKanaFullwidth)] = new BareKanaToFullWidth(),
            [nameof(frmMain.mnuFormatTextKanaHalfwidth)] = new BareKanaToHalfWidth(),
            [nameof(frmMain.mnuFormatTextAsianFullToASCII)] = new BareKanaToASCII(),
            [nameof(frmMain.mnuFormatDeleteRLE)] = new BareDeleteRLE(),
            [nameof(frmMain.mnuFormatInsertRLE)] = new BareInsertRLE(),
            [nameof(frmMain.mnuEditTextAutoTranslate)] = null,
            [nameof(frmMain.mnuEditTextDummyTranslate)] = new BareDummyTranslate(),
            [nameof(frmMain.mnuEditTextRemoveTrailingSpaces)] = new BareRemoveTrailWS(),
            [nameof(frmMain.mnuEditTextRemoveLeadingSpaces)] = new BareRemoveLeadWS(),
            [nameof(frmMain.mnuEditTextCopySource1Target)] = new BareCopySource(),
            [nameof(frmMain.mnuEditTextClearTarget)] = new BareClearTarget(),
            [nameof(frmMain.mnuEditTextUncompressTexts)] = new BareUnCompress(),
            [nameof(frmMain.mnuEditTextUnsetUncompressed)] = new BareUnsetUncompressed(),
            [nameof(frmMain.mnuEditStateNotEdited)] = new BareEditStateNotEdited(),
            [nameof(frmMain.mnuEditStateEdited)] = new BareEditStateEdited(),
            [nameof(frmMain.mnuEditStateQuestion)] = new BareEditStateQuestion(),
            [nameof(frmMain.mnuEditStateNeedsCorrection)] = new BareEditStateNeedCorr(),
            [nameof(frmMain.mnuEditStateTranslated)] = new BareEditStateTranslated(),
            [nameof(frmMain.mnuEditStateApproved)] = new BareEditStateApproved(),
            [nameof(frmMain.mnuCustomFlagsImported)] = new BareFlagImport(),
            [nameof(frmMain.mnuCustomFlagsNotImported)] = new BareFlagNotImport(),
            [nameof(frmMain.mnuCustomFlagsSet1)] = new BareSetFlag1(),
            [nameof(frmMain.mnuCustomFlagsClear1)] = new BareClearFlag1(),
            [nameof(frmMain.mnuCustomFlagsSet2)] = new BareSetFlag2(),
            [nameof(frmMain.mnuCustomFlagsClear2)] = new BareClearFlag2(),
            [nameof(frmMain.mnuCustomFlagsSet3)] = new BareSetFlag3(),
            [nameof(frmMain.mnuCustomFlagsClear3)] = new BareClearFlag3(),
            [nameof(frmMain.mnuCustomFlagsSet4)] = new BareSetFlag4(),
            [nameof(frmMain.mnuCustomFlagsClear4)] = new BareClearFlag4(),
            [nameof(frmMain.mnuCustomFlagsSet5)] = new BareSetFlag5(),
            [nameof(frmMain.mnuCustomFlagsClear5)] = new BareClearFlag5(),
            [nameof(frmMain.mnuCustomFlagsClearAll)] = new BareClearFlagAll(),
            [nameof(frmMain.mnuViewFilterCustomFlags)] = null,
            [nameof(frmMain.mnuViewFilterCodePage)] = null,
        };
        static private readonly Dictionary<string, System.Type> FilterMap = new Dictionary<string, System.Type>
        {
            [nameof(FilterSpelling)] = typeof(FilterSpelling),
        };
        static private readonly Dictionary<string, Image> ImageMap = new Dictionary<string, Image>
        {
            [nameof(frmMain.mnuFormatTextUpperCasing)] = Resources.fmt_change_lowercase,
            [nameof(frmMain.mnuFormatTextLowerCasing)] = Resources.fmt_change_uppercase,
            [nameof(frmMain.mnuFormatTextChangeCasing)] = Resources.fmt_change_case,
            [nameof(frmMain.mnuFormatTextCapitalizeAll)] = Resources.fmt_change_wordupper,
            [nameof(frmMain.mnuFormatTextCapitalizeFirst)] = null,
            [nameof(frmMain.mnuFormatTextKanaFullwidth)] = Resources.fmt_katakana_fullwidth,
            [nameof(frmMain.mnuFormatTextKanaHalfwidth)] = Resources.fmt_katakana_halfwidth,
            [nameof(frmMain.mnuFormatTextAsianFullToASCII)] = Resources.fmt_asian_ascii,
            [nameof(frmMain.mnuFormatDeleteRLE)] = null,
            [nameof(frmMain.mnuFormatInsertRLE)] = null,
            [nameof(frmMain.mnuEditTextAutoTranslate)] = Resources.edit_text_autotranslation_24,
            [nameof(frmMain.mnuEditTextDummyTranslate)] = Resources.edit_text_autotranslation_24,
            [nameof(frmMain.mnuEditTextRemoveTrailingSpaces)] = Resources.edit_text_autotranslation_24,
            [nameof(frmMain.mnuEditTextRemoveLeadingSpaces)] = Resources.edit_text_autotranslation_24,
            [nameof(frmMain.mnuEditTextCopySource1Target)] = Resources.edit_text_copysourcetotarget_24,
            [nameof(frmMain.mnuEditTextClearTarget)] = Resources.edit_text_deletetarget_24,
            [nameof(frmMain.mnuEditTextUncompressTexts)] = null,
            [nameof(frmMain.mnuEditTextUnsetUncompressed)] = null,
            [nameof(frmMain.mnuEditStateNotEdited)] = Resources.EditState_NotEdited,
            [nameof(frmMain.mnuEditStateEdited)] = Resources.EditState_Edited,
            [nameof(frmMain.mnuEditStateQuestion)] = Resources.EditState_Question,
            [nameof(frmMain.mnuEditStateNeedsCorrection)] = Resources.EditState_NeedsCorrection,
            [nameof(frmMain.mnuEditStateTranslated)] = Resources.EditState_Translated,
            [nameof(frmMain.mnuEditStateApproved)] = Resources.EditState_Approved,
            [nameof(frmMain.mnuCustomFlagsImported)] = Resources.CustomFlagIcon_000__full_24x24,
            [nameof(frmMain.mnuCustomFlagsNotImported)] = Resources.CustomFlagIcon_000__strk_24x24,
            [nameof(frmMain.mnuCustomFlagsSet1)] = Resources.CustomFlagIcon_001__full_24x24,
            [nameof(frmMain.mnuCustomFlagsClear1)] = Resources.CustomFlagIcon_001__strk_24x24,
            [nameof(frmMain.mnuCustomFlagsSet2)] = Resources.CustomFlagIcon_002__full_24x24,
            [nameof(frmMain.mnuCustomFlagsClear2)] = Resources.CustomFlagIcon_002__strk_24x24,
            [nameof(frmMain.mnuCustomFlagsSet3)] = Resources.CustomFlagIcon_003__full_24x24,
            [nameof(frmMain.mnuCustomFlagsClear3)] = Resources.CustomFlagIcon_003__strk_24x24,
            [nameof(frmMain.mnuCustomFlagsSet4)] = Resources.CustomFlagIcon_004__full_24x24,
            [nameof(frmMain.mnuCustomFlagsClear4)] = Resources.CustomFlagIcon_004__strk_24x24,
            [nameof(frmMain.mnuCustomFlagsSet5)] = Resources.CustomFlagIcon_005__full_24x24,
            [nameof(frmMain.mnuCustomFlagsClear5)] = Resources.CustomFlagIcon_005__strk_24x24,
            [nameof(frmMain.mnuCustomFlagsClearAll)] = null,
            [nameof(frmMain.mnuViewFilterUppercase)] = Resources.filter_uppercase,
            [nameof(frmMain.mnuViewFilterSpelling)] = null,
            [nameof(frmMain.mnuViewFilterAmbiguousCompression)] = null,
            [nameof(frmMain.mnuViewFilterUncompressed)] = null,
            [nameof(frmMain.mnuViewFilterChangesToRevision)] = null,
            [nameof(frmMain.mnuViewFilterDigits)] = Resources.qs_filter_digit,
            [nameof(frmMain.mnuViewFilterPunctuation)] = Resources.qs_filter_sign,
            [nameof(frmMain.mnuViewFilterSimTranslation)] = Resources.qs_filter_similarity,
            [nameof(frmMain.mnuViewFilterEqualTranslation)] = Resources.qs_filter_identität,
            [nameof(frmMain.mnuViewFilterLength)] = Resources.qs_filter_textlänge,
            [nameof(frmMain.mnuViewFilterLengthAbs)] = Resources.qs_filter_textlänge,
            [nameof(frmMain.mnuViewFilterLengthRel)] = Resources.qs_filter_textlänge,
            [nameof(frmMain.mnuViewFilterFormats)] = Resources.qs_filter_xml_format,
            [nameof(frmMain.mnuViewFilterTagsAny)] = null,
            [nameof(frmMain.mnuViewFilterTagsMismatch)] = null,
            [nameof(frmMain.mnuViewFilterLineCount)] = Resources.qs_filter_different_line_number,
            [nameof(frmMain.mnuViewFilterLineTarget)] = null,
            [nameof(frmMain.mnuViewFilterUnusedTerminology)] = Resources.qs_filter_term_nicht_benutzt,
            [nameof(frmMain.mnuViewFilterUsedTerminology)] = Resources.qs_filter_term_benutzt,
            [nameof(frmMain.mnuViewFilterNoTerminologyEntry)] = Resources.qs_filter_term_ohne,
            [nameof(frmMain.mnuViewFilterTrmEmpty)] = null,
            [nameof(frmMain.mnuViewFilterNoTMMatch)] = Resources.qs_filter_tm_nicht_benutzt,
            [nameof(frmMain.mnuViewFilterTMMatch)] = Resources.qs_filter_tm_benutzt,
            [nameof(frmMain.mnuViewFilterTMMultiMatches)] = Resources.qs_filter_tm_multiple_übersetzungen,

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
            [nameof(frmMain.mnuViewFilterCustomFlags)] = null,
            [nameof(frmMain.mnuViewFilterCodePage)] = null,
        };
        static private readonly Dictionary<string, string[]> TextMap = new Dictionary<string, string[]>
        {
            [nameof(frmMain.mnuFormatTextUpperCasing)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextUpperCasing), // Context
                nameof(frmMain.mnuFormatTextUpperCasing), // MenuLabel
                "progress.Convert", // Description
                "info.AskFormatAll", // DescriptionAll
                "info.AskFormatAllTitle", // DescriptionAllTitle
                "info.AutoRevConverttoLowerAfter", // RevBefore
		        "info.AutoRevConverttoUpperAfter", // RevAfter
            },
            [nameof(frmMain.mnuFormatTextLowerCasing)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextLowerCasing),
                nameof(frmMain.mnuFormatTextLowerCasing),
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevConverttoLowerBefore",
		        "info.AutoRevConverttoUpperBefore",
            },
            [nameof(frmMain.mnuFormatTextChangeCasing)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextChangeCasing),
                nameof(frmMain.mnuFormatTextChangeCasing),
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevInvertCaseBefore",
		        "info.AutoRevInvertCaseAfter",
            },
            [nameof(frmMain.mnuFormatTextCapitalizeAll)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextCapitalizeAll),
                nameof(frmMain.mnuFormatTextCapitalizeAll),
                "progress.CapitalizeTarget",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevCapitalizationBefore",
		        "info.AutoRevCapitalizationAfter",
            },
            [nameof(frmMain.mnuFormatTextCapitalizeFirst)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextCapitalizeFirst),
                nameof(frmMain.mnuFormatTextCapitalizeFirst),
                "progress.CapitalizeTarget",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevCapitalizationBefore",
		        "info.AutoRevCapitalizationAfter",
            },
            [nameof(frmMain.mnuFormatTextKanaFullwidth)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextKanaFullwidth),
                nameof(frmMain.mnuFormatTextKanaFullwidth),
                "progress.Convert",
                "info.AskKanaFullwidthAll",
                "info.AskKanaFullwidthAllTitle",
                "info.AutoRevConvHalfToFullBefore",
		        "info.AutoRevConvHalfToFullAfter",
            },
            [nameof(frmMain.mnuFormatTextKanaHalfwidth)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextKanaHalfwidth),
                nameof(frmMain.mnuFormatTextKanaHalfwidth),
                "progress.Convert",
                "info.AskKanaHalfwidthAll",
                "info.AskKanaHalfwidthAllTitle",
                "info.AutoRevConvFullToHalfBefore",
		        "info.AutoRevConvFullToHalfAfter",
            },
            [nameof(frmMain.mnuFormatTextAsianFullToASCII)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatTextAsianFullToASCII),
                nameof(frmMain.mnuFormatTextAsianFullToASCII),
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevFullToASCIIBefore",
		        "info.AutoRevFullToASCIIAfter",
            },
            [nameof(frmMain.mnuFormatDeleteRLE)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatDeleteRLE),
                nameof(frmMain.mnuFormatDeleteRLE),
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevDeleteRLEBefore",
		        "info.AutoRevDeleteRLEBefore",
            },
            [nameof(frmMain.mnuFormatInsertRLE)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuFormatInsertRLE),
                nameof(frmMain.mnuFormatInsertRLE),
                "progress.Convert",
                "info.AskFormatAll",
                "info.AskFormatAllTitle",
                "info.AutoRevInsertRLEBefore",
		        "info.AutoRevInsertRLEAfter",
            },
            [nameof(frmMain.mnuEditTextAutoTranslate)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextAutoTranslate),
                nameof(frmMain.mnuEditTextAutoTranslate),
                "info.AutoTranslateShort",
                null,
        		null,
                "info.AutoRevAutoTranslatedDescBefore",
        		"AutoRevAutoTranslatedDescAfter",
            },
            [nameof(frmMain.mnuEditTextDummyTranslate)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextDummyTranslate),
                nameof(frmMain.mnuEditTextDummyTranslate),
                "info.AutoTranslateShort",
                null,
        		null,
                "info.AutoRevAutoTranslatedDescBefore",
        		"AutoRevAutoTranslatedDescAfter",
            },
            [nameof(frmMain.mnuEditTextRemoveTrailingSpaces)] = new string[]
            {
                "frmMain."+nameof(frmMain.HandleClickEditRemoveTrailingSpaces),
                nameof(frmMain.mnuEditTextRemoveTrailingSpaces),
                "progress.removeTrailingSpaces",
                null,
        		null,
                "info.AutoRevRemTrailSpaceDescBefore",
        		"info.AutoRevRemTrailSpaceDescAfter",
            },
            [nameof(frmMain.mnuEditTextRemoveLeadingSpaces)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextRemoveLeadingSpaces),
                nameof(frmMain.mnuEditTextRemoveLeadingSpaces),
                "progress.removeLeadingSpaces",
                null,
        		null,
                "info.AutoRevRemLeadSpaceDescBefore",
        		"info.AutoRevRemLeadSpaceDescAfter",
            },
            [nameof(frmMain.mnuEditTextCopySource1Target)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextCopySource1Target),
                nameof(frmMain.mnuEditTextCopySource1Target),
                "progress.CopyTarget",
                "info.AskReplaceAll",
                "info.AskReplaceAllTitle",
                "info.AutoRevCopySourceDescBefore",
        		"info.AutoRevCopySourceDescAfter",
            },
            [nameof(frmMain.mnuEditTextClearTarget)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextClearTarget),
                nameof(frmMain.mnuEditTextClearTarget),
                "progress.ClearTarget",
                "info.AskDeleteAll",
                "info.Delete",
                "info.AutoRevClearTargetBefore",
        		"info.AutoRevClearTargetAfter",
            },
            [nameof(frmMain.mnuEditTextUncompressTexts)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextUncompressTexts),
                nameof(frmMain.mnuEditTextUncompressTexts),
                "WindowTranslation.UncompressTextsShort",
                "WindowTranslation.UncompressTexts",
                "WindowTranslation.UncompressTextsShort",
                "info.AutoRevUncompressBefore",
        		"info.AutoRevUncompressAfter",
            },
            [nameof(frmMain.mnuEditTextUnsetUncompressed)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuEditTextUnsetUncompressed),
                nameof(frmMain.mnuEditTextUnsetUncompressed),
                "WindowTranslation.UnsetUncompressedShort",
                "WindowTranslation.UnsetUncompressed",
                "WindowTranslation.UnsetUncompressedShort",
                "info.AutoRevUnsetUncmpBefore",
        		"info.AutoRevUnsetUncmpAfter",
            },
            [nameof(frmMain.mnuEditStateNotEdited)] = new string[]
            {
                "frmMain."+nameof(frmMain.NotEdited),
                nameof(frmMain.mnuEditStateNotEdited),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuEditStateEdited)] = new string[]
            {
                "frmMain."+nameof(frmMain.Edited),
                nameof(frmMain.mnuEditStateEdited),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuEditStateQuestion)] = new string[]
            {
                "frmMain."+nameof(frmMain.Question),
                nameof(frmMain.mnuEditStateQuestion),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuEditStateNeedsCorrection)] = new string[]
            {
                "frmMain."+nameof(frmMain.NeedsCorrection),
                nameof(frmMain.mnuEditStateNeedsCorrection),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuEditStateTranslated)] = new string[]
            {
                "frmMain."+nameof(frmMain.Translated),
                nameof(frmMain.mnuEditStateTranslated),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuEditStateApproved)] = new string[]
            {
                "frmMain."+nameof(frmMain.Approved),
                nameof(frmMain.mnuEditStateApproved),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsImported)] = new string[]
            {
                "frmMain."+nameof(frmMain.Imported),
                nameof(frmMain.mnuCustomFlagsImported),
                "progress.Editstate",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsNotImported)] = new string[]
            {
                "frmMain."+nameof(frmMain.Notimported),
                nameof(frmMain.mnuCustomFlagsNotImported),
                "progress.Flags",
                "info.AskEditstateAll",
                "info.AskEditstateAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsSet1)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsSet1),
                nameof(frmMain.mnuCustomFlagsSet1),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsClear1)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsClear1),
                nameof(frmMain.mnuCustomFlagsClear1),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsSet2)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsSet2),
                nameof(frmMain.mnuCustomFlagsSet2),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsClear2)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsClear2),
                nameof(frmMain.mnuCustomFlagsClear2),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsSet3)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsSet3),
                nameof(frmMain.mnuCustomFlagsSet3),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsClear3)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsClear3),
                nameof(frmMain.mnuCustomFlagsClear3),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsSet4)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsSet4),
                nameof(frmMain.mnuCustomFlagsSet4),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsClear4)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsClear4),
                nameof(frmMain.mnuCustomFlagsClear4),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsSet5)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsSet5),
                nameof(frmMain.mnuCustomFlagsSet5),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsClear5)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsClear5),
                nameof(frmMain.mnuCustomFlagsClear5),
                "progress.Flags",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuCustomFlagsClearAll)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuCustomFlagsClearAll),
                nameof(frmMain.mnuCustomFlagsClearAll),
                "progress.",
                "info.AskFlagClearAll",
                "info.AskFlagClearAllTitle",
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterUppercase)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterUppercase),
                nameof(frmMain.mnuViewFilterUppercase),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterSpelling)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterSpelling),
                nameof(frmMain.mnuViewFilterSpelling),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterAmbiguousCompression)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterAmbiguousCompression),
                nameof(frmMain.mnuViewFilterAmbiguousCompression),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterUncompressed)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterUncompressed),
                nameof(frmMain.mnuViewFilterUncompressed),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterChangesToRevision)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterChangesToRevision),
                nameof(frmMain.mnuViewFilterChangesToRevision),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterDigits)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterDigits),
                nameof(frmMain.mnuViewFilterDigits),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterPunctuation)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterPunctuation),
                nameof(frmMain.mnuViewFilterPunctuation),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterSimTranslation)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterSimTranslation),
                nameof(frmMain.mnuViewFilterSimTranslation),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterEqualTranslation)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterEqualTranslation),
                nameof(frmMain.mnuViewFilterEqualTranslation),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterLength)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterLength),
                nameof(frmMain.mnuViewFilterLength),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterLengthAbs)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterLengthAbs),
                nameof(frmMain.mnuViewFilterLengthAbs),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterLengthRel)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterLengthRel),
                nameof(frmMain.mnuViewFilterLengthRel),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterFormats)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterFormats),
                nameof(frmMain.mnuViewFilterFormats),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterTagsAny)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterTagsAny),
                nameof(frmMain.mnuViewFilterTagsAny),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterTagsMismatch)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterTagsMismatch),
                nameof(frmMain.mnuViewFilterTagsMismatch),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterLineCount)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterLineCount),
                nameof(frmMain.mnuViewFilterLineCount),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterLineTarget)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterLineTarget),
                nameof(frmMain.mnuViewFilterLineTarget),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterUnusedTerminology)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterUnusedTerminology),
                nameof(frmMain.mnuViewFilterUnusedTerminology),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterUsedTerminology)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterUsedTerminology),
                nameof(frmMain.mnuViewFilterUsedTerminology),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterNoTerminologyEntry)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterNoTerminologyEntry),
                nameof(frmMain.mnuViewFilterNoTerminologyEntry),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterTrmEmpty)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterTrmEmpty),
                nameof(frmMain.mnuViewFilterTrmEmpty),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterNoTMMatch)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterNoTMMatch),
                nameof(frmMain.mnuViewFilterNoTMMatch),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterTMMatch)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterTMMatch),
                nameof(frmMain.mnuViewFilterTMMatch),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterTMMultiMatches)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterTMMultiMatches),
                nameof(frmMain.mnuViewFilterTMMultiMatches),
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
            [nameof(frmMain.mnuViewFilterCustomFlags)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterCustomFlags),
                nameof(frmMain.mnuViewFilterCustomFlags),
                "progress.Filter",
                null,
                null,
                null,
                null
            },
            [nameof(frmMain.mnuViewFilterCodePage)] = new string[]
            {
                "frmMain."+nameof(frmMain.mnuViewFilterCodePage),
                nameof(frmMain.mnuViewFilterCodePage),
                "progress.Filter",
                null,
                null,
                null,
                null
            }
        };

        public static BulkDelegateInit CreateIniObject(string key)
        {
            if (!TextMap.ContainsKey(key))
                return null;
            return new BulkDelegateInit(
                    LicenseMap[key],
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

        public static IBulkOpDelegate CreateBulkOpDelegate(string key)
        {
            var ini = CreateIniObject(key);
            return new BulkOpGenericUI(ini.Delegate, ini, getSpellRecheck(key));
        }

        public static IBulkOpDelegate CreateBulkOpDelegateShell(string key, BulkDelegateCallBacksBase cb)
        {
            var ini = CreateIniObject(key);
            return new BulkOpGenericShell(ini.Delegate, ini, cb);
        }

        public static IList<IBulkOpDelegate> CreateBulkOpDelegates(IEnumerable<string> keys)
        {
            IList<IBulkOpDelegate> ibodList = new List<IBulkOpDelegate>(keys.Count());
            foreach (var key in keys)
            {
                ibodList.Add(CreateBulkOpDelegate(key));
            }
            return ibodList;
        }

        private static bool getSpellRecheck(string k) => !keyToSpellRecheck.ContainsKey(k) || keyToSpellRecheck[k];
    }
}
