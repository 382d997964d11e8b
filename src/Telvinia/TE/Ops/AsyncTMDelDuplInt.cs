/*
 * Deletes duplicate target variants found inside a cached TM, within one database transaction. For
 * each cached unit flagged as having duplicates, and for each of its cultures, the variants
 * sharing a duplicate are sorted and the first one is kept. Each remaining variant is looked up in
 * the database by content type, source text and target text, and the single matching unit is
 * deleted. The deleted units are saved to an xlsx report whose folder is shown, and the
 * transaction is committed last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using System.Data.Common;
using System.IO;

namespace Telvinia.TE.Ops
{
    public class AsyncTMDelDuplInt : BWEventHandlerEmpty
    {
        readonly SessionIF1 s;
        TMRawCacheIF tm;

        public AsyncTMDelDuplInt(SessionIF1 s, TMRawCacheIF tm)
        {
            this.s = s;
            this.tm = tm;
        }

        public override void Run2(WorkArgs e)
        {
            AdaDBTM ada = AdaDBTM.I;
            List<TUIF> tukeep = new List<TUIF>();

            using (DbFacIF df = ExtTEMasterDBIF.GetTelviniaDbFactory(s.TEMaster, tm.db))
            using (DbConnection conn = df.OpenConnection())
            using (DbTransaction tr = conn.BeginTransaction())
            {
                foreach (TUIF tu in tm.Rows)
                {
                    // Units without the duplicate flag are skipped without any database work.
                    if (tu.hasDupl)
                    {
                        foreach (Cul tgtCul in tu.Culs)
                        {
                            List<TUVIF> l = tu.getWithDupl(tgtCul);
                            // At least two variants are needed for anything to be deleted.
                            if(l.Count >= 2)
                            {
                                // The comparer decides which variant lands at index 0; that
                                // variant survives.
                                l.Sort(BelnerenTUVIFBelnerenChdDsc.I);

                                for (int i = 1; i < l.Count; i++)
                                {
                                    TUVIF tuv = l[i];

                                    // Each remaining variant must map to exactly one database unit
                                    // with the same content type, source text and target text.
                                    List<TUIF> l2 = ada.selTUsCC(e.ps, df, tr, new CulPair(tm.Culs.src, tgtCul), null, tu.ct, tu[tm.Culs.src].txt, tuv.txt);
                                    // An ambiguous match aborts the whole run before Commit, so no
                                    // deletion from this run is committed.
                                    if (l2.Count > 1)
                                    {
                                        throw new InvalidOperationException("More than one matching translation unit found.");
                                    }
                                    // If the query returns no unit, First throws, and the run ends
                                    // the same way without committing.
                                    ada.delTuAndTuvsByTuId(df, tr, l2.First().tuid);
                                    tukeep.Add(l2.First());
                                }
                            }
                        }
                    }
                }

                // The report lists the deleted units, collected in tukeep.
                FileInfo fi = ExExplorer.getTmpFileInNewFolder("TMDelDuplInt", FileExtEnum.xlsx.ToString());
                TUList tul = new TUList(fi.Name, tukeep);
                ExtCvCs.Save(CVCsToComTUList.I.VersApp(tul, e.ps), fi.FullName, null);
                ExExplorer.ShowFolder(fi.DirectoryName);

                tr.Commit();
            }
        }
    }
}
