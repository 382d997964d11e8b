namespace Telvinia.DbFactory {

    /// <summary>tbl_expand: the compression: each row to the row holding its texts; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblX {
        public const string tbl_expand_name = "tbl_expand";
        public const string tbl_expand_datafield_fullid = DBC.F_FULLID_TBL_EXPAND;
        public const string tbl_expand_datafield_compressid = "compressid";
    }
}
