/*
 * Loads the target cultures and term collection from the database, keeps only the relations that
 * hold the source culture and at least one target, and writes them to a TBX file. readData sets
 * the fields that procData reads, and procData builds the list that writData exports, so the three
 * must run in that order.
 */
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.DbFactory;

namespace Telvinia.TE.Ops
{
    public class ActionExportTermTbxMulti : ActionExportTerm
    {
        public override string Cmd
        {
            get
            {
                return "exportTermTbx";
            }
        }

        public ActionExportTermTbxMulti(CACmd l): base(l, true)
        {
        }

        protected TCIF getTC(out List<Cul> tgts)
        {
            using (var dbFac = CreDBFac())
            using (var conn = dbFac.OpenConnection(false))
            {
                // The targets are resolved on the same open connection before the collection is
                // loaded, and both happen before the connection is disposed.
                tgts = checkCuls(dbFac, conn, false);
                return TermCollFacDB.I.loadTermCollv2(conn, logCount);
            }
        }

        List<Cul> tgts;
        TCIF tc;
        protected override void readData()
        {
            tc = getTC(out tgts);
        }

        List<RelIF> relsFiltered;
        protected override void procData()
        {
            relsFiltered = new List<RelIF>();
            var cur = 0;
            foreach (var rels in tc.Rels)
            {
                // With source en and targets de and fr, a relation with en and fr is kept, but one
                // with only de and fr is dropped.
                if (tgts.Any(p => rels.ContainsCul(p)) && rels.ContainsCul(paras.src))
                {
                    relsFiltered.Add(rels);
                }
                // The counter counts every relation examined, whether it was kept or not.
                l.logProgMed(cur++);
            }
        }

        protected override void writData(PrgSinkIF ps)
        {
            new AdaTbx(l, paras.src, tgts, relsFiltered, 
                paras.masquser, paras.dbname, "Export Translation Editor").Export(paras.file.orig);
        }
    }
}
