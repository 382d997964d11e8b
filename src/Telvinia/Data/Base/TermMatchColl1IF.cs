/*
 * Declares the contract for one group of word match positions: a distance percentage, the list of
 * positions, and a way to add more.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface TermMatchColl1IF
    {
        int DistPerc { get; }
        List<WordMatchPos> Poss { get; }

        void AddPos(int ind, int len, WordMatchPosType wpit);
        int PosCnt { get; }
    }
}
