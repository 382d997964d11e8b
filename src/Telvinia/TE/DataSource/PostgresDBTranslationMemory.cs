/*
 * Serves a translation memory stored in a Postgres database through the TranslationMemoryBase
 * contract. Every operation opens its own connection from the factory built in the constructor,
 * and the writing methods run their statements in one transaction that is committed at the end or
 * rolled back when an exception is caught. Open checks the schema and reads the main culture, and
 * Open2 fixes the culture pair cp and refills the in-memory cache LoadedTM when the pair changes;
 * most other members depend on cp being set first. Similarity lookups query the database directly,
 * while ImportTmx and CreateEntries set LockChanges so UpdateEntry ignores edits until they
 * finish. After their writes, ImportTmx, CreateEntries and ConvertTemporaryEntries rebuild the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Resources;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// A translation memory managed by a postgres database
    /// </summary>
    public class PostgresDBTranslationMemory : TranslationMemoryBase
    {
        /// <summary>
        /// Connection factory for this one database, created once in the constructor and disposed
        /// by Dispose; each method opens and closes its own connection through it.
        /// </summary>
        internal DbFacIF dbf__ { get; private set; }
        internal TEMasterDBIF TEMaster { get; private set; }
        private readonly SessionIF session_;
        /// <summary>
        /// Reported as LatestVersion and written into the info row when PrepareTranslationMemory
        /// creates the schema.
        /// </summary>
        private const int CURRENT_DB_VERSION = 5;

        /// <summary>
        /// Reads the main culture from the database on each access instead of returning cp.Src.
        /// </summary>
        public override Cul LoadMainCul { get { return AdaDBTM.I.getMainCul(dbf__); } }

        public PostgresDBTranslationMemory(SessionIF s, TEMasterDBIF temaster, string dbname)
        {
            session_ = s;
            TEMaster = temaster;
            DBName = dbname;
            // Built from the master and DBName, so DBName must already be assigned before this
            // line.
            dbf__ = ExtTEMasterDBIF.GetTelviniaDbFactoryTM(TEMaster, DBName);
        }

        /// <summary>
        /// For a database named tm1, the name is "tm1@" followed by the master's ServerPort value.
        /// </summary>
        public override string Name { get { return DBName + '@' + TEMaster.ServerPort; } }
        public string DBName { get; private set; }
        public override int LatestVersion { get { return CURRENT_DB_VERSION; } }
        public override DictionaryType Type { get { return DictionaryType.PGTM; } }

        public override void Open(PrgSinkIF ps)
        {
            // The connection is disposed when the block ends, including when one of the wrapped
            // exceptions is thrown.
            using (var conn = dbf__.OpenConnection())
            {
                try
                {
                    //check if the database has the required tables
                    AdaDBTM.I.getEntryCnt(conn);
                }
                catch (DbException e)
                {
                    // Any DbException from the count query is read as the tables being absent.
                    throw new DataSourceException("Database is not a translation memory", e);
                }
                // The source culture comes from the database; the target of the current pair is
                // kept, or is null when no pair has been set yet.
                try
                {
                    //need to load the main culture
                    cp = new CulPair(AdaDBTM.I.getMainCul(conn), cp?.Tgt);
                }
                catch (Exception)
                {
                    throw new DataSourceException("Postgres Translation Memory could not be opened.");
                }
            }
        }

        public override void PrepareTranslationMemory(Cul srccul)
        {
            // All creation scripts and the info row run in one transaction, so a DbException
            // leaves no half-created schema behind.
            var sql = AdaDB.getScripts("SQLCreateDBTranslationMemory");
            using (var conn = dbf__.OpenConnection())
            {
                // Only a DbException triggers the explicit rollback and the DataSourceException;
                // any other exception propagates unchanged.
                var transaction = conn.BeginTransaction();
                try
                {
                    AdaDB.ExScriptsS(transaction, sql);

                    // The info row stores the creation time, the source culture and
                    // CURRENT_DB_VERSION.
                    AdaDBTM.I.insInfo(dbf__, conn, DateTime.Now, srccul, CURRENT_DB_VERSION);

                    transaction.Commit();
                }
                catch (DbException ex)
                {
                    transaction.Rollback();
                    throw new DataSourceException("Could not prepare database", ex);
                }
            }
        }

        public override List<SimTrnTM> GetSimilarTranslations(PrgSinkIF ps, string text, TEContentType ct, CulPair cp2, bool Culonly, string prj)
        {
            // Compares by language through IsSameLng, not by the full culture, and returns an
            // empty list instead of throwing on a mismatch.
            if (!Cul.IsSameLng(cp2.Src, cp.Src)) return new List<SimTrnTM>();

            List<TUIF> tus = new List<TUIF>();
            using (var conn = dbf__.OpenConnection())
            {
                // All candidate units are loaded here and scored in memory afterward by
                // SimTrnFindDelegate.
                tus = AdaDBTM.I.selTUsTmpOrPrj(ps, dbf__, conn, cp2, prj, Culonly);
            }
            SimTrnFindDelegate tmu = new SimTrnFindDelegate();
            return tmu.GetSimTrns(tus, ps, text, ct, cp2, prj);
        }
        public override void UpdateEntry(TxtPair tp2, TEContentType ct, CulPair cp2, string prj)
        {
            // Set by ImportTmx and CreateEntries while they run, so edits arriving during a bulk
            // write are dropped.
            if (this.LockChanges)
                return;

            //this operation needs to support the ef. It checks if a culture other than the main culture changed.
            if (!cp2.Src.Equals(cp.Src))
                return;

            // Text is converted to the internal tagged form before any lookup, so the queries
            // compare against stored text in the same form.
            TxtCulPair tp = StringOpsXML.TagXMLToTelvinia(ct, new TxtCulPair(tp2, cp2), false, false);

            using (var conn = dbf__.OpenConnection())
            {
                var transaction = conn.BeginTransaction();
                try
                {
                    var chd = DateTime.Now;
                    var tuidTempOrPrj = Guid.Empty;
                    // Two lookups decide the action: the result of selTuCCNotTempOrPrj, and an
                    // entry found by selTUCC with the flag true for the same source text and
                    // project.
                    var entryTempOrPrj = AdaDBTM.I.selTuCCNotTempOrPrj(dbf__, transaction, tp, ct, prj);
                    var entry = AdaDBTM.I.selTUCC(dbf__, transaction, tp.culs, true, ct, tp.src.txt, null, prj);

                    // Three cases. If selTuCCNotTempOrPrj found a match, any flagged entry is
                    // deleted and nothing is inserted. If neither lookup found anything, a new
                    // flagged unit is inserted. If only the flagged entry exists, just its target
                    // text is replaced.
                    if (entryTempOrPrj != null)
                    {
                        if (entry != null)
                            AdaDBTM.I.delTuAndTuvsByTuId(dbf__, transaction, entry.tuid);
                    }
                    else if (entry == null)
                    {
                        //create new entity
                        tuidTempOrPrj = AdaDBTM.I.insTUTUVs(dbf__, transaction, Guid.NewGuid(), prj, ct, TEMaster.Creds.un, chd, tp, true);
                    }
                    else
                    {
                        //update tgt field
                        AdaDBTM.I.updateTUTgtTUV(dbf__, transaction, entry.tuid, chd, TEMaster.Creds.un, tp.tgt.txt);
                    }

                    transaction.Commit();
                    // Events are raised only after the commit. A match from selTuCCNotTempOrPrj
                    // with no flagged entry changed nothing, so it raises no event.
                    if (entryTempOrPrj == null || entry != null)
                    {
                        try
                        {
                            // A removal is announced only when the old entry had a non-empty
                            // target.
                            if (entry != null && !entry.TUVPair.TxtPair.Tgt.exIsNullOrEmpty())
                                OnDataChangedEx(new TMDataChangedEventArgs(entry.exToArray(), TMDataChangeActions.Removal));

                            // The added unit uses the new id when an entry was inserted and the
                            // existing tuid when it was updated; creation and change fields both
                            // take chd and the current user.
                            if (entryTempOrPrj == null)
                                OnDataChangedEx(new TMDataChangedEventArgs(new TUTE(entry == null ? tuidTempOrPrj : entry.tuid, tp.txts, tp.culs, ct, prj, true, chd, TEMaster.Creds.un, chd, TEMaster.Creds.un).exToArray(), TMDataChangeActions.Addition));
                        }
                        catch (Exception e)
                        {
                            // Listener failures are logged only; the data is already committed, so
                            // it is not rolled back.
                            ErrorManager.Write("Failed to Update AutoCompletionProvider from PostgresDBTranslationMemory", e);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Database failures are logged and swallowed, so the caller is not told that
                    // the edit was lost.
                    ErrorManager.Write("TM update failed", e);
                    transaction.Rollback();
                }
            }
        }



        /// <summary>
        /// Deletes directly, without checking LockChanges, raising change events or touching
        /// LoadedTM.
        /// </summary>
        public override void RemoveEntry(Guid id)
        {
            using (var conn = dbf__.OpenConnection())
            {
                using (var transaction = conn.BeginTransaction())
                {
                    AdaDBTM.I.delTuAndTuvsByTuId(dbf__, transaction, id);
                    transaction.Commit();
                }
            }
        }

        public override bool HasTemporaryEntries(string prj)
        {
            return AdaDBTM.I.selCntTuIdsIsTmp(dbf__, prj) > 0;
        }

        /// <summary>
        /// Converts temporary entries into permanent entries
        /// </summary>
        public override void ConvertTemporaryEntries(PrgSinkIF ps, string prj)
        {
            using (var conn = dbf__.OpenConnection())
            {
                var transaction = conn.BeginTransaction();
                try
                {
                    // Loads every entry for the current pair and project with the flag true,
                    // before any changes are made.
                    var retlist = AdaDBTM.I.selTUsCC(ps, dbf__, transaction, cp, true, (TEContentType)(-1), null, null, prj);

                    ExPrgSinkIF.Reset(ps, retlist.Count());

                    for (int i = 0; i < retlist.Count(); i++)
                    {
                        var temp = retlist[i];

                        // Looks for an existing entry with the flag false and the same source
                        // text.
                        var entry = AdaDBTM.I.selTUCC(dbf__, transaction, cp, false, (TEContentType)(-1), temp.TUVPair.TxtPair.Src);

                        // With no such entry, the unit itself gets its flag cleared, and it joins
                        // a group when SelGroupIDCC finds one for the source text. Otherwise the
                        // existing entry's id and this unit's id are passed to xferTuTuvs.
                        if (entry == null)
                        {
                            var grpID = AdaDBTM.I.SelGroupIDCC(dbf__, transaction, cp, temp.TUVPair.TxtPair.Src, false);
                            if (grpID == null)
                                AdaDBTM.I.updTU(dbf__, transaction, temp.tuid, false);
                            else
                                AdaDBTM.I.updTU(dbf__, transaction, temp.tuid, (Guid)grpID, false);
                        }
                        else
                            AdaDBTM.I.xferTuTuvs(dbf__, transaction, entry.tuid, temp.tuid);

                        // Then every remaining flagged entry with the same content type, source
                        // and target is deleted.
                        var noGood = AdaDBTM.I.selTUsCC(ps, dbf__, transaction, cp, true, temp.ct, temp.TUVPair.Src.txt, temp.TUVPair.Tgt.txt);
                        for (int j = 0; j < noGood.Count; j++)
                        {
                            AdaDBTM.I.delTuAndTuvsByTuId(dbf__, transaction, noGood[j].tuid);
                        }

                        ExPrgSinkIF.Inc(ps);
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ErrorManager.Write("Conversion failed.", ex);
                    // The cache is not refreshed on failure, because the exception skips the
                    // updateTM call below.
                    throw new DataSourceException("Conversion failed.", ex);
                }
            }

            // Runs after the connection is closed and rebuilds the cache for the current pair.
            updateTM(ps, cp);
        }

        /// <summary>
        /// Exports all entries to a translation memory exchange file
        /// </summary>
        public override TmxBody ExportTmx()
        {
            // Uses the dummy progress sink, so no progress is reported for the export.
            return TMXFac.GetTMX(dbf__, Name, cp, PrgSinkDummy.I);
        }

        /// <summary>
        /// Gets a list of entries marked as temporary.
        /// </summary>
        public List<TUIF> GetTemporaryEntries(PrgSinkIF ps, CulPair cp2, string prj)
        {
            using (var conn = dbf__.OpenConnection())
            {
                return AdaDBTM.I.selTUsLLOrderByChd(ps, dbf__, conn, cp2, prj, true);
            }
        }

        public bool RequireUpdate(CulPair cp2)
        {
            // Example: a null cp returns true. With cp en→de, a cp2 of en→fr returns true, and
            // en→de returns false.
            return cp == null || !cp2.Src.Equals(cp.Src) || !cp2.Tgt.Equals(cp.Tgt);
        }

        public override void Open2(PrgSinkIF ps, CulPair cp2)
        {
            // An invalid pair throws before the cache or cp is changed.
            if (cp2.isInValid)
                throw new ExcDSCuls();

            if (RequireUpdate(cp2))
                updateTM(ps, cp2);

            // Assigned after updateTM, so if the reload throws, the previous pair stays in place.
            cp = cp2;
        }

        /// <summary>
        /// Defaults to true when the session, its data source or the ini object is null.
        /// </summary>
        public bool UseCulOnly { get { return session_?.DS?.IniObject == null || session_.DS.IniObject.useChkCul; } }

        private void updateTM(PrgSinkIF ps, CulPair cp2)
        {
            // Replaces the whole cache with every unit for cp2 read from the database.
            LoadedTM = new TMRawCache(DBName, true, cp2, AdaDBTM.I.selTUS(ps, dbf__, cp2, UseCulOnly, false));
        }

        /// <summary>
        /// The source culture must equal cp.Src exactly, which is stricter than the language-only
        /// test in GetSimilarTranslations.
        /// </summary>
        public override void ImportTmx(PrgSinkIF ps, TmxBody import)
        {
            //The src culture must be the same
            if (!cp.Src.Equals(import.SrcCul))
                throw new DataSourceException("Different source language in translation memories");

            using (var conn = dbf__.OpenConnection())
            {
                using (var transaction = conn.BeginTransaction())
                {
                    // Cleared again in the finally block, so UpdateEntry resumes after both
                    // success and failure.
                    LockChanges = true;
                    try
                    {
                        ExPrgSinkIF.Reset(ps, import.tus.Count);
                        foreach (var tu in import.tus)
                        {
                            // Progress is counted before each unit, including units that are then
                            // skipped.
                            ExPrgSinkIF.Inc(ps);

                            Guid tuid = tu.tuid;

                            //if the entry is already present in the database, update only target
                            if (AdaDBTM.I.CntTU(dbf__, transaction, tuid) == 1)
                            {
                                //only update, if the culture is present at all
                                if (tu.hasCul(cp.Tgt))
                                {
                                    TUVIF tuv = tu[cp.Tgt];

                                    AdaDBTM.I.updateTUTgtTUV(dbf__, transaction, tuid, tuv.chd, tuv.chu, tuv.txt);
                                }
                            }
                            else
                            {
                                //otherwise create a new entity
                                TUVIF s = tu[cp.Src];
                                // Both the source and the target variant are needed to insert; a
                                // unit missing either one is skipped without an error.
                                TUVIF t = tu[cp.Tgt];

                                if (s != null && t != null)
                                {
                                    //never an xml vlue from a TMX. it is always Tag-TELVINIA-XLat
                                    var txtp = new TxtCulPair(new TxtPair(s.txt, t.txt), cp);
                                    // A fresh Guid and the unit's own tuid are both passed.
                                    // Creator, creation date, changer, change date and project are
                                    // taken from the target variant.
                                    AdaDBTM.I.insTUTUVs(dbf__, transaction, Guid.NewGuid(), t.prj, tu.ct, t.cru, t.crd, t.chu, t.chd, txtp, tu.tmp, tuid);
                                }
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        throw new DataSourceException("Import from XML failed.", e);
                    }
                    finally
                    {
                        LockChanges = false;
                    }
                }
            }
            // Runs only after a successful commit; a failure throws before reaching it, so the
            // cache then keeps its old contents.
            Reload(ps, UseCulOnly);
        }

        public int GetDatabaseVersion()
        {
            using (var conn = dbf__.OpenConnection())
            {
                try
                {
                    // Create a new SQL command to select the version from the tbl_info table
                    var cmd = ExtDB.CreateCommand(conn, "select version from tbl_info");

                    // Execute the command and get the scalar value
                    var result = cmd.ExecuteScalar();

                    // Check the result type and convert if necessary
                    if (result is int)
                    {
                        // Only an int result counts. Any other type, or null when the table has no
                        // row, returns 0.
                        return Convert.ToInt32(result);
                    }

                    // Return 0 if unable to get a valid version
                    return 0;
                }
                catch (DbException ex)
                {
                    // In PostgreSQL, SQLSTATE 42501 is insufficient_privilege, which becomes
                    // AccessDeniedException; other database errors are rethrown with their stack
                    // intact.
                    if ((ex as Npgsql.PostgresException)?.SqlState == "42501")
                    {
                        throw new AccessDeniedException(ex);
                    }

                    throw; // Re-throw the original exception
                }
            }
        }

        

        public override void Reload(PrgSinkIF ps, bool useChkCul)
        {
            // Clears the cache and reloads it for cp, using the UseCulOnly setting rather than the
            // argument.
            LoadedTM = null;
            updateTM(ps, cp);
        }

        public override void Dispose()
        {
            // Disposing the factory is all this does; connections are already closed by each
            // method.
            dbf__.Dispose();
        }

        public override int CreateEntries(PrgSinkIF ps, string prj, CulPair cp2, List<KeyValuePair<TEContentType, TxtPair>> doc)
        {
            DateTime now = DateTime.Now;
            int cnt = 0; // count was implemented, because was already exsting for tm import.
            // Checked before the progress reset, so a mismatch reports no progress.
            if (!cp.Src.Equals(cp2.Src))
                throw new DataSourceException("Translation Memory has a different source culture.");

            ExPrgSinkIF.Reset(ps, doc.Count);

            using (var conn = dbf__.OpenConnection())
            {
                using (var transaction = conn.BeginTransaction())
                {
                    LockChanges = true;
                    try
                    {
                        foreach (var kv in doc)
                        {
                            //update the progrss formular now
                            ExPrgSinkIF.Inc(ps);
                            //fill in txtpair, if src is not defined
                            var contentType = kv.Key;
                            var txt = ExDataRow.getTxtsFT(contentType, kv.Value);
                            // Items with a blank target are skipped but still counted in progress.
                            if (txt.Tgt.exIsNullOrWS())
                                continue;

                            //skip, if the same translation is already present
                            if (AdaDBTM.I.hasEntryCC(dbf__, transaction, cp2, null, contentType, txt.Src, txt.Tgt, null))
                                continue;

                            // delete existing non temporary entries for the same source
                            while (AdaDBTM.I.hasEntryCC(dbf__, transaction, cp2, false, contentType, txt.Src, null, null))
                            {
                                // Each pass deletes the entry that selTUCC returns, and the loop
                                // ends only when hasEntryCC finds no entry with the flag false
                                // left.
                                AdaDBTM.I.delTuAndTuvsByTuId(dbf__, transaction, AdaDBTM.I.selTUCC(dbf__, transaction, cp2, false, contentType, txt.Src).tuid);
                            }

                            // An existing group for the source text is reused, so the new entry
                            // joins it; otherwise a new group is created.
                            Guid grp = AdaDBTM.I.SelOrCreateGroupID(dbf__, transaction, cp2, txt.Src);

                            AdaDBTM.I.insTUTUVs(dbf__, transaction, grp, prj, contentType, TEMaster.Creds.un, now, TEMaster.Creds.un, now, new TxtCulPair(txt, cp2), false);
                            // Counts insertions only. For example, five items with one blank
                            // target and one already present return 3.
                            cnt++;

                            //delete all temp entries after they have been inserted into longlived
                            List<List<Guid>> ids = AdaDBTM.I.FindTemporaryEntries(dbf__, transaction, contentType, cp2, txt);
                            AdaDBTM.I.delTuAndTuvs(dbf__, transaction, ids);
                        }

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new DataSourceException("Error creating translation memory entries", ex);
                    }
                    finally
                    {
                        LockChanges = false;
                        // Runs in the finally block, so the cache is rebuilt for cp2 even after a
                        // failed, rolled-back write.
                        LoadedTM = null;
                        updateTM(ps, cp2);
                    }
                }
            }

            // Returned only on success; on failure the DataSourceException is thrown after the
            // finally block.
            return cnt;
        }

    }
}
