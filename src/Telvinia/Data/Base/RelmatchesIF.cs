/*
 * Defines a collection of TermMatchColl2IF groups indexed by an int prc. It has flags for whether
 * it holds nrm, non and any matches, and views named BestSrcRels and HighestMatch. Filter takes a
 * TrmFilterIF.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface RelmatchesIF 
    {
        bool hasNrmMatches { get; }
        bool hasNonMatches { get; }
        bool hasMatches { get; }
        /// <summary>
        /// PrcMaxNrm is an int that sits next to the int indexer.
        /// </summary>
        int PrcMaxNrm { get; }
        List<TermMatchColl2IF> BestSrcRels { get; }
        void Filter(TrmFilterIF f);
        List<TermMatchColl2IF> HighestMatch { get; }
        List<TermMatchColl2IF> this[int prc] { get; }
        void Add(TermMatchColl2IF ms);
    }
}
