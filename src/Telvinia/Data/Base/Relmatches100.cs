/*
 * Records only which kinds of term matches were added, non-word, abbreviation or term, as three
 * flags with no percentages or match lists. Scores report 100 or 0, and the list queries and
 * Filter throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
   public class Relmatches100 : RelmatchesIF {
      bool non { get;  set; }
      bool abb { get;  set; }
      bool trm { get;  set; }


      /// <summary>
      /// Checks non-word first, then abbreviation, then term, and sets only the first flag that
      /// applies. A term that is none of these throws ArgumentException.
      /// </summary>
      public void Add(TermMatchColl2IF ms) {
         if (ms.tb.isNonWord) {
            non=true;
            return;
         }

         if (ms.tb.isAbb) {
            abb=true;
            return;
         }

         if (ms.tb.isTerm) {
            trm=true;
            return;
         }
         throw new ArgumentException();
      }



      public bool hasAbbMatches {
         get {
         return abb;
         }
      } public bool hasTrmMatches {
         get {
         return trm;
         }
      } public bool hasNrmMatches {
         get {
            return hasAbbMatches||hasTrmMatches;
         }
      }
      public bool hasNonMatches {
         get {
         return non;
         }
      }
      public bool hasMatches {
         get {
         return hasNonMatches||hasNrmMatches;
         }
      }
      /// <summary>
      /// Returns 100 once any abbreviation or term was added, otherwise 0; non-word matches do not
      /// count.
      /// </summary>
      public int PrcMaxNrm {
         get {
            if (hasNrmMatches==false) return 0;
            return 100;
         }
      }
      public void Filter(TrmFilterIF f) {
         throw new NotSupportedException();
      }

      public List<TermMatchColl2IF> HighestMatch {
      get {
         throw new NotSupportedException();
         }
      }
      public List<TermMatchColl2IF> this[int prc] { get { throw new NotSupportedException(); } }

      public List<TermMatchColl2IF> BestSrcRels {
      get {
         throw new NotSupportedException();
         }
      }
   }
}
