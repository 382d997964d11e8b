/*
 * Groups terms under one relation, identified by a Guid and carrying a comment and a TCIF. Term
 * storage and lookup by culture are handled by TrmAggBase, and each added term is linked back to
 * this relation.
 */
using Telvinia.Component;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Telvinia.Data.Base
{

    [DebuggerDisplay("RelID = {RelID}")]
    public sealed class Rel : TrmAggBase, RelIF
    {
        public override string ToString() { return RelID.ToString(); }
        public Rel(TCIF tc, Guid id, string com)
        {
            this.RelID = id;
            TC = tc;
            Com = com;
        }

        public Guid RelID { get; private set; }
        public string Com { get; set; }
        public TCIF TC { get; private set; }

        public bool ContainsCul(Cul cul) => allCulToIdToTerms.ContainsKey(cul);

        public IEnumerable<TrmIF> MatchableByCul(Cul cul)
        {
            return TrmsByCulTyp(cul, TermType.matchable);
        }
        public void RemTrm(TrmIF trm)
        {
            RemTrm2(trm);
        }

        /// <summary>
        /// Adds the term to the base storage first, then sets the term's rel to this instance so
        /// the term can reach its relation.
        /// </summary>
        public void AddTrm(TrmIF trm)
        {
            AddTrm2(trm);
            trm.rel = this;
        }
    }
}
