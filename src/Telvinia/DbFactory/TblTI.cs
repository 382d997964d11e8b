namespace Telvinia.DbFactory {

    /// <summary>tbl_contextinformation: the context information (images, HTML); its name and the columns the code names (values of DBC where it has them)</summary>
    public static class TblTI {
        public const string tbl_contextinformation_name = "tbl_contextinformation";
    }
}
