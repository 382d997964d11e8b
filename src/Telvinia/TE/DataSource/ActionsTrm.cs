/*
 * Creates, opens, upgrades, version-checks, drops and links PostgreSQL terminology databases for a
 * session and its project. Creation runs CreateDatabase, PrepareTerminology, the table upgrade
 * worker and Open in that order inside a background progress dialog. The checked variants wrap the
 * same steps and turn a DataSourceException into a logged message box and a null result. Version
 * checks read VersionCurrent, retry under a superuser login whenever access is denied, and offer
 * an upgrade when the database is older than VersionLatest. TermiAdd links and opens a terminology
 * only after CheckVersionUpdate has passed.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
    public static class ActionsTrm
    {
        /// <summary>
        /// Exceptions are not caught here. PrepareTerminology must run before the upgrade worker so
        /// the languages and column infos exist when the tables are created. Open comes last so it
        /// sees the finished tables.
        /// </summary>
        public static PostgresDBTerminology CreateUpgradeTermiUncaught2(TEMasterDBIF tem, Cul cul, string name, PrgSinkIF ps)
        {
            // Create a new Database for the terminology
            tem.CreateDatabase(name, EnumTelviniaDBType.Terminology, false);
            PostgresDBTerminology pgtl = new PostgresDBTerminology(tem, name);
            // prepare terminology setting Project language and Table column infos
            pgtl.PrepareTerminology(cul);
            // create tables in the new PG database
            new PGWHidden(new AsyncUpgradeDBTrmPG(pgtl), true).DoWorkerAndWait(false);
            // open the terminolgy setting various options
            pgtl.Open(ps);
            return pgtl;
        }

        public static PostgresDBTerminology CreateUpgradeTermiUncaught(TEMasterDBIF tem, Cul cul, string name, Form invoke)
        {
            PostgresDBTerminology ret = null;
            // The work runs in a background dialog that supplies the progress sink. The result
            // comes out through the captured ret, which stays null if the lambda never assigns it.
            ExBackgroundWorkingWF.RunDiaWOKey<PrgSinkIF>((ps) =>
            {
                ret = CreateUpgradeTermiUncaught2(tem, cul, name, ps);
            });
            return ret;
        }

        /// <summary>
        /// Create terminology named 'name' for tem:TEMasterDBIF with creation project creds like
        /// source language cul.
        /// </summary>
        /// <param name="tem">postgres Database for terminology</param>
        /// <param name="cul">language data of source language(!) of project (used as source language of terminlogoy)</param>
        /// <param name="name">terminology name (i.e. database name without prefix)</param>
        /// <param name="invoke">frm for invoking in related ui</param>
        /// <returns>terminology just created or null when error occurs</returns>
        public static PostgresDBTerminology CreateUpgradeTermi(TEMasterDBIF tem, Cul cul, string name, Form invoke)
        {
            // An existing name is rejected with a message before anything is created, so an
            // existing database is not reused.
            if (tem.TerminologyExists(name))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowError("frmCreateTerminology.TerminologyExists");
                return null;
            }
            // Only a DataSourceException becomes a logged message and a null result; any other
            // exception reaches the caller.
            try
            {
                return CreateUpgradeTermiUncaught(tem, cul, name, invoke);
            }
            catch (DataSourceException e)
            {
                ErrorManager.Write("Could not create terminology", e);
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB,
                    "Failed to create terminology:\n" + e.Message);
                return null;
            }
        }

        public static void DropTermiUnCaught(TEMasterDBIF tem, string name)
        {
            tem.DeleteDatabase(name);
        }

        public static PostgresDBTerminology OpenAndUpgradeTermi(TEMasterDBIF tem, Cul cul,
            string name, Form invoke)
        {
            PostgresDBTerminology ret = null;
            // Runs the overload below inside a progress dialog and passes its result out through
            // the captured ret, as CreateUpgradeTermiUncaught does.
            ExBackgroundWorkingWF.RunDiaWOKey<PrgSinkIF>((ps) =>
            {
                ret = OpenAndUpgradeTermi(tem, cul, name, ps, invoke);
            });
            return ret;
        }
        /// <summary>
        /// Runs the table upgrade before Open, then accepts the terminology only when its source
        /// language matches cul. Messages go through invoke so they reach the UI thread from the
        /// background worker. With a null invoke no message is shown, and only the null result
        /// reports the failure.
        /// </summary>
        public static PostgresDBTerminology OpenAndUpgradeTermi(TEMasterDBIF tem, Cul cul, 
            string name, PrgSinkIF ps, Form invoke)
        {
            PostgresDBTerminology pgt = null;
            try
            {
                // open a terminology on POSTGRES
                pgt = new PostgresDBTerminology(tem, name);
                // prepare columns/languages
                new PGWHidden(new AsyncUpgradeDBTrmPG(pgt), true).DoWorkerAndWait(false);
                // A failed Open yields null with no message.
                if (!pgt.Open(ps))
                {
                    return null;
                }
                // IsSameLng compares the terminology's SrcTech with the project's source language.
                // A mismatch is thrown so it lands in the handler below, which closes and disposes
                // the terminology.
                if (Cul.IsSameLng(pgt.Culs.SrcTech, cul))
                {
                    return pgt;
                }
                else
                    throw new DSETermiCulMismatch();
            }
            catch (DSETermiCulMismatch)
            {
                if (invoke != null)
                {
                    invoke.Invoke(() =>
                    {
                        ExTEMessageBoxIF.ActiveUIFB.ShowError("error.TerminologyLanguageMismatch", cul.Name);
                    });
                }
                pgt?.Close();
                pgt?.Dispose();
                return null;
            }
            catch (DataSourceException e)
            {
                ErrorManager.Write("Could not open terminology", e);
                if (invoke != null)
                {
                    invoke.Invoke(() =>
                    {
                        ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB,
                                "Failed to open terminology:\n" + e.Message);
                    });
                }
                pgt?.Close();
                pgt?.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Drop terminology database name
        /// </summary>
        /// <param name="name">terminology database name</param>
        public static void DropDBTermi(TEMasterDBIF tem, string name)
        {
            // Connects to the meta_info database, because PostgreSQL cannot drop the database a
            // session is connected to. The database name is "term_" plus name; for example, name
            // Glossary drops "term_Glossary".
            ExtDB.ExCmdCreateCon(DBFacFac.PrvPG(tem.ServerPort, tem.Creds, "meta_info", true),
            "drop database {0};".exFmt(QuoteIdent("term_" + name)));
        }

        /// <summary>
        /// Quote a database identifier, keeping its case as CreateDatabase does
        /// </summary>
        private static string QuoteIdent(string ident)
        {
            // Doubles any embedded double quotes and wraps the result in double quotes, so
            // PostgreSQL keeps the identifier's case instead of folding it to lower case. For
            // example, term_A"b becomes "term_A""b".
            return "\"" + ident.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Add terminology to connected terminologies when it is not null (safe)
        /// </summary>
        /// <param name="s">SessionIF</param>
        /// <param name="termi">terminology eg. to be creatd and opened or null in error</param>
        public static void TermiAddSafe(SessionIF s, TerminologyIF termi)
        {
            // A null termi stands for a failed creation or opening, so it is skipped without a
            // message. A DataSourceException from adding becomes a message box; other exceptions
            // propagate.
            if (termi != null)
            {
                try
                {
                    TermiAdd(s, termi);
                }
                catch (DataSourceException e)
                {
                    ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB,
                            "Add Terminology failed:\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Add terminology to connected terminologies.
        /// </summary>
        /// <param name="s">SessionIF</param>
        /// <param name="termi">terminology eg. to be creatd and opened</param>
        public static void TermiAdd(SessionIF s, TerminologyIF termi)
        {
            // If the version check fails or the user declines an upgrade, nothing is linked.
            // Otherwise the connection is stored in the project table, then added to the session
            // list, then opened in a progress dialog.
            if (!CheckVersionUpdate(s, termi))
            {
                return;
            }
            s.Prj.AddTerminologyConnection(termi);
            s.Terminologies.Add(termi);
            ExBackgroundWorkingWF.RunPSDiaWOKey((p) =>
            {
                termi.Open(p);
            });
        }

        public static bool CheckVersionUpdate(this SessionIF s, TerminologyIF term)
        {
            // Terminologies not stored in PostgreSQL have no schema version to check and pass.
            if (!(term is PostgresDBTerminology pgt))
            {
                return true;
            }
            string name = pgt.NameShrt;
            int ver_db;
            // Reading VersionCurrent is retried until it succeeds. Each access denial asks for a
            // superuser login and rebuilds pgt against that login's master. A cancelled login
            // (null) ends the check with false.
            while (true)
            {
                try
                {
                    ver_db = pgt.VersionCurrent;
                    break;
                }
                catch (AccessDeniedException)
                {
                    var teMasterSU = ExtSession.DatabaseLoginSU(s, s.TEMaster.ServerPort);
                    if (teMasterSU == null)
                    {
                        return false;
                    }
                    pgt = new PostgresDBTerminology(teMasterSU, name);
                }
            }
            // An older database is upgraded only with the user's consent, otherwise the result is
            // false. A newer database is refused with an info message. Equal versions pass.
            if (ver_db < pgt.VersionLatest)
            {
                if (ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.UpgradeDatabaseShort", "info.UpgradeDatabaseTerm"))
                {
                    new PGWDialogwKey(new AsyncUpgradeDBTrmPG(pgt), "progress.UpgradeDatabase").DoWorkerAndWait();
                }
                else
                {
                    return false;
                }
            }
            else if (ver_db > pgt.VersionLatest)
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.DatabaseVersionNewer");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike CheckVersionUpdate, a declined upgrade or a newer database removes that
        /// terminology's connection from the project instead of failing. False is returned only
        /// when a superuser login is cancelled. Terminologies whose database does not exist are
        /// skipped.
        /// </summary>
        public static bool CheckDatabaseVersionTrm(SessionIF s, ProjectPropsPG pro, DSDBIF dbds)
        {
            var tem = s.TEMaster;
            int ver_db;
            var n = pro.GetConnectedTerminologies();
            if (n.hasAnyTermi)
            {
                foreach (var t in n.All)
                {
                    if ((t is PostgresDBTerminology pgt) && tem.TerminologyExists(pgt.NameShrt))
                    {
                        string name = pgt.NameShrt;
                        while (true)
                        {
                            try
                            {
                                ver_db = pgt.VersionCurrent;
                                break;
                            }
                            catch (AccessDeniedException)
                            {
                                // tem is replaced by the superuser master and stays in use for the
                                // remaining terminologies in the loop.
                                tem = ExtSession.DatabaseLoginSU(s, tem.ServerPort);
                                if (tem == null)
                                {
                                    return false;
                                }
                                pgt = new PostgresDBTerminology(tem, name);
                            }
                        }
                        if (ver_db < pgt.VersionLatest)
                        {
                            if (ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.UpgradeDatabaseShort", "info.UpgradeDatabaseTerm"))
                            {
                                PGWDialogwKey pgd = new PGWDialogwKey(
                                    new AsyncUpgradeDBTrmPG(pgt), "progress.UpgradeDatabase");
                                pgd.DoWorkerAndWait();
                            }
                            else
                            {
                                pro.RemoveTerminologyConnection(pgt);
                            }
                        }
                        else if (ver_db > pgt.VersionLatest)
                        {
                            ExTEMessageBoxIF.ActiveUIFB.ShowInfo("info.DatabaseVersionNewer");
                            pro.RemoveTerminologyConnection(pgt);
                        }
                    }
                }
            }
            return true;
        }
    }
}
