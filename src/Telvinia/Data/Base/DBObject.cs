/*
 * Base class for persisted records, carrying four audit fields: who created the record, when, who
 * last changed it, and when. Project, Task, TaskDefinition and User inherit these fields, and
 * ReadUsrDate fills them from a database row.
 */
using System;
using System.Data.Common;

namespace Telvinia.Data.Base
{
    [Serializable]
    public abstract class DBObject
    {
        #region Constructors

        public DBObject()
        {

        }

        #endregion Constructors

        #region Operations

        /// <summary>
        /// Reads the columns by name. A DBNull user column makes the string cast throw
        /// InvalidCastException.
        /// </summary>
        public void ReadUsrDate( DbDataReader dr ) {
            this.CreateUser   = (string)    dr["createuser"];
            this.CreateDate   = Convert.ToDateTime( dr["createdate"] );
            this.ChangeUser   = (string)    dr["changeuser"];
            this.ChangeDate   = Convert.ToDateTime( dr["changedate"] );
        }

        #endregion Operations

        #region Properties

        public string CreateUser 	    { get; set; }
      
        public DateTime CreateDate 	    { get; set; }

        public string ChangeUser 	    { get; set; }

        public DateTime ChangeDate      { get; set; }

        #endregion Properties
    }
}
