/*
 * Maps CLR types to ADO.NET DbType values and back. The two reverse lookups scan the same single
 * table and throw KeyNotFoundException when nothing matches.
 */
namespace Telvinia.DbFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public static class DBTypeMapping
    {
        /// <summary>
        /// Built once when the class is first used and shared by all callers; each DbType in it
        /// appears under only one key, so each reverse lookup can find at most one match.
        /// </summary>
        public static readonly Dictionary<Type, DbType> DbTypeMappings = GetDbTypeMappings();

        private static Dictionary<Type, DbType> GetDbTypeMappings()
        {
            return new Dictionary<Type, DbType>
            {
                { typeof(bool),     DbType.Boolean },
                { typeof(byte),     DbType.Byte },
                { typeof(byte[]),   DbType.Binary },
                { typeof(DateTime), DbType.DateTime },
                { typeof(decimal),  DbType.Decimal },
                { typeof(double),   DbType.Double },
                { typeof(float),    DbType.Single },
                { typeof(Guid),     DbType.Guid },
                { typeof(short),    DbType.Int16 },
                { typeof(int),      DbType.Int32 },
                { typeof(long),     DbType.Int64 },
                { typeof(object),   DbType.Object },
                { typeof(string),   DbType.String },
                { typeof(TimeSpan), DbType.Time },
                { typeof(ushort),   DbType.UInt16 },
                { typeof(uint),     DbType.UInt32 },
                { typeof(ulong),    DbType.UInt64 }
            };
        }

        /// <summary>
        /// Checks each entry in turn. Since each DbType is listed once, the order of the scan does
        /// not change the result: DbType.Int32 gives typeof(int), while DbType.Currency is absent
        /// and throws.
        /// </summary>
        public static Type GetTypeFromDbType(DbType t)
        {
            foreach(var k in DbTypeMappings.Keys)
            {
                if (DbTypeMappings[k] == t)
                {
                    return k;
                }
            }
            throw new KeyNotFoundException("unsupported data type");
        }

        /// <summary>
        /// Compares against the exact enum name, case included: "Int32" gives typeof(int), but
        /// "int32" throws. It accepts the DbType.ToString() form that GetNativeTypeName returns for
        /// parameters that are not Npgsql ones.
        /// </summary>
        public static Type GetTypeFromDBTypeString(string t)
        {
            foreach (var k in DbTypeMappings.Keys)
            {
                if (DbTypeMappings[k].ToString() == t)
                {
                    return k;
                }
            }
            throw new KeyNotFoundException("unsupported data type");
        }
    }
}
