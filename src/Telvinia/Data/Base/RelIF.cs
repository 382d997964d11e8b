/*
 * Defines a relation that groups TrmIF terms under a Guid RelID with an editable comment. Terms
 * can be added, removed and counted. They can be selected by one Cul, by a Cul list, through
 * TrmsByLng, or through MatchableByCul.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface RelIF
    {
        Guid RelID {get;}
        string Com { get; set; }
        int CntTrm { get; }
        IEnumerable<TrmIF> Trms { get; }
        void AddTrm(TrmIF t);
        void RemTrm(TrmIF t);
        bool ContainsCul(Cul c);
        /// <summary>
        /// Takes a Cul and returns a list of Cul values.
        /// </summary>
        List<Cul> LngToCul(Cul c);
        IEnumerable<TrmIF> TrmsByCul(List<Cul> cul);
        IEnumerable<TrmIF> TrmsByCul(Cul c);
        IEnumerable<TrmIF> TrmsByLng(Cul c);
        IEnumerable<TrmIF> MatchableByCul(Cul cul);
    }
}
