/*
 * Defines a named collection of RelIF relations and TrmIF terms. It looks both up by Guid and
 * finds the relation that holds a term. It selects terms by Cul and TermType, by a Cul list, by
 * one Cul or through TrmsByLng.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface TCIF
    {
        string Name { get; }
        RelIF idToRel(Guid id);
        IEnumerable<RelIF> Rels { get; }
        void AddRel(RelIF rel);
        void RemRel(RelIF rel);
        void RemTrm(TrmIF trm);
        void AddTrm(TrmIF trm);
        RelIF TrmToRel(TrmIF trm);
        IEnumerable<TrmIF> TrmsByCulTyp(Cul cul, TermType tt);
        IEnumerable<TrmIF> TrmsByCul(List<Cul> cul);
        IEnumerable<TrmIF> TrmsByCul(Cul cul);
        IEnumerable<TrmIF> TrmsByLng(Cul cul);
        /// <summary>
        /// Dscs maps TrmDscIF keys to terms.
        /// </summary>
        IDictionary<TrmDscIF, TrmIF> Dscs { get; }
        bool ContainsRelID(Guid g);
        bool ContainsTrmID(Guid g);
        TrmIF getTrm(Guid g);
        /// <summary>
        /// AddCopy has one overload for a term and one for a relation.
        /// </summary>
        void AddCopy(TrmIF trm);
        void AddCopy(RelIF trm);
        int CntTrm { get; }
        IEnumerable<TrmIF> Trms { get; }
    }
}
