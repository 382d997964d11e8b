namespace Telvinia.DbFactory {

    /// <summary>tbl_revisions: the revisions of a translation DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblRV {
        public const string tbl_revisions_name = "tbl_revisions";
        public const string tbl_revisions_datafield_id = "id";
        public const string tbl_revisions_datafield_revision = "revision";
        public const string tbl_revisions_datafield_parent_rev = "parent_rev";
        public const string tbl_revisions_datafield_comment = "comment";
        public const string tbl_revisions_datafield_createusr = "createusr";
        public const string tbl_revisions_datafield_createdate = "createdate";
        public const string tbl_revisions_datafield_changeusr = "changeusr";
        public const string tbl_revisions_datafield_changedate = "changedate";
    }
}
