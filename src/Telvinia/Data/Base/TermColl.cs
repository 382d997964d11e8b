/*
 * Keeps a collection of relations keyed by RelID, plus each relation's terms, which are also
 * indexed by their dscobj in Dscs. Relations must be added before their terms: AddTrm finds the
 * owning relation by RelID and throws if it is absent. RemRel removes a relation's terms first and
 * then the relation, so the indexes stay in step. AddColl and AddCopy rebuild relations and terms
 * from another source under the same IDs.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class TermColl : TrmAggBase, TCIF
    {
        private readonly SortedDictionary<Guid, RelIF> keyToRel = new SortedDictionary<Guid, RelIF>();
        private readonly Func<string> nameGetter;


        public IDictionary<TrmDscIF, TrmIF> Dscs { get; private set; }
        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// The name is fetched from the delegate on each read, so it can change without touching
        /// this object.
        /// </summary>
        public string Name { get { return nameGetter.Invoke(); } }


        internal TermColl(Func<string> nameGetter, List<RelIF> trs, List<TrmIF> mts) : this(nameGetter)
        {
            // Relations are added before terms so that AddTrm can find each term's relation.
            trs.ForEach((p) => { AddRel(p); });
            mts.ForEach((p) => { AddTrm(p); });
        }
        internal TermColl(Func<string> nameGetter)
        {
            Dscs = new Dictionary<TrmDscIF, TrmIF>();
            this.nameGetter = nameGetter;
        }

        public RelIF idToRel(Guid id)
        {
            return keyToRel[id];
        }
        public bool ContainsRel(RelIF rel)
        {
            return ContainsRelID(rel.RelID);
        }
        public bool ContainsRelID(Guid uid)
        {
            return keyToRel.ContainsKey(uid);
        }
        public IEnumerable<RelIF> Rels => keyToRel.Values;
        public void AddRel(RelIF rel)
        {
            keyToRel.Add(rel.RelID, rel);
        }
        public void RemRel(RelIF rel)
        {
            // A copy of Trms is iterated, because RemTrm removes each term from that same
            // relation.
            foreach (var item in new List<TrmIF>(rel.Trms))
            {
                RemTrm(item);
            }

            keyToRel.Remove(rel.RelID);
        }

        public void AddTrm(TrmIF trm)
        {
            keyToRel[trm.RelID].AddTrm(trm);
            // A second term with the same dscobj throws here, after it has already been added to
            // its relation.
            Dscs.Add(trm.dscobj, trm);
            AddTrm2(trm);
        }
        public void RemTrm(TrmIF trm)
        {
            TrmToRel(trm).RemTrm(trm);
            Dscs.Remove(trm.dscobj);
            RemTrm2(trm);
        }
        public RelIF TrmToRel(TrmIF trm)
        {
            return keyToRel[trm.RelID];
        }

        public void AddColl(TCIF tc)
        {
            foreach (RelIF r in tc.Rels)
            {
                // New relations keep the source IDs, so merging a collection that already shares a
                // RelID throws in AddRel.
                RelIF thisrel = new Rel(this, r.RelID, r.Com);
                AddRel(thisrel);
                foreach (TrmIF t in r.Trms)
                {

                    // Each copied term is first created with the "unknown" placeholder and its
                    // culture, then its values are set from the source term's data.
                    TrmIF thisTrm = TrmFac.CreateDefault(thisrel, "unknown", t.Cul);
                    thisTrm.SetVals(t.data.data);
                    AddTrm(thisTrm);
                }
            }
        }
        public void AddCopy(RelIF rel)
        {
            AddRel(TermRelFac.I.Create(this, rel.RelID, rel.Com));
        }
        public void AddCopy(TrmIF trm)
        {
            AddTrm(new Trm(trm.RelID, trm.UID, trm.data));
        }


    }
}
