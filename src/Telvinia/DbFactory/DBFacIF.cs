/*
 * Declares a factory that creates, opens and describes database connections through the
 * System.Data.Common base types. It also builds adapters and parameters, lists a table's columns,
 * and exposes name parts and a client Guid. It extends IDisposable, so implementations can sit in
 * using blocks.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory {

    public interface DbFacIF : IDisposable {
        DbConnection CreateConnection();
        DbConnectionStringBuilder CreateConnectionSB();
        /// <summary>
        /// TMXFac and TermCollFacDB call this without arguments, so updateid stays false for them.
        /// </summary>
        DbConnection OpenConnection(bool updateid = false);

        DbDataAdapter CreateDataAdapter();
        DbParameter CreateParameter();
        DbParameter CreateParameter(string pname, System.Data.DbType ptype);
        DbParameter CreateParameter(string pname, System.Data.DbType ptype, object pvalue);
        DbDataAdapter CreateDataAdapter(DbConnection dbc, string cmdstr);
        List<string> GetColumns(DbConnection dbc, string table);

        DBAccess DBAccess { get; }
        string DBRaw { get; }
        string DBWithoutPrefix { get; }
        string DBPrefix { get; }
        Guid ClientId { get; }
    }
}
