namespace Telvinia.DbFactory {

    /// <summary>tbl_cultures: the cultures of a translation DB; its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblC {
        public const string tbl_cultures_name = DBC.TBL_CULTURES;
        public const string tbl_cultures_datafield_culture = "culture";
        public const string tbl_cultures_datafield_sourcefileid = DBC.F_SOURCEFILEID_TBL_CULTURES;
    }
}
