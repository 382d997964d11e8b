namespace Telvinia.DbFactory {

    /// <summary>tbl_rowlock: the cells locked by users; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblRL {
        public const string tbl_rowlock_name = DBC.TBL_ROWLOCK;
        public const string tbl_rowlock_datafield_sourcetable = DBC.F_SOURCETABLE_TBL_ROWLOCK;
        public const string tbl_rowlock_datafield_tid = DBC.F_TID_TBL_ROWLOCK;
        public const string tbl_rowlock_datafield_culture = DBC.F_CULTURE_TBL_ROWLOCK;
        public const string tbl_rowlock_datafield_columnname = DBC.F_COLUMNNAME_TBL_ROWLOCK;
        public const string tbl_rowlock_datafield_usersessionid = DBC.F_USERSESSIONID_TBL_ROWLOCK;
    }
}
