/*
 * Creates a terminology database. The factory addresses the database dbname with the prefix
 * "term_", and Cre runs the creation scripts and writes table info for the source culture in one
 * transaction.
 */
using System;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
    public class TrmPostgresFac
    {
        DbFactory.DbFacIF dbf;

        public TrmPostgresFac(Data.Base.TEMasterDBIF master, string dbname)
        {
            dbf = DbFactory.ExtTEMasterDBIF.GetTelviniaDbFactory(master, "term_", dbname, true);
        }

        public void Cre(Data.Base.Cul srcculture)
        {
            var lst = DbFactory.AdaDB.getScripts("SQLCreateDBTerm", null);
            using (var con = dbf.OpenConnection())
            {
                using (var action = con.BeginTransaction())
                {
                    // The scripts run before the try, so their errors propagate unwrapped and skip
                    // the explicit rollback below.
                    DbFactory.AdaDB.ExScriptsS(action, lst);
                    try
                    {
                        DbFactory.AdaDBTerm.I.updTblInfo(dbf, action, srcculture);
                        // Commit comes only after the table info is written; a failure there rolls
                        // back and is reported as DataSourceException.
                        action.Commit();
                    }
                    catch (Exception ex)
                    {
                        action.Rollback();
                        throw new Data.Base.DataSourceException("Could not create database", ex);
                    }
                }
            }
        }
    }
}
