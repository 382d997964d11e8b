namespace Telvinia.DbFactory {

    /// <summary>tbl_translation_header: the rows of a translation DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblTH {
        public const string tbl_translation_header_name = "tbl_translation_header";
        public const string tbl_translation_header_datafield_id = "id";
        public const string tbl_translation_header_datafield_lineno = "lineno";
        public const string tbl_translation_header_datafield_source = DBC.F_SOURCEFILEID_TBL_TRANS_HEADER;
        public const string tbl_translation_header_datafield_translatable = "translatable";
        public const string tbl_translation_header_datafield_contenttype = "contenttype";
    }
}
