/*
 * Reads the four audit columns of the current row into a CreChgUsrDate, passing the change date
 * before the create date; a DBNull in any column makes its direct cast throw InvalidCastException.
 */
namespace Telvinia.DbFactory
{
    using System;
    using System.Data.Common;
    using Data.Base;

    public static class ExDR
    {
        public static CreChgUsrDate ReadCreChgUsrDate(this DbDataReader dr)
        {
            return new CreChgUsrDate((DateTime)dr["changedate"], (DateTime)dr["createdate"], (string)dr["changeusr"], (string)dr["createusr"]);
        }
    }
}
