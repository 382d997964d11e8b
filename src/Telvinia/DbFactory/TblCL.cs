namespace Telvinia.DbFactory {

    /// <summary>tbl_changelog: the change log the clients poll; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblCL {
        public const string tbl_changelog_name = DBC.TBL_CHANGELOG;
        public const string tbl_changelog_datafield_changelogid = DBC.F_ID_TBL_CHANGELOG;
        public const string tbl_changelog_datafield_clientid = DBC.F_CLIENTID_TBL_CHANGELOG;
        public const string tbl_changelog_datafield_tablename = DBC.F_TABLENAME_TBL_CHANGELOG;
        public const string tbl_changelog_datafield_refid = DBC.F_REFID_TBL_CHANGELOG;
        public const string tbl_changelog_datafield_columnname = DBC.F_COLUMNNAME_TBL_CHANGELOG;
        public const string tbl_changelog_datafield_dtype = DBC.F_DTYPE_TBL_CHANGELOG;
        public const string tbl_changelog_datafield_newvalue = DBC.F_NEWVALUE_TBL_CHANGELOG;
    }
}
