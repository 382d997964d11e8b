/*
 * Orders a match collection's pairs by the text of each pair's first source entry. Pairs are
 * grouped by that text in a sorted dictionary and then added to SortedRels group by group, keyed
 * by relation ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class TermContextData
    {
        public RelMatchCollIF rels { get; set; }
        public Dictionary<Guid, RelMatchPair> SortedRels = new Dictionary<Guid, RelMatchPair>();

        public TermContextData(RelMatchCollIF rels)
        {
            SortedRels.Clear();
            this.rels = rels;
            SortedDictionary<string, List<RelMatchPair>> tempsortbytext = new SortedDictionary<string, List<RelMatchPair>>();
            foreach (var item in rels.All)
            {
                // First() throws if a pair has no SrcAlpha entries, so every pair needs at least
                // one source relation.
                string txt = item.SrcAlpha.First().tb.Txt;
                if (!tempsortbytext.ContainsKey(txt))
                {
                    tempsortbytext.Add(txt, new List<RelMatchPair>());
                }
                tempsortbytext[txt].Add(item);
            }
            // Groups come out in the default string order, so with texts "beta" and "alpha", the
            // pairs under "alpha" are added first, each group keeping its insertion order.
            foreach (List<RelMatchPair> item in tempsortbytext.Values)
            {
                foreach (RelMatchPair relmp in item)
                {
                    SortedRels.Add(relmp.Rel.RelID, relmp);
                }
            }

        }





    }
}
