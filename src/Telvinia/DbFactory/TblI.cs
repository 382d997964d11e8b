namespace Telvinia.DbFactory {

    /// <summary>tbl_info: the properties and version of a DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblI {
        public const string tbl_info_name = "tbl_info";
        public const string tbl_info_datafield_currentrevision = "currentrevision";
        public const string tbl_info_datafield_changedfromcurrentrevision = "changed_from_currentrevision";
    }
}
