/*
 * Extends TermiColl by also sorting its terminologies into a connected set and an unconnected set,
 * each a SortedDictionary keyed by NameFull. Add registers an item in the base collection first,
 * then in one of the two sets. Connect and DisConnect move an entry between the sets without
 * touching the base. Remove and Clear update both sets and the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// TermiColl4 umgestellt auf SortedDictionary, das erfordert IComparable, das wiederum mehrere Termiinologies für
    /// den Fall, dass das Prädikat gleich ist verkraftet
    /// </summary>
    public class TermiCollEx : TermiColl
    {
        private readonly SortedDictionary<string, TerminologyIF> zzz;

        public TerminologyIF Find(string fullname)
        {
            // A null or empty name returns null without any lookup. Otherwise the name is looked
            // up in the inherited all dictionary, giving null when it is absent.
            return Telvinia.Component.ExString.exIsNullOrEmpty(fullname) ? null : (all.TryGetValue(fullname, out var found) ? found : null);
        }

        private readonly SortedDictionary<string, TerminologyIF> con = new SortedDictionary<string, TerminologyIF>();
        private readonly SortedDictionary<string, TerminologyIF> uncon = new SortedDictionary<string, TerminologyIF>();
        public List<TerminologyIF> Con => con.Values.ToList();
        public bool isCon(TerminologyIF t) => con.ContainsKey(t.NameFull);
        public bool isCon(string s) => con.ContainsKey(s);

        public override bool Add(TerminologyIF item)
        {
            return Add(item, false);
        }
        /// <summary>
        /// Returns true whatever base.Add reports. A NameFull already in the chosen set makes
        /// SortedDictionary.Add throw, and by then base.Add has already run.
        /// </summary>
        public bool Add(TerminologyIF item, bool connected)
        {
            base.Add(item);
            if (connected)
            {
                con.Add(item.NameFull, item);
            }
            else
            {
                uncon.Add(item.NameFull, item);
            }
            return true;
        }
        /// <summary>
        /// The con parameter here is the connected flag and hides the con field inside this method.
        /// </summary>
        public void Add(IEnumerable<TerminologyIF> list, bool con)
        {
            list.exForEach(p => Add(p, con));
        }

        public override void Clear()
        {
            base.Clear();
            con.Clear();
            uncon.Clear();
        }

        /// <summary>
        /// Removing a missing key from either set just returns false. The result reflects only the
        /// base collection's removal.
        /// </summary>
        public override bool Remove(TerminologyIF item)
        {
            uncon.Remove(item.NameFull);
            con.Remove(item.NameFull);
            return base.Remove(item);
        }

        /// <summary>
        /// Indexer assignment overwrites any existing entry, so connecting an item twice, or one
        /// not held in uncon, does not throw. DisConnect behaves the same way in reverse.
        /// </summary>
        public override void Connect(TerminologyIF t)
        {
            uncon.Remove(t.NameFull);
            con[t.NameFull] = t;
        }

        public override void DisConnect(TerminologyIF t)
        {
            con.Remove(t.NameFull);
            uncon[t.NameFull] = t;
        }
    }
}
