/*
 * Builds PostgreSQL factories on the master's server and credentials for a database named prefix
 * plus name, with a null prefix treated as empty. GetTelviniaDbFactoryTrn("sales") targets
 * "trans_sales", and GetTelviniaDbFactoryMETA targets "meta_info".
 */
namespace Telvinia.DbFactory
{
    using Data.Base;

    public static class ExtTEMasterDBIF
    {
        public static DbFacIF GetTelviniaDbFactoryMETA(this TEMasterDBIF t)
        {
            return t.GetTelviniaDbFactory(null, "meta_info");
        }

        public static DbFacIF GetTelviniaDbFactoryTrn(this TEMasterDBIF t, string dbname)
        {
            return t.GetTelviniaDbFactory("trans_", dbname);
        }

        public static DbFacIF GetTelviniaDbFactoryTrm(this TEMasterDBIF t, string dbname)
        {
            return t.GetTelviniaDbFactory("term_", dbname);
        }

        public static DbFacIF GetTelviniaDbFactoryTM(this TEMasterDBIF t, string dbname)
        {
            return t.GetTelviniaDbFactory("tm_", dbname);
        }

        public static DbFacIF GetTelviniaDbFactory(this TEMasterDBIF t, string dbname)
        {
            return t.GetTelviniaDbFactory(null, dbname);
        }

        public static DbFacIF GetTelviniaDbFactory(this TEMasterDBIF t, string prefix, string db, bool useSalt = true)
        {
            return DBFacFac.PrvPG(t.ServerPort, t.Creds, (prefix ?? string.Empty) + db, useSalt);
        }
    }
}
