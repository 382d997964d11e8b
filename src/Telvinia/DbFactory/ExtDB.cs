/*
 * Extension helpers that run SQL text on a DbFacIF, an open DbConnection or a DbTransaction. The
 * DbFacIF overloads open their own connection and dispose it before returning. The DbConnection
 * overloads expect an open connection and leave it open. The DbTransaction overloads build their
 * commands on the transaction's connection. The read helpers return the first column of the first
 * row, and the ReadAll helpers map every row through a caller's function, with an optional
 * progress sink.
 */
namespace Telvinia.DbFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Component;

    public static class ExtDB
    {
        public static Guid ExCmdReadUID(this DbCommand cmd)
        {
            return cmd.ExCmdRead<Guid>();
        }

        /// <summary>
        /// The value is unboxed, so T must match the column's runtime type exactly: an Int64 value
        /// read as int throws InvalidCastException, and so does DBNull.
        /// </summary>
        public static T ExCmdRead<T>(this DbCommand cmd)
        {
            using (DbDataReader q = cmd.ExecuteReader())
            {
                if (q.Read())
                {
                    return (T)q[0];
                }
            }
            // Reached only when the query returns no row; throwing null raises a
            // NullReferenceException.
            throw null;
        }

        public static DbCommand CreateCommand(this DbConnection dbc, string cmdstr)
        {
            DbCommand result = dbc.CreateCommand();
            result.CommandText = cmdstr;
            return result;
        }

        public static long ExCmdReadLong(this DbConnection dbc, string cmdstr)
        {
            return dbc.ExCmdRead<long>(cmdstr);
        }

        public static int ExCmdReadInt(this DbConnection dbc, string cmdstr)
        {
            return dbc.ExCmdRead<int>(cmdstr);
        }

        public static string ExCmdReadStr(this DbConnection dbc, string cmdstr)
        {
            return dbc.ExCmdRead<string>(cmdstr);
        }

        public static List<T> ExCmdReadAll<T>(this DbFacIF dbf, string cmdstr, Func<DbDataReader, T> f)
        {
            // The connection is disposed only after the list is fully built, so f never sees a
            // closed reader.
            using (DbConnection c = dbf.OpenConnection())
            {
                return c.ExCmdReadAll(cmdstr, f);
            }
        }

        public static List<T> ExCmdReadAll<T>(this DbTransaction dba, string cmdstr, Func<DbDataReader, T> f)
        {
            // With int.MinValue and a null sink, no progress is reported.
            return dba.ExCmdReadAll(cmdstr, f, int.MinValue, null);
        }

        public static List<T> ExCmdReadAll<T>(this DbTransaction dba, string cmdstr, Func<DbDataReader, T> f, string dbGetMax, PrgSinkIF ps)
        {
            // dbGetMax runs first as a separate scalar query, and its result becomes the progress
            // total.
            return dba.ExCmdReadAll<T>(cmdstr, f, dba.GetScalarInt2(dbGetMax), ps);
        }

        /// <summary>
        /// The sink is reset to max once, then incremented after each row. f is called while the
        /// reader sits on that row, so it must copy values out rather than keep the reader.
        /// </summary>
        public static List<T> ExCmdReadAll<T>(this DbTransaction dba, string cmdstr, Func<DbDataReader, T> f, int max, PrgSinkIF ps)
        {
            if (ps != null)
            {
                ps.Reset(max);
            }
            List<T> result = new List<T>();
            using (DbCommand cr = dba.CreateCommand(cmdstr))
            using (DbDataReader dr = cr.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(f(dr));
                    if (ps != null)
                    {
                        ps.Inc();
                    }
                }
            }
            return result;
        }

        public static List<T> ExCmdReadAll<T>(this DbConnection dbc, string cmdstr, Func<DbDataReader, T> f)
        {
            // Same flow as the transaction overload, but on a connection the caller keeps open.
            return ExCmdReadAll(dbc, cmdstr, f, int.MinValue, null);
        }

        public static List<T> ExCmdReadAll<T>(this DbConnection dbc, string cmdstr, Func<DbDataReader, T> f, string dbGetMax, PrgSinkIF ps)
        {
            // The count query runs before the main query, on the same connection.
            return dbc.ExCmdReadAll(cmdstr, f, dbc.GetScalarInt2(dbGetMax), ps);
        }

        public static List<T> ExCmdReadAll<T>(this DbConnection dbc, string cmdstr, Func<DbDataReader, T> f, int max, PrgSinkIF ps)
        {
            if (ps != null)
            {
                ps.Reset(max);
            }
            List<T> result = new List<T>();
            using (DbCommand cr = dbc.CreateCommand(cmdstr))
            using (DbDataReader dr = cr.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(f(dr));
                    if (ps != null)
                    {
                        ps.Inc();
                    }
                }
            }
            return result;
        }

        public static T ExCmdRead<T>(this DbConnection dbc, string cmdstr)
        {
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                return q.ExCmdRead<T>();
            }
        }

        public static void ExCmd(this DbConnection dbc, string cmdstr)
        {
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                q.ExecuteNonQuery();
            }
        }

        public static void ExCmd(this DbTransaction dba, string cmdstr)
        {
            using (DbCommand q = dba.CreateCommand(cmdstr))
            {
                q.ExecuteNonQuery();
            }
        }

        public static int exNon(this DbFacIF dbf, string cmdstr, params DbParameter[] ps)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                return dbc.exNon(cmdstr, ps);
            }
        }

        /// <summary>
        /// Parameters are added in the order given, and the returned count is whatever
        /// ExecuteNonQuery reports as affected rows.
        /// </summary>
        public static int exNon(this DbConnection dbc, string cmdstr, params DbParameter[] ps)
        {
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                foreach (var p in ps)
                {
                    q.Parameters.Add(p);
                }
                return q.ExecuteNonQuery();
            }
        }

        public static int exNon(this DbTransaction dba, string cmdstr, params DbParameter[] ps)
        {
            using (DbCommand q = dba.CreateCommand(cmdstr))
            {
                foreach (var p in ps)
                {
                    q.Parameters.Add(p);
                }
                return q.ExecuteNonQuery();
            }
        }

        public static T exSca<T>(this DbFacIF dbf, string cmdstr, params DbParameter[] ps)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                return dbc.exSca<T>(cmdstr, ps);
            }
        }

        /// <summary>
        /// ExecuteScalar returns null when there is no row and DBNull for a SQL NULL. A null cast
        /// to a value type T throws NullReferenceException, and DBNull cast to any T other than
        /// object or DBNull throws InvalidCastException.
        /// </summary>
        public static T exSca<T>(this DbConnection dbc, string cmdstr, params DbParameter[] ps)
        {
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                foreach (var p in ps)
                {
                    q.Parameters.Add(p);
                }
                return (T)q.ExecuteScalar();
            }
        }

        public static T exSca<T>(this DbTransaction dba, string cmdstr, params DbParameter[] ps)
        {
            using (DbCommand q = dba.CreateCommand(cmdstr))
            {
                foreach (var p in ps)
                {
                    q.Parameters.Add(p);
                }
                return (T)q.ExecuteScalar();
            }
        }

        public static long ExCmdReadLongOpenCon(this DbFacIF dbf, string cmdstr)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                return dbc.ExCmdReadLong(cmdstr);
            }
        }

        public static int ExCmdReadIntOpenCon(this DbFacIF dbf, string cmdstr)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                return dbc.ExCmdReadInt(cmdstr);
            }
        }

        public static string ExCmdReadStrOpenCon(this DbFacIF dbf, string cmdstr)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                return dbc.ExCmdReadStr(cmdstr);
            }
        }

        public static void ExCmdOpenCon(this DbFacIF dbf, string cmdstr)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                dbc.ExCmd(cmdstr);
            }
        }

        /// <summary>
        /// Goes through CreateConnection and Open instead of OpenConnection, so no client id update
        /// is done; both factory classes here give CreateConnection a connection string.
        /// </summary>
        public static void ExCmdCreateCon(this DbFacIF dbf, string cmdstr)
        {
            using (DbConnection dbc = dbf.CreateConnection())
            {
                dbc.Open();
                dbc.ExCmd(cmdstr);
            }
        }

        /// <summary>
        /// Adds one to a boxed int result: "select max(id)" returning 41 gives 42. A SQL NULL, as
        /// from max on an empty table, gives 0, and so does any non-int result such as a bigint,
        /// because the type test fails.
        /// </summary>
        public static int GetScalarInt(this DbConnection dbc, string cmdstr)
        {
            object o;
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                o = q.ExecuteScalar();
            }
            if (o is int)
            {
                return ((int)o) + 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Convert.ToInt32 widens or narrows numeric types such as long or decimal. A null result
        /// gives 0, DBNull throws InvalidCastException, and a value outside the int range throws
        /// OverflowException.
        /// </summary>
        public static int GetScalarInt2(this DbConnection dbc, string cmdstr)
        {
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                return Convert.ToInt32(q.ExecuteScalar());
            }
        }

        public static int GetScalarInt2(this DbTransaction dbc, string cmdstr)
        {
            using (DbCommand q = dbc.CreateCommand(cmdstr))
            {
                return Convert.ToInt32(q.ExecuteScalar());
            }
        }

        public static DbCommand CreateCommand(this DbTransaction dba, string cmdstr)
        {
            // Only the transaction's connection is used to create the command.
            DbCommand result = dba.Connection.CreateCommand();
            result.CommandText = cmdstr;
            return result;
        }

        /// <summary>
        /// Behaves like ExCmdCreateCon: a fresh connection is opened and disposed for this one
        /// statement.
        /// </summary>
        public static void ExCmd(this DbFacIF dbf, string cmdstr)
        {
            using (DbConnection dbc = dbf.CreateConnection())
            {
                dbc.Open();
                dbc.ExCmd(cmdstr);
            }
        }

        public static DataTable exFillAll(this DbFacIF dbf, string tblName)
        {
            // The table name is placed into the SQL text as is, without quoting.
            return dbf.exFill("select * from {0};".exFmt(tblName));
        }

        public static DataTable exFill(this DbFacIF dbf, string s)
        {
            using (DbConnection dbc = dbf.OpenConnection())
            {
                return dbf.exFill(dbc: dbc, s: s);
            }
        }

        /// <summary>
        /// DbDataAdapter.Fill opens a closed connection and closes it again afterwards, but leaves
        /// an open one open.
        /// </summary>
        public static DataTable exFill(this DbFacIF dbf, DbConnection dbc, string s)
        {
            DataTable result = new DataTable();
            dbf.CreateDataAdapter(dbc, s).Fill(result);
            return result;
        }
    }
}
