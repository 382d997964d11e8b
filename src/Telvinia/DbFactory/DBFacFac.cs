/*
 * Static entry points that build PostgreSQL factories: every PrvPG overload ends in a new
 * DBFacPrvPostgres, and ClearAllPools empties Npgsql's connection pools.
 */
namespace Telvinia.DbFactory
{
    using Data.Base;
    using Npgsql;

    public static class DBFacFac
    {
        public static void ClearAllPools()
        {
            NpgsqlConnection.ClearAllPools();
        }

        public static DbFacIF PrvPGHCRZalberix(string prefix, string dbname)
        {
            // prefix and dbname are joined with no separator, so a prefix that needs an underscore
            // must already end with one.
            return PrvPG(DBAccess.hcrAtZalberix, prefix + dbname);
        }

        public static DbFacIF PrvPG(ServerPort sp, Creds cr, string dbname, bool useSalt = true)
        {
            return PrvPG(new DBAccess(sp, cr), dbname, useSalt: useSalt);
        }

        public static DbFacIF PrvPG(DBAccess dbacc, string dbname, bool useSalt = true)
        {
            return new DBFacPrvPostgres(dbacc, dbname, useSalt: useSalt);
        }
    }
}
