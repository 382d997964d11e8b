/*
 * Defines a unit that holds a TUVIF per Cul, added with Add and read through the indexer. It can
 * be compared for equality and for order. It carries a Guid tuid, a TEContentType, a tmp flag, and
 * pair views as TUVPair, CulPair, TxtPair and TxtCulPair.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface TUIF : IEquatable<TUIF>, IComparable<TUIF>
    {
        bool hasCul(Cul c);
        IEnumerable<Cul> Culs { get; }
        int CulCount { get; }
        TUVIF this[Cul c] { get; }
        void Add(Cul c, TUVIF t);
        TEContentType ct { get; }
        bool tmp { get; }
        Guid tuid { get; }
        TUVPair TUVPair { get; }
        CulPair CulPair { get; }
        TxtPair TxtPair { get; }
        TxtCulPair TxtCulPair { get; }
        /// <summary>
        /// getWithDupl returns a list for a Cul, and hasDupl and InternalDuplCount report on
        /// duplicates.
        /// </summary>
        List<TUVIF> getWithDupl(Cul c);
        int InternalDuplCount { get; }
        bool hasDupl { get; }
    }
}
