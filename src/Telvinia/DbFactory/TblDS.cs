namespace Telvinia.DbFactory {

    /// <summary>tbl_datasource: the imported source files; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblDS {
        public const string tbl_datasource_name = DBC.TBL_DATASOURCE;
        public const string tbl_datasource_datafield_id = "id";
        public const string tbl_datasource_datafield_sourcefilename = DBC.F_SOURCEFILENAME_TBL_DATASOURCE;
        public const string tbl_datasource_datafield_applicationtype = DBC.F_APPLICATIONTYPE_TBL_DATASOURCE;
        public const string tbl_datasource_datafield_sourcefilecrc = "sourcefilecrc";
    }
}
