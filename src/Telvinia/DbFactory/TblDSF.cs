namespace Telvinia.DbFactory {

    /// <summary>tbl_datasource_files: the stored source files; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblDSF {
        public const string tbl_datasource_files_name = DBC.TBL_DATASOURCE_FILES;
    }
}
