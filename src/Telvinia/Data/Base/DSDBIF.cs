/*
 * Defines what a database-backed data source must offer on top of DSIF and IDisposable. It adds
 * revision handling, which covers creating, switching to and deleting revisions, reading a
 * revision tree and reading per-text revision history. It also adds lists of connected clients,
 * database names and version numbers, access to compressed items, file import, restore of imported
 * files, and statistics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Telvinia.Component;
namespace Telvinia.Data.Base
{
    public interface DSDBIF : DSIF, IDisposable
    {
        DBProperties DBProperties { get; set; }
        void CreateNewRevision(string rev_text, bool withcontextinformation, PrgSinkIF ps);
        bool RevisionChangeAllowed();
        bool RevisionChangeAllowedByID();
        /// <summary>
        /// There are two client lists: this one is named distinct, and GetConnectedClients further
        /// down is the other.
        /// </summary>
        List<ConClient> getConnectedClientsDistinct();
        void SwitchToRevision(Revision rev, bool withcontextinformation, PrgSinkIF ps);
        /// <summary>
        /// A text is looked up by its tid together with its source and target Cul and texts, and
        /// each match comes back as a TranslationRevision.
        /// </summary>
        List<TranslationRevision> GetRevisionHistory(int tid, Cul srccul, string srctxt, Cul tgtcul, string tgttxt);
        TranslationRevision GetRevisionText(int tid, Cul srccul, Cul tgtcul, int revision);
        void DeleteRevision(PrgSinkIF ps, Revision rev);
        RevisionTree Revisions { get; }
        bool ChangedFromCurrentRevision { get; }
        List<ConClient> GetConnectedClients();
        Cul ReferenceCulture { get; }
        bool HasExactSourcefileMatch(string sourcefile);
        /// <summary>
        /// There are two overloads: one takes a folder and a file name, the other a RestoreData
        /// object.
        /// </summary>
        bool RestoreImportedFiles(string folder, string file);
        bool RestoreImportedFiles(RestoreData rd);

        bool ClearHistory();
        string InternalDatabaseName { get; }
        string DatabaseName { get; }
        /// <summary>
        /// GetDatabaseVersion is a method, while LatestVersion and InitialVersion are properties;
        /// all three are ints.
        /// </summary>
        int GetDatabaseVersion();
        int LatestVersion { get; }
        int InitialVersion { get; }
        List<DataRow> UncompressItem(int id);
        List<DataRow> UncompressItems(int tid);
        ComprTbl GetCompressedItems(int id);
        event UpdateDataHandler evDataUpdate;
        /// <summary>
        /// A DSFileIF is imported into the database for a reference Cul and a target Cul, under
        /// OptsImpFile options.
        /// </summary>
        void ImportDataDB(DSFileIF datasource, Cul refculture, Cul targetculture, OptsImpFile opts, PrgSinkIF ps);
        SourceExistState FileExists(DSFileIF dsf);
        StatisticsNetto getDBStats(bool calctranslated);

    }
}
