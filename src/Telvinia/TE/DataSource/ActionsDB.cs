/*
 * Runs scripted jobs on translation databases: create one and import files, pretranslate from a
 * translation memory, fill dummy translations, write offer statistics, and drop a database. Each
 * job except the drop opens a PostgreSQL data source by name inside a using block, so the
 * connection is disposed when the job ends. The jobs that open an existing database call Open,
 * InitIni and SetSourceAndTargetCulturesFromIni in that order before any step that reads
 * db.EffCuls.
 */
using Telvinia.Component;
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource {
    public static class ActionsDB {


        /// <summary>
        /// Creates the database through ActionsDSTrn.CreatePGDSSilent, which also brings it to the
        /// latest schema version, then applies properties and languages and imports the given
        /// files.
        /// </summary>
        public static void CreateDB(SessionIF s, PrgSinkIF ps, string dbn, CulPair cp, DBPropertiesIF dbp, IEnumerable<string> files) {
            using (PostgreSQLDataSource db = ActionsDSTrn.CreatePGDSSilent(s, dbn, "C:\\custom\\dev\\304\\Release\\20 TE Client\\TranslationEditor\\bin\\x86\\Debug")) {
                // Builds a DBProperties from the new source's current properties, applies dbp
                // through @set, and assigns the result back to the source.
                DBProperties tdbp = new DBProperties(db.DBProperties);
                tdbp.@set(dbp);
                db.DBProperties = tdbp;

                db.IniObject.Language.setLngSrc(cp.Src);
                db.IniObject.Language.setLngTgt(cp.Tgt);

                files.exForEach(p => {
                    ActionsDSFile.Import(ps, db, p);
                });
                // The default ini is created after all files are imported, and Save writes it
                // before the source is disposed.
                ExIniObject.CreateDefaultIni(s, db);
                db.IniObject.Save(false);
            }
        }

        public static void MatchWithTM(SessionIF s, PrgSinkIF ps, string dbn, string tmn, ServerPort sp) {
            using (PostgreSQLDataSource db = new PostgreSQLDataSource(s, dbn)) {
                db.Open(ps);
                ExIniObject.InitIni(s, db);
                db.SetSourceAndTargetCulturesFromIni();
                // The memory is looked up by a "name@serverport" string built from tmn and sp.
                TranslationMemoryIF tm = ActionsTM.getPGTM(s, ExString.exFmt("{0}@{1}", tmn, sp));
                tm.Open(ps);
                tm.Open2(ps, db.EffCuls);
                BulkDelegateCallBacksShell cb = new BulkDelegateCallBacksShell(s, db, tm);
                // The bulk operation keyed "mnuEditTextClearTarget" is started before TMTranslate
                // runs over the database.
                IBulkDelegate deleg = BulkDelegateInitFact.CreateBulkOpDelegateShell("mnuEditTextClearTarget", cb);
                deleg.Start();
                ActionsTM.TMTranslate(s, tm.LoadedTM, db, true, false, false);
            }
        }




        public static void FillDummy(SessionIF s, PrgSinkIF ps, string dbn) {
            using (PostgreSQLDataSource db = new PostgreSQLDataSource(s, dbn)) {
                db.Open(ps);
                ExIniObject.InitIni(s, db);
                db.SetSourceAndTargetCulturesFromIni();
                
                // No translation memory is involved here, so the callbacks get null in its place.
                BulkDelegateCallBacksShell cb = new BulkDelegateCallBacksShell(s, db, null);
                BulkDelegateInit init = BulkDelegateInitFact.CreateIniObject("mnuEditTextDummyTranslate");
                IBareDelegate bd1s = new BareDummyTranslate();
                AbsBulkOpDelegate1 deleg = new BulkOpDummyTranslateShell(bd1s, init, cb, db.EffCuls);
                deleg.Start();
            }
        }






        public static void CreDBAngebotExpStats(SessionIF s, PrgSinkIF ps, string dbn, AngebotTextGroups trips, AngebotExtraGroups extras, string fnKalk, ApplicationType app) {
            using (PostgreSQLDataSource db = new PostgreSQLDataSource(s, dbn)) {
                db.Open(ps);
                ExIniObject.InitIni(s, db);
                db.SetSourceAndTargetCulturesFromIni();
                db.GetTranslations(ps);
                AngebotGroupCols CCols = trips.Cols;
                // Statistics for the extras are built on top of the trip statistics, so sp must
                // exist first.
                StatsPossATG sp = new StatsPossATG(trips);
                StatsPossExtras se = new StatsPossExtras(extras, sp);
                // Writes to fnKalk in a fixed order: statistics, extras, header formats, formats
                // for trips and extras, then sums.
                StatsFormatterNettoIntouch.SaveStats2(db, fnKalk, db.EffCuls, db.DBProperties.ProjektNummer, db.DBProperties.OrgName, ExApplicationType.toNameFull(app), ps, trips);
                StatsFormatterNettoIntouch.SaveExtras(extras, fnKalk, se, ps);
                StatsFormatterNettoIntouch.AngebotAddFmtsHead(ps, fnKalk);
                StatsFormatterNettoIntouch.AngebotAddFmts(ps, fnKalk, CCols, sp);
                StatsFormatterNettoIntouch.AngebotAddFmts(ps, fnKalk, CCols, se);
                StatsFormatterNettoIntouch.AngebotAddSums(ps, fnKalk, CCols, sp);
                StatsFormatterNettoIntouch.AngebotAddSums(ps, fnKalk, se);
            }
        }





        public static bool DropDBFinal(SessionIF s, string dbn, bool del) {
            return s.TEMaster.DeleteDatabaseFinal(dbn, del);
        }



    }
}
