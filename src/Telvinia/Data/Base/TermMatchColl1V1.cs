/*
 * Holds one distance percentage and the match positions found for it, each an index, length and
 * type. PosCnt counts AddPos calls, and ToString prints e.g. "90 @[...]".
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base {
   public class TermMatchColl1V1:TermMatchColl1IF {
      public override string ToString() {
         return $"{DistPerc} @[{", ".exJoin(Poss.Select(p => p.ToString()))}]";
      }


      public TermMatchColl1V1(int percent) {
         DistPerc=percent;
         Poss=new List<WordMatchPos>();
       }

      public List<WordMatchPos> Poss { get; private set; }
      public int DistPerc { get; private set; }

      /// <summary>
      /// PosCnt is raised together with each added position, so it equals Poss.Count.
      /// </summary>
      public void AddPos(int ind,int len,WordMatchPosType wpit) {
         PosCnt++;
         Poss.Add(new WordMatchPos(ind,len,wpit)); 
      }
      public int PosCnt { get; private set; }


   }
}
