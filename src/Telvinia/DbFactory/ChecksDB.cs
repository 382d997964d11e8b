/*
 * Checks whether a named translation database or translation memory exists. Each check builds a
 * new TEMasterDB over the given DBAccess and asks it for the name. The Throw variants turn a
 * failed check into ExcDBNotExists or ExcDBExists carrying the name, and return true otherwise.
 * This lets callers use a check as a guard in one line.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory
{
    public static class ChecksDB
    {
        /// <summary>
        /// A new TEMasterDB is created on every call, so no state carries over between checks.
        /// </summary>
        public static TEMasterDBIF creTEM(DBAccess dba)
        {
            return new TEMasterDB(dba, true);
        }

        public static bool TrnExists(DBAccess dba, string s)
        {
            return creTEM(dba).TranslationDatabaseExists(s);
        }

        public static bool TMExists(DBAccess dba, string s)
        {
            return creTEM(dba).TranslationMemoryExists(s);
        }

        /// <summary>
        /// Returns true or throws; it never returns false.
        /// </summary>
        public static bool TrnExistsThrow(DBAccess dba, string s)
        {
            if (!ChecksDB.TrnExists(dba, s))
            {
                throw new ExcDBNotExists(s);
            }

            return true;
        }

        /// <summary>
        /// Guard for creating a translation database: it throws ExcDBExists when the name is
        /// already taken.
        /// </summary>
        public static bool TrnNotExistsThrow(DBAccess dba, string s)
        {
            if (ChecksDB.TrnExists(dba, s))
            {
                throw new ExcDBExists(s);
            }

            return true;
        }

        public static bool TMExistsThrow(DBAccess dba, string s)
        {
            if (!ChecksDB.TMExists(dba, s))
            {
                throw new ExcDBNotExists(s);
            }

            return true;
        }

        public static bool TMNotExistsThrow(DBAccess dba, string s)
        {
            if (ChecksDB.TMExists(dba, s))
            {
                throw new ExcDBExists(s);
            }

            return true;
        }
    }
}
