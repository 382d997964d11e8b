/*
 * Groups term matches by their PrcMax in sorted maps. Non-word matches are kept per percent keyed
 * by term text, and all other matches are kept per percent in lists in insertion order. The
 * highest percent is the last key, which drives PrcMaxNrm, HighestMatch and BestSrcRels. Filter
 * swaps both maps for filtered copies.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base {
  public class RelmatchesScaled:RelmatchesIF {
    /// <summary>
    /// Returns the list at the highest percent, or null when there is no normal match.
    /// </summary>
    public List<TermMatchColl2IF> BestSrcRels {
      get {
        return nrm.Count> 0 ? nrm.Last().Value : null;
      }
    }
    public override string ToString() {
      return $"{PrcMaxNrm}";
    }


    /// <summary>
    /// Adding the same term text twice at one percent throws from SortedDictionary.Add.
    /// </summary>
    private void AddNon(TermMatchColl2IF ms) {
      if (non.ContainsKey(ms.PrcMax)==false) {
        non.Add(ms.PrcMax,new SortedDictionary<string,TermMatchColl2IF>());
      }
      non[ms.PrcMax].Add(ms.tb.Txt,ms);


    }
    private void AddNrm(TermMatchColl2IF ms) {
      if (nrm.ContainsKey(ms.PrcMax)==false) {
        nrm.Add(ms.PrcMax,new List<TermMatchColl2IF>());
      }
      nrm[ms.PrcMax].Add(ms);
    }


    public void Add(TermMatchColl2IF ms) {
      if (ms.tb.isNonWord) {
        AddNon(ms);
      } else {
        AddNrm(ms);
      }
    }
    private SortedDictionary<int,SortedDictionary<string,TermMatchColl2IF>> non = new SortedDictionary<int,SortedDictionary<string,TermMatchColl2IF>>();
    private SortedDictionary<int,List<TermMatchColl2IF>> nrm = new SortedDictionary<int,List<TermMatchColl2IF>>();
    /// <summary>
    /// E.g. normal matches at 80 and 95 give 95; with none it returns 0.
    /// </summary>
    public int PrcMaxNrm {
      get {
        if (nrm.Count==0) return 0;
        return nrm.Last().Key;
      }
    }
    public List<TermMatchColl2IF> HighestMatch {
      get {
        // LastOrDefault gives null when nrm is empty.
        return nrm.Values.LastOrDefault();
      }
    }


    public bool hasNrmMatches {
      get {
        return nrm.Count> 0;
      }
    }
    public bool hasNonMatches {
      get {
        return non.Count> 0;
      }
    }
    public bool hasMatches {
      get {
        return hasNonMatches||hasNrmMatches;
      }
    }
    private SortedDictionary<string,TermMatchColl2IF> Filter(TrmFilterIF f,SortedDictionary<string,TermMatchColl2IF> d) {

      SortedDictionary<string,TermMatchColl2IF> ret = new SortedDictionary<string,TermMatchColl2IF>();
      foreach(string item in d.Keys) {
        if (f.TestSrc(d[item].tb)) {
          ret.Add(item,d[item]);
        }
      }
      return ret;
    }
    private List<TermMatchColl2IF> Filter(TrmFilterIF f,List<TermMatchColl2IF> d) {
      var ret = new List<TermMatchColl2IF>();
      foreach(var item in d) {
        if (f.TestSrc(item.tb)) {
          ret.Add(item);
        }
      }
      return ret;
    }
    /// <summary>
    /// Builds new maps rather than editing during enumeration, and drops any percent left empty, so
    /// Count checks and Last() still reflect real matches.
    /// </summary>
    public void Filter(TrmFilterIF f) {
      var filteredNon = new SortedDictionary<int,SortedDictionary<string,TermMatchColl2IF>>();
      foreach(int prc in non.Keys) {
        var nonAtPrc = Filter(f,non[prc]);
        if (nonAtPrc.Count> 0) {
          filteredNon.Add(prc,nonAtPrc);
        }
      }
      this.non=filteredNon;


      var filteredNrm = new SortedDictionary<int,List<TermMatchColl2IF>>();
      foreach(int prc in nrm.Keys) {
        var nrmAtPrc = Filter(f,nrm[prc]);
        if (nrmAtPrc.Count> 0) {
          filteredNrm.Add(prc,nrmAtPrc);
        }
      }
      this.nrm=filteredNrm;
    }

    /// <summary>
    /// Throws KeyNotFoundException for a percent that has no normal match.
    /// </summary>
    public List<TermMatchColl2IF> this[int prc] { get { return nrm[prc]; } }

  }
}
