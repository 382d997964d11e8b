/*
 * Removes database duplicates of translation units found in a cached TM, all inside one
 * transaction. Duplicates from the cache are grouped by key and content type. For each target
 * culture, the database is queried for every unit with the same source and target text, and the
 * non-temporary matches are sorted. The first match is kept and the others are deleted. Two xlsx
 * reports are then written to new temporary folders, one listing every matched unit and one
 * listing the deleted units. The folder is shown, and the transaction is committed last.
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
    public class AsyncTMDelDuplExt : BWEventHandlerEmpty
    {
        readonly SessionIF1 s;

        TMRawCacheIF tm;

        public AsyncTMDelDuplExt(SessionIF1 s, TMRawCacheIF tm)
        {
            this.s = s;
            this.tm = tm;
        }

        public override void Run2(WorkArgs e)
        {
            AdaDBTM ada = AdaDBTM.I;
            List<TUIF> del = new List<TUIF>();
            List<TUIF> tukeep = new List<TUIF>();

            using (DbFacIF df = ExtTEMasterDBIF.GetTelviniaDbFactory(s.TEMaster, tm.db))
            using (DbConnection conn = df.OpenConnection())
            using (DbTransaction tr = conn.BeginTransaction())
            {
                // Maps each duplicate key to content type and then to the cached units, grouped on
                // the TM's source culture.
                Dictionary<string, Dictionary<TEContentType, List<TUIF>>> d = ExTMRawCache.getDupsGrouped(tm, tm.Culs.src);

                // Progress advances once per key, after all of its content types are handled.
                ExPrgSinkIF.Reset(e.ps, d.Count);
                int i = 0;
                foreach (string key in d.Keys)
                {
                    i++;
                    foreach(TEContentType ct in d[key].Keys)
                    {
                        List<TUIF> l = d[key][ct];

                        // Collects, for each target culture, the database units matching any
                        // cached unit of this group. It is rebuilt for every content type.
                        Dictionary<Cul, List<TUIF>> d2 = new Dictionary<Cul, List<TUIF>>();

                        for (int j = 0; j < l.Count; j++)
                        {
                            TUIF tu = l[j];
                            foreach (Cul c in tu.Culs)
                            {
                                // The source culture is the fixed side of every pair, so only the
                                // other cultures are queried.
                                if (c != tm.Culs.src)
                                {
                                    TUVIF tuv = tu[c];
                                    // Matches on content type, the unit's source text and this
                                    // culture's target text. The progress argument is null, so the
                                    // outer key-based progress is not disturbed.
                                    List<TUIF> l2 = ada.selTUsCC(null, df, tr, new CulPair(tm.Culs.src, c), null, tu.ct, tu[tm.Culs.src].txt, tuv.txt);
                                    if (!d2.ContainsKey(c))
                                    {
                                        d2.Add(c, new List<TUIF>());
                                    }
                                    // Adds only units whose tuid is not already listed. For
                                    // example, if cached units A and B both match database units X
                                    // and Y, A adds X and Y, and B adds nothing.
                                    d2[c].AddRange(l2.Where(p => !d2[c].Any(q => q.tuid.Equals(p.tuid))).ToList());
                                }
                            }
                        }
                        Guid id = ada.getGroupID(df, tr, l.First().tuid);
                        foreach (Cul cul in d2.Keys)
                        {
                            // Temporary units are left out, so they are neither reported nor
                            // deleted.
                            List<TUIF> l3 = d2[cul].Where(p => !p.tmp).ToList();
                            // The comparer decides which unit ends up at index 0; that unit is the
                            // one kept.
                            l3.Sort(BelnerenTUIFBySrctxtascChddsc.I);

                            // A culture with a single candidate is not reported, and the deletion
                            // loop below does nothing for it.
                            if (l3.Count > 1)
                            {
                                del.AddRange(l3);
                            }
                            // With three sorted candidates, all three go to the matches report,
                            // and the units at indexes 1 and 2 are deleted and listed in tukeep.
                            for (int j = 1; j < l3.Count; j++)
                            {
                                tukeep.Add(l3[j]);
                                ada.delTuAndTuvsByTuId(df, tr, l3[j].tuid);
                            }
                        }
                    }
                    ExPrgSinkIF.Inc(e.ps);
                }

                // The first report holds every candidate from groups with two or more units; the
                // second holds only the deleted ones.
                FileInfo fi2 = ExExplorer.getTmpFileInNewFolder("TMDelDuplInt", "External Duplicates Matches", FileExtEnum.xlsx.ToString());
                ExtCvCs.Save(CVCsToComTUList.I.VersApp(new TUList(fi2.Name, del), e.ps), fi2.FullName, null);

                FileInfo fi = ExExplorer.getTmpFileInNewFolder("TMDelDuplInt", "External Duplicates Deleted", FileExtEnum.xlsx.ToString());
                ExtCvCs.Save(CVCsToComTUList.I.VersApp(new TUList(fi.Name, tukeep), e.ps), fi.FullName, null);
                ExExplorer.ShowFolder(fi.DirectoryName);

                // Commit runs only after both reports are saved, so any exception before this
                // point leaves the deletions uncommitted.
                tr.Commit();
            }
        }
    }
}
