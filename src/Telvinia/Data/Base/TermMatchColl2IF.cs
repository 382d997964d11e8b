using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface TermMatchColl2IF : IComparable<TermMatchColl2IF>
    {
        TrmIF tb { get; }

        int PrcMax { get; } //some match is at this percentage.
        int PrcCnt { get; } //Count of all percentages.
        IEnumerable<int> Prcs { get; } //List or percentages. Count can be queried by 'PrcCnt'.

        void Add(int ind, int len, int prc, WordMatchPosType wpit);

        bool hasMatchCalced { get; }    //if *true*, then (WordPos, MatchMax, MatchCnt) are calculated.
        bool hasMatchTraced { get; }    //if *true*, then Matchs may be not empty [maybe due a low priority in the order]
        TermMatchColl1IF MatchMax { get; }  //something has a min Dist between WordPos but is not necessary the WordPos with MinDist
                                            //this MinDist has percentage PrcMax or '0'.
        int MatchCnt { get; }               //count of other WordBrows, but remeber 'WordPos'
        IEnumerable<TermMatchColl1IF> Matchs { get; }   //all wordbrows except 'WordPos'
    }
}
