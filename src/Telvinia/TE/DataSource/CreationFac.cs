/*
 * Creates a named item through a shared flow, used here for Postgres terminology databases. Cre
 * first rejects a name that exists() reports, then runs the subclass's Cre2 under a background
 * progress dialog and reports success or failure in message boxes. On an existing name or a caught
 * exception it returns default(T). The terminology subclass checks names against both connected
 * terminologies and the master database list, then creates, initializes and upgrades a new
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.UIForms;

namespace Telvinia.TE.DataSource
{
    public abstract class CreFac<T> : CreationFacIF<T>
    {
        public CreFac(string exists, string suc, string err)
        {
            existsMsg = exists;
            CreMsgSuc = suc;
            CreMsgErr = err;
        }
        protected string existsMsg { get; private set; }
        protected string CreMsgErr { get; private set; }
        protected string CreMsgSuc { get; private set; }

        /// <summary>
        /// Callers can only tell failure by default(T), which is returned both for a duplicate name
        /// and for a caught exception.
        /// </summary>
        public T Cre(string s)
        {
            if (exists(s))
            {
                ExTEMessageBoxIF.ActiveUIFB.ShowError(existsMsg);
                return default(T);
            }
            try
            {
                T res = default(T);
                // res is assigned inside the delegate and read after the dialog call returns.
                ExBackgroundWorkingWF.RunDiaWOKey<PrgSinkIF>((ps) =>
                {
                    res = Cre2(s, ps);
                    return;
                });
                ExTEMessageBoxIF.ActiveUIFB.ShowInfo(CreMsgSuc);
                return res;
            }
            catch (Exception ex)
            {
                ErrorManager.Write(CreMsgErr, ex);
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, CreMsgErr + "\n" + ex.Message);
                return default(T);
            }
        }

        protected abstract T Cre2(String txt, PrgSinkIF ps);

        public abstract bool exists(string s);
        public abstract List<string> getExisting();
    }

    public class CreFacTrmPG : CreFac<Data.Base.TerminologyIF>
    {
        Data.Base.SessionIF s;
        public CreFacTrmPG(Data.Base.SessionIF s)
            : base("frmCreateTerminology.TerminologyExists", "Terminologie Created successfully", "Failed to create terminology")
        {
            this.s = s;
        }
        public override bool exists(string s)
        {
            // getExisting leaves out connected names, so the second check is what catches a name
            // already connected to the session.
            return getExisting().Contains(s) || this.s.Terminologies.DB.Any(p => p.NameShrt == s);
        }

        public override List<string> getExisting()
        {
            var connecteddbnames = s.Terminologies.DB.Select(p => p.NameShrt).ToList();

            // Without a master connection only the connected names remain, and exists still checks
            // those.
            if (((Data.Base.SessionIF1)s).TEMaster == null)
                return new List<string>();

            // Example: the master lists A, B and C and B is connected, so A and C are returned.
            return ((Data.Base.SessionIF1)s).TEMaster.GetDatabaseList(Data.Base.EnumTelviniaDBType.Terminology).Where(p => !connecteddbnames.Any(p2 => p2.Equals(p))).ToList();
        }

        /// <summary>
        /// Steps run in order: create the empty database, fill it using the session's effective
        /// source culture, then upgrade its schema with progress going to ps.
        /// </summary>
        protected override Data.Base.TerminologyIF Cre2(string txt, PrgSinkIF ps)
        {
            ((Data.Base.SessionIF1)s).TEMaster.CreateDatabase(txt, Data.Base.EnumTelviniaDBType.Terminology, false);
            var localdbmanager = new TrmPostgresFac(((Data.Base.SessionIF1)s).TEMaster, txt);
            localdbmanager.Cre(s.DS.EffSrcCul);

            var res = new PostgresDBTerminology(((Data.Base.SessionIF1)s).TEMaster, txt);
            new UpgradeDBTrmPG(res).UpgradeDatabase(ps);
            return res;
        }
    }
}
