namespace Telvinia.DbFactory {

    /// <summary>tbl_lengthinfo: the length limits of a translation DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblL {
        public const string tbl_lengthinfo_name = "tbl_lengthinfo";
    }
}
