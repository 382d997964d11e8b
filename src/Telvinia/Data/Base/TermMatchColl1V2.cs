/*
 * Percentage-only match record: Poss is always null and AddPos and PosCnt throw, so callers may
 * read only DistPerc.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base {
   public class TermMatchColl1V2:TermMatchColl1IF {
      public override string ToString() {
         return DistPerc.ToString();
      }


      public TermMatchColl1V2(int percent) {
         DistPerc=percent;
       }

      public List<WordMatchPos> Poss { get { return null; } }
      public int DistPerc { get; private set; }

      public void AddPos(int ind,int len,WordMatchPosType wpit) {
         throw new ErrorTypeException();
      }
      public int PosCnt { get { throw new ErrorTypeException(); } }
   }
}
