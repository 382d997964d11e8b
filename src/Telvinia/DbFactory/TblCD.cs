namespace Telvinia.DbFactory {

    /// <summary>tbl_column_definitions: the column definitions of a translation DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblCD {
        public const string tbl_column_definitions_name = DBC.TBL_COLUMN_DEFS;
    }
}
