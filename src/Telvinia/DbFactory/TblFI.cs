namespace Telvinia.DbFactory {

    /// <summary>tbl_fontinfo: the fonts of a translation DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblFI {
        public const string tbl_fontinfo_name = "tbl_fontinfo";
        public const string tbl_fontinfo_datafield_id = "id";
        public const string tbl_fontinfo_datafield_fontref = "fontref";
    }
}
