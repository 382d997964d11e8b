/*
 * Defines a collection of RelMatchPair results for one CulPair and one DocSplitPair. Results are
 * looked up by RelIF through Contains or the indexer. The Any flags summarize the matches, and
 * Filter narrows them with a TrmFilterIF.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface RelMatchCollIF
    {
        bool Contains(RelIF rel);
        /// <summary>
        /// Check Contains first, because the indexer's behavior for an absent RelIF is not fixed
        /// here.
        /// </summary>
        RelMatchPair this[RelIF rel] { get; }
        CulPair cp { get; }
        DocSplitPair dsp { get; }
        bool AnyNrmEmptyMatches { get; }
        bool AnyMatchedNrm { get; }
        bool AnyMatchedNon { get; }
        bool AnyEmptyTerm { get; }
        void Add(RelMatchPair rmp);
        IEnumerable<RelMatchPair> All { get; }
        bool SrcEmptyCalced { get; }
        bool SrcEmptyTraced { get; }
        void Filter(TrmFilterIF f);
    }
}
