/*
 * Shared base of the database data sources. The constructor keeps the master and database name and
 * gets the database factory, through which the revision flag and the subclasses reach the
 * database. Export and import are reported as possible, while the database work itself (culture
 * mappings, file import, revisions, compressed items, restoring imported files, connected clients,
 * statistics) is declared here and provided by subclasses. A data update event passes a header id,
 * column and value to listeners.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Ops;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows;

namespace Telvinia.TE.DataSource
{
    // Common base for Database backed data sources given
    // specific interfaces needed.

    public abstract class IDbDataSource : DataSourceBase, DSDBIF
    {
        public bool suspendpolling;     // set to true if cancelling

        /// <summary>
        /// Cached copy of changed_from_currentrevision in tbl_info; the setter of
        /// ChangedFromCurrentRevision writes both.
        /// </summary>
        protected bool changedFromCurrentRev;

        public IDbDataSource(TEMasterDBIF temaster, string dbname)
        {
            TEMaster = temaster;
            DatabaseName = dbname;
            // Made once here from the master and database name; the connection opened in this
            // class comes from it.
            dbf__ = DbFactory.ExtTEMasterDBIF.GetTelviniaDbFactoryTrn(TEMaster, DatabaseName);
        }
        protected internal DbFactory.DbFacIF dbf__ { get; private set; }
        public string DatabaseName { get; private set; }
        public TEMasterDBIF TEMaster { get; private set; }
        public Cul ReferenceCulture { get; protected set; }

        public event UpdateDataHandler evDataUpdate;
        protected void FireDataUpdate(Int32 hid, string col, object val)
        {
            evDataUpdate?.Invoke(hid, col, val);
        }

        /// <summary>
        /// The getter returns only the cached value. The setter does nothing when the value is
        /// unchanged; otherwise it updates every row of tbl_info in its own connection, then caches
        /// the value, so an update that throws leaves the cache as it was.
        /// </summary>
        public bool ChangedFromCurrentRevision
        {
            get
            {
                return changedFromCurrentRev;
            }
            protected internal set             
            {
                if (changedFromCurrentRev != value)
                {
                    using (var con = dbf__.OpenConnection())
                    {
                        DbFactory.ExtDB.exNon(con, "update tbl_info set changed_from_currentrevision=:v", dbf__.CreateParameter("v", DbType.Boolean, value));
                    }
                    changedFromCurrentRev = value;
                }
            }
        }
        public override bool CanExport
        {
            get { return true; }
        }
        public override bool CanImport
        {
            get { return true; }
        }

        public override void ImportData(PrgSinkIF ps, DataTable tbl, Cul srcculture, Cul tgtculture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Restores the imported files described by the restore data.
        /// </summary>
        /// <param name="rd">target file and key of the restorable file</param>
        /// <returns></returns>
        public bool RestoreImportedFiles(RestoreData rd)
        {
            // Passes the full path of the target file as the folder argument and the key as the
            // file argument of the abstract overload.
            return RestoreImportedFiles(rd.TgtFI.FullName, rd.Key);
        }

        public RevisionTree Revisions { get; protected set; }

        public abstract int LatestVersion { get; }
        public abstract int InitialVersion { get; }

        public abstract string InternalDatabaseName { get; }

        public abstract Data.Base.CulEntryColl GetCultureMappings(string filename);


        public abstract void ImportDataDB(DSFileIF datasource, Cul refculture, Cul targetculture, OptsImpFile opts, PrgSinkIF ps);

        public abstract int GetDatabaseVersion();

        public abstract SourceExistState FileExists(DSFileIF fileds);

        public abstract bool ClearHistory();

        public abstract bool RestoreImportedFiles(string folder, string file);

        public abstract ComprTbl GetCompressedItems(int id);

        public abstract List<DataRow> UncompressItem(int id);

        public abstract List<DataRow> UncompressItems(int id);

        public abstract bool HasExactSourcefileMatch(string sourcefile);

        public abstract void CreateNewRevision(string rev_text, bool withcontextinformation, PrgSinkIF ps);

        public abstract bool RevisionChangeAllowed();

        public abstract void SwitchToRevision(Revision rev, bool withcontextinformation, PrgSinkIF ps);

        public abstract List<TranslationRevision> GetRevisionHistory(Int32 tid, Cul srccul, string srctxt, Cul tgtcul, string tgttxt);

        public abstract TranslationRevision GetRevisionText(Int32 tid, Cul srccul, Cul tgtcul, Int32 revision);

        public abstract void DeleteRevision(PrgSinkIF ps, Revision rev);

        public abstract List<ConClient> GetConnectedClients();

        public abstract List<ConClient> GetConnectedClients(DbConnection dbc);

        public abstract StatisticsNetto getDBStats(bool calctranslated);

        public abstract bool RevisionChangeAllowedByID();


        /// <summary>
        /// Query only distinct host values
        /// </summary>
        /// <returns></returns>
        public abstract List<ConClient> getConnectedClientsDistinct();
    }
}
