namespace Telvinia.DbFactory {

    /// <summary>tbl_translation: the texts, one row per text and culture; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblTD {
        public const string tbl_translation_name = "tbl_translation";
        public const string tbl_translation_datafield_id = "id";
        public const string tbl_translation_datafield_tid = "tid";
        public const string tbl_translation_datafield_culture = "culture";
        public const string tbl_translation_datafield_txt = "txt";
        public const string tbl_translation_datafield_createdate = "createdate";
        public const string tbl_translation_datafield_createusr = "createusr";
        public const string tbl_translation_datafield_changedate = "changedate";
        public const string tbl_translation_datafield_changeusr = "changeusr";
        public const string tbl_translation_datafield_editstate = "editstate";
        public const string tbl_translation_datafield_customflags = "customflags";
    }
}
