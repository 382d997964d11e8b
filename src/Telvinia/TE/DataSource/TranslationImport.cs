/*
 * Fills the rows of a data source with translations from a translation memory in two steps.
 * CreImportMapFile or CreImportMapPG loads the memory's units into a cache keyed by target culture
 * and source text; both factories build the same cache. ImportAll then looks up each row and
 * target culture in that cache and hands each hit to the caller's save action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Imports translations from a translation memory into the rows of a data source:
    /// a row gets the translation the memory holds for its source text in a target culture.
    /// </summary>
    public static class TranslationImport
    {
        private class TrnImpCache : TrnImpCacheIF
        {
            private readonly Dictionary<string, (string trn, DateTime chd)> map = new Dictionary<string, (string, DateTime)>();
            private List<Cul> usedTgts = new List<Cul>();

            private static string key(Cul tgt, string src) => tgt.Name + "\u0001" + src;
            private static string key(TUIF tu) => key(tu.CulPair.Tgt, tu.TxtPair.Src);

            public int duplicates { get; private set; }

            public string find(FullRowTxts rowTxts) => map.TryGetValue(key(rowTxts.cp.Tgt, rowTxts.raw.Src), out var e) ? e.trn : null;

            public bool hasKey(string s) => map.ContainsKey(s);

            public bool hasKey(TUIF tu) => map.ContainsKey(key(tu));

            /// <summary>
            /// Returns whether the unit's translation was stored. Units whose target is not in
            /// usedTgts are ignored, and until Import sets usedTgts the list is empty, so every
            /// unit is ignored.
            /// </summary>
            public bool Add1(TUIF tu, bool hasDates)
            {
                if (!usedTgts.Contains(tu.CulPair.Tgt))
                    return false;

                string k = key(tu);
                DateTime chd = hasDates ? tu[tu.CulPair.Tgt].chd : DateTime.MinValue;
                if (map.TryGetValue(k, out var old))
                {
                    // The same translation again is not counted as a duplicate.
                    if (old.trn == tu.TxtPair.Tgt)
                        return false;
                    duplicates++;
                    // A differing translation counts as a duplicate and replaces the stored one
                    // only when the memory has dates and its change date is strictly later;
                    // without dates the first one read stays.
                    if (!hasDates || chd <= old.chd)
                        return false;
                }
                map[k] = (tu.TxtPair.Tgt, chd);
                return true;
            }

            public void Import(TMRawCacheIF tm, List<Cul> usedTgts)
            {
                this.usedTgts = usedTgts;
                foreach (TUIF tu in tm.Rows)
                    Add1(tu, tm.hasDates);
            }
        }

        private static TrnImpCacheIF cre(TMRawCacheIF import, List<Cul> usedTgts)
        {
            TrnImpCache c = new TrnImpCache();
            c.Import(import, usedTgts);
            return c;
        }

        public static TrnImpCacheIF CreImportMapFile(TMRawCacheIF import, List<Cul> usedTgts) => cre(import, usedTgts);

        public static TrnImpCacheIF CreImportMapPG(TMRawCacheIF import, List<Cul> usedTgts) => cre(import, usedTgts);

        /// <summary>
        /// Saves the found translation of each row and target culture through <paramref name="save"/>;
        /// an existing target text is replaced only with <paramref name="ow"/>. Returns the count of texts saved.
        /// </summary>
        public static int ImportAll(DSIF ds, Action<DataRow, FullRowTxts, string> save, PrgSinkIF ps, List<DataRow> rows, bool ow, TrnImpCacheIF map)
        {
            int cnt = 0;
            // Every culture of the data source except the effective source culture is a target.
            List<Cul> tgts = ds.CulCol.getAllCuls().Select(p => p.Eff).Where(p => !p.Equals(ds.EffSrcCul)).ToList();
            ps.Reset(rows.Count);
            foreach (DataRow row in rows)
            {
                // Cancellation is checked once per row, so a started row is finished; texts saved
                // before the stop stay saved and are counted.
                if (ps.CancellationPending)
                    break;

                foreach (Cul tgt in tgts)
                {
                    FullRowTxts rowTxts = row.getTxtObj(new CulPair(ds.EffSrcCul, tgt));
                    string trn = map.find(rowTxts);
                    // Saves only a found translation that differs from the current target, and
                    // replaces a non-empty target only when ow is set.
                    if (trn != null && trn != rowTxts.raw.Tgt && (ow || rowTxts.raw.Tgt.Length == 0))
                    {
                        save(row, rowTxts, trn);
                        cnt++;
                    }
                }
                ps.Inc();
            }
            return cnt;
        }
    }
}
