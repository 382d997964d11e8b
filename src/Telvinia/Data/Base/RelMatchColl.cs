/*
 * Collects the match pairs for the relations of one document split pair, keyed by relation ID. Add
 * stores a pair and ORs its facts into summary flags. Filter narrows each pair's source matches,
 * drops pairs left with none, and recomputes the flags from what remains. Other flags are computed
 * on each read from the stored pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary> This class represents matches of a row of the filtered tgt matching a filtered src</summary>
    public class RelMatchColl : RelMatchCollIF
    {
        public CulPair cp
        {
            get
            {
                // The culture pair is read through dsp every time, so it follows whatever dsp.tcp
                // holds.
                return dsp.tcp.culs;
            }
        }
        public DocSplitPair dsp { get; private set; }
        private readonly SortedDictionary<Guid, RelMatchPair> all = new SortedDictionary<Guid, RelMatchPair>();

        public RelMatchColl(DocSplitPair dsp)
        {
            // This flag starts true and stays true until Add sees a source match of exactly 100
            // percent, or until Filter resets it.
            SrcEmptyTraced = true;
            this.dsp = dsp;
        }

        public bool Contains(RelIF rel)
        {
            return all.ContainsKey(rel.RelID);
        }

        public RelMatchPair this[RelIF rel]
        {
            get
            {
                // This throws KeyNotFoundException for a relation that was never added, so check
                // Contains first.
                return all[rel.RelID];
            }
        }

        public IEnumerable<RelMatchPair> All => all.Values;
        public IEnumerable<RelIF> AllRels => all.Select(p => p.Value.Rel);

        public bool AnyMatchedNon { get; private set; }
        public bool AnyMatchedNrm => all.Values.Any(p => p.Src.hasMatches && p.Tgt.hasMatches);

        public bool AnyUnmatchedNrm => All.Any(p => !p.Tgt.hasNrmMatches);
        public bool AnyUnmatchedNon => All.Any(p => !p.Tgt.hasNonMatches);
        public bool AnyNrmEmptyMatches { get; protected set; }
        public bool AnyEmptyTerm => AllRels.Any(p => !p.ContainsCul(cp.Tgt));

        private void Rem(IEnumerable<RelMatchPair> rmps)
        {
            foreach (var item in rmps)
            {
                all.Remove(item.Rel.RelID);
            }
        }




        public void Add(RelMatchPair relm)
        {
            // A second pair for the same RelID throws ArgumentException here, so the flag updates
            // below run only for new IDs.
            all.Add(relm.Rel.RelID, relm);
            if (relm.Src.PrcMaxNrm == 100)
            {
                SrcEmptyTraced = false;
            }
            // These flags only ever become true during Add, and only Filter can clear them.
            AnyMatchedNon |= relm.Tgt.hasNonMatches;
            AnyNrmEmptyMatches |= relm.hasNrmNonEmptyUnMatched(cp);
        }

        public bool SrcEmptyCalced => all.Count < 1;
        public bool SrcEmptyTraced { get; private set; }

        public void Filter(TrmFilterIF f)
        {
            foreach (var item in All)
            {
                item.Filter(f);
            }

            // The list is built before removal, because removing entries from the dictionary while
            // enumerating All would throw.
            var rmps = All.Where(p => !p.Src.hasMatches).ToList();
            Rem(rmps);
            // After filtering, the traced flag equals the computed one: true only when no pair is
            // left.
            SrcEmptyTraced = SrcEmptyCalced;
            AnyMatchedNon = all.Values.Any(p => p.Tgt.hasNonMatches);
            AnyNrmEmptyMatches = all.Values.Any(p => p.hasNrmNonEmptyUnMatched(cp));
        }
    }
}
