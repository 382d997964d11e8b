/*
 * Holds a table from PostgreSQL type names to CLR types, and reports a parameter's type name in
 * the Npgsql or the generic form.
 */
namespace Telvinia.DbFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using Npgsql;

    public static class DBTypeMappingPostgres
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer. Several aliases share one CLR type:
        /// "integer" and "int4" both map to int, and "bigint", "int8" and "oid" to long. Geometric
        /// and network types map to object, all time and timestamp names map to DateTime, and
        /// "char" maps to char while "bpchar" maps to string.
        /// </summary>
        public static readonly Dictionary<string, Type> NpgsqlDbTypeStringMappings = GetNpgsqlDbTypeStringMappings();

        private static Dictionary<string, Type> GetNpgsqlDbTypeStringMappings()
        {
            return new Dictionary<string, Type>
            {
                { "unknown", typeof(string) },
                { "integer", typeof(int) },
                { "bigint", typeof(long) },
                { "int8", typeof(long) },
                { "oid", typeof(long) },
                { "bit", typeof(bool) },
                { "bool", typeof(bool) },
                { "box", typeof(object) },
                { "bytea", typeof(byte[]) },
                { "char", typeof(char) },
                { "bpchar", typeof(string) },
                { "circle", typeof(object) },
                { "date", typeof(DateTime) },
                { "float8", typeof(double) },
                { "inet", typeof(object) },
                { "int4", typeof(int) },
                { "line", typeof(object) },
                { "lseg", typeof(object) },
                { "money", typeof(decimal) },
                { "numeric", typeof(decimal) },
                { "path", typeof(object) },
                { "point", typeof(object) },
                { "polygon", typeof(object) },
                { "float4", typeof(float) },
                { "refcursor", typeof(string) },
                { "int2", typeof(short) },
                { "text", typeof(string) },
                { "time", typeof(DateTime) },
                { "timetz", typeof(DateTime) },
                { "timestamp", typeof(DateTime) },
                { "timestamp with time zone", typeof(DateTime) },
                { "varchar", typeof(string) },
                { "character varying", typeof(string) },
                { "name", typeof(string) },
            };
        }

        /// <summary>
        /// An NpgsqlParameter yields its NpgsqlDbType enum name, such as "Integer"; any other
        /// non-null parameter yields its DbType name, such as "Int32". A null p fails the type test
        /// and then throws on p.DbType.
        /// </summary>
        public static string GetNativeTypeName(DbParameter p)
        {
            if (!(p is NpgsqlParameter))
            {
                return p.DbType.ToString();
            }
            else
            {
                return ((NpgsqlParameter)p).NpgsqlDbType.ToString();
            }
        }
    }
}
