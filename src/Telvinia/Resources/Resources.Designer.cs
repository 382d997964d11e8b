namespace Telvinia.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvinia.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static System.Drawing.Bitmap Bomb => (System.Drawing.Bitmap)ResourceManager.GetObject("Bomb", resourceCulture);
        public static System.Drawing.Bitmap Book => (System.Drawing.Bitmap)ResourceManager.GetObject("Book", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_000__full_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_000__full_12x12", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_000__full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_000__full_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_000__strk_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_000__strk_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_001__full_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_001__full_12x12", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_001__full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_001__full_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_001__strk_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_001__strk_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_002__full_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_002__full_12x12", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_002__full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_002__full_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_002__strk_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_002__strk_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_003__full_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_003__full_12x12", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_003__full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_003__full_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_003__strk_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_003__strk_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_004__full_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_004__full_12x12", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_004__full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_004__full_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_004__strk_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_004__strk_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_005__full_12x12 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_005__full_12x12", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_005__full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_005__full_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_005__strk_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_005__strk_24x24", resourceCulture);
        public static System.Drawing.Bitmap CustomFlagIcon_full_24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("CustomFlagIcon_full_24x24", resourceCulture);
        public static System.Drawing.Bitmap EditState_Approved => (System.Drawing.Bitmap)ResourceManager.GetObject("EditState_Approved", resourceCulture);
        public static System.Drawing.Bitmap EditState_Edited => (System.Drawing.Bitmap)ResourceManager.GetObject("EditState_Edited", resourceCulture);
        public static System.Drawing.Bitmap EditState_NeedsCorrection => (System.Drawing.Bitmap)ResourceManager.GetObject("EditState_NeedsCorrection", resourceCulture);
        public static System.Drawing.Bitmap EditState_NotEdited => (System.Drawing.Bitmap)ResourceManager.GetObject("EditState_NotEdited", resourceCulture);
        public static System.Drawing.Bitmap EditState_Question => (System.Drawing.Bitmap)ResourceManager.GetObject("EditState_Question", resourceCulture);
        public static System.Drawing.Bitmap EditState_Translated => (System.Drawing.Bitmap)ResourceManager.GetObject("EditState_Translated", resourceCulture);
        public static byte[] ExportVorlage => (byte[])ResourceManager.GetObject("ExportVorlage", resourceCulture);
        public static System.Drawing.Icon IconWindowExpanded => (System.Drawing.Icon)ResourceManager.GetObject("IconWindowExpanded", resourceCulture);
        public static System.Drawing.Icon IconWindowTerminology => (System.Drawing.Icon)ResourceManager.GetObject("IconWindowTerminology", resourceCulture);
        public static System.Drawing.Bitmap ImageCopy16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageCopy16x16", resourceCulture);
        public static System.Drawing.Bitmap ImageCopy24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageCopy24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageCut16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageCut16x16", resourceCulture);
        public static System.Drawing.Bitmap ImageCut24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageCut24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageDBNew24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageDBNew24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageDBOpen24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageDBOpen24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageDelete24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageDelete24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageDeleteFilter24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageDeleteFilter24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageDocOpen24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageDocOpen24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageHelp24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageHelp24x24", resourceCulture);
        public static System.Drawing.Bitmap ImagePaste16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImagePaste16x16", resourceCulture);
        public static System.Drawing.Bitmap ImagePaste24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImagePaste24x24", resourceCulture);
        public static System.Drawing.Bitmap ImagePreview24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImagePreview24x24", resourceCulture);
        public static System.Drawing.Bitmap ImagePrint24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImagePrint24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageRedo24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageRedo24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageRemove16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageRemove16x16", resourceCulture);
        public static System.Drawing.Bitmap ImageSave24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageSave24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageSearch24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageSearch24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageSortAsc16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageSortAsc16x16", resourceCulture);
        public static System.Drawing.Bitmap ImageSortDesc16x16 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageSortDesc16x16", resourceCulture);
        public static System.Drawing.Bitmap ImageTELogo => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageTELogo", resourceCulture);
        public static System.Drawing.Bitmap ImageUndo24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageUndo24x24", resourceCulture);
        public static System.Drawing.Bitmap ImageWindowExpand24x24 => (System.Drawing.Bitmap)ResourceManager.GetObject("ImageWindowExpand24x24", resourceCulture);
        public static System.Drawing.Bitmap edit_text_autotranslation_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("edit_text_autotranslation_24", resourceCulture);
        public static System.Drawing.Bitmap edit_text_copysourcetotarget_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("edit_text_copysourcetotarget_24", resourceCulture);
        public static System.Drawing.Bitmap edit_text_deletetarget_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("edit_text_deletetarget_24", resourceCulture);
        public static System.Drawing.Bitmap filter_text_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("filter_text_24", resourceCulture);
        public static System.Drawing.Bitmap filter_uppercase => (System.Drawing.Bitmap)ResourceManager.GetObject("filter_uppercase", resourceCulture);
        public static System.Drawing.Bitmap fmt_asian_ascii => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_asian_ascii", resourceCulture);
        public static System.Drawing.Bitmap fmt_change_case => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_change_case", resourceCulture);
        public static System.Drawing.Bitmap fmt_change_lowercase => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_change_lowercase", resourceCulture);
        public static System.Drawing.Bitmap fmt_change_uppercase => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_change_uppercase", resourceCulture);
        public static System.Drawing.Bitmap fmt_change_wordupper => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_change_wordupper", resourceCulture);
        public static System.Drawing.Bitmap fmt_katakana_fullwidth => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_katakana_fullwidth", resourceCulture);
        public static System.Drawing.Bitmap fmt_katakana_halfwidth => (System.Drawing.Bitmap)ResourceManager.GetObject("fmt_katakana_halfwidth", resourceCulture);
        public static System.Drawing.Bitmap glasses => (System.Drawing.Bitmap)ResourceManager.GetObject("glasses", resourceCulture);
        public static System.Drawing.Bitmap menu_only_space => (System.Drawing.Bitmap)ResourceManager.GetObject("menu_only_space", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_different_line_number => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_different_line_number", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_digit => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_digit", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_identität => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_identität", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_sign => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_sign", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_similarity => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_similarity", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_term_benutzt => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_term_benutzt", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_term_nicht_benutzt => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_term_nicht_benutzt", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_term_ohne => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_term_ohne", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_textlänge => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_textlänge", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_tm_benutzt => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_tm_benutzt", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_tm_multiple_übersetzungen => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_tm_multiple_übersetzungen", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_tm_nicht_benutzt => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_tm_nicht_benutzt", resourceCulture);
        public static System.Drawing.Bitmap qs_filter_xml_format => (System.Drawing.Bitmap)ResourceManager.GetObject("qs_filter_xml_format", resourceCulture);
        public static System.Drawing.Bitmap term_unwort => (System.Drawing.Bitmap)ResourceManager.GetObject("term_unwort", resourceCulture);
        public static System.Drawing.Bitmap win_detail_translation_context_tm => (System.Drawing.Bitmap)ResourceManager.GetObject("win_detail_translation_context_tm", resourceCulture);
        public static System.Drawing.Bitmap win_translation_context => (System.Drawing.Bitmap)ResourceManager.GetObject("win_translation_context", resourceCulture);
        public static System.Drawing.Bitmap win_translation_context_tm => (System.Drawing.Bitmap)ResourceManager.GetObject("win_translation_context_tm", resourceCulture);
        public static System.Drawing.Bitmap win_translation_tm => (System.Drawing.Bitmap)ResourceManager.GetObject("win_translation_tm", resourceCulture);
        public static System.Drawing.Bitmap window_auto_translation_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_auto_translation_24", resourceCulture);
        public static System.Drawing.Bitmap window_compressioninfo_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_compressioninfo_24", resourceCulture);
        public static System.Drawing.Bitmap window_contextinformation_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_contextinformation_24", resourceCulture);
        public static System.Drawing.Bitmap window_contextlinks_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_contextlinks_24", resourceCulture);
        public static System.Drawing.Bitmap window_messages_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_messages_24", resourceCulture);
        public static System.Drawing.Bitmap window_term_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_term_24", resourceCulture);
        public static System.Drawing.Bitmap window_tm_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_tm_24", resourceCulture);
        public static System.Drawing.Bitmap window_versionhistory_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("window_versionhistory_24", resourceCulture);
    }
}
