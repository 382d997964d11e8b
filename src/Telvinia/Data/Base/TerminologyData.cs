/*
 * Keeps a terminology's terms and relations in memory. TrmDsc wraps a term so that its description
 * reads and writes through the term's Dsc. TerminologyData maps each term to its relation and each
 * relation ID to its relation, in Guid order, and the lookup and filter methods read those two
 * maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Telvinia.Data.Base {
  public class TrmDsc: TrmDscIF, TrmOrDscIF {
    public TrmIF TrmIF {
      get; private set;
    }

    public String Txt {
      get {
        return this.TrmIF.Dsc;
      }
      set {
        this.TrmIF.Dsc= value;
      }
    }

    public TrmDsc(TrmIF trm) {
      this.TrmIF= trm;
    }
  }

  public class TerminologyData : TCIF {
    readonly SortedDictionary<Guid, RelIF> keyToRel = new SortedDictionary<Guid, RelIF>();

    internal Dictionary<TrmIF, RelIF> Terms {
      get; private set; }
    public IDictionary<TrmDscIF, TrmIF> Dscs {
      get; private set;
    }

    public TerminologyIF Terminology;

    public TerminologyData() {
      this.Terms = new Dictionary<TrmIF, RelIF>();
      this.Dscs = new Dictionary<TrmDscIF, TrmIF>();
    }
    /// <summary>
    /// The indexer throws KeyNotFoundException for a term not held here. Otherwise the term leaves
    /// its relation first and then the map.
    /// </summary>
    public void RemTrm(TrmIF trm) {
      this.Terms[trm].RemTrm(trm);
      this.Terms.Remove(trm);
    }
    /// <summary>
    /// Registers the term with its own rel and maps it to that relation. Dictionary.Add throws
    /// ArgumentException for a term already present.
    /// </summary>
    public void AddTrm(TrmIF trm) {
      trm.rel.AddTrm(trm);
      this.Terms.Add(trm, trm.rel);
    }
    /// <summary>
    /// Throws KeyNotFoundException for an unknown ID; ContainsRelID tests for it first.
    /// </summary>
    public RelIF idToRel(Guid id) {
      return this.keyToRel[id];
    }
    public RelIF TrmToRel(TrmIF trm) {
      return this.keyToRel[trm.RelID];
    }
    public void AddRel(RelIF rel) {
      this.keyToRel.Add(rel.RelID, rel);
    }
    public void RemRel(RelIF rel) {
      this.keyToRel.Remove(rel.RelID);
    }

    public int CntTrm {
      get {
        return Terms.Count;
      }
    }

    public override String ToString() {
      return this.Name;
    }

    public String Name {
      get {
        return this.Terminology.NameFull;
      }
    }

    public IEnumerable<TrmIF> TrmsByCul(Cul cul) {
      return this.Terms.Keys.Where(p => p.Cul.Equals(cul));
    }
    public IEnumerable<TrmIF> TrmsByLng(Cul cul) {
      return this.Terms.Keys.Where(p => Cul.IsSameLng(cul,p.Cul));
    }
    /// <summary>
    /// A null list yields no terms rather than throwing.
    /// </summary>
    public IEnumerable<TrmIF> TrmsByCul(List<Cul> cul) {
      return this.Trms.Where(p => cul != null && cul.Contains(p.Cul));
    }

    public IEnumerable<RelIF> Rels {
      get {
        return this.keyToRel.Values;
      }
    }
    public IEnumerable<TrmIF> Trms {
      get {
        return this.Terms.Keys;
      }
    }
    public bool ContainsRelID(Guid g) {
      return this.keyToRel.ContainsKey(g);
    }
    /// <summary>
    /// Finds a term by UID with a linear scan of all terms, unlike the keyed relation lookup.
    /// </summary>
    public bool ContainsTrmID(Guid g) {
      foreach (var v in this.Trms) {
        if (v.UID == g) return true;
      }
      return false;
    }
    /// <summary>
    /// Throws ArgumentException when no term has the UID.
    /// </summary>
    public TrmIF getTrm(Guid g) {
      foreach (var v in this.Trms) {
        if (v.UID == g) return v;
      }
      throw new ArgumentException();
    }
    /// <summary>
    /// Builds a new Trm from the source's relation ID, UID and data, and adds it through AddTrm.
    /// </summary>
    public void AddCopy(TrmIF trm) {
      this.AddTrm(new Trm(trm.RelID, trm.UID, trm.data));
    }
    public void AddCopy(RelIF rel) {
      this.AddRel(TermRelFac.I.Create(this, rel.RelID, rel.Com));
    }

    public IEnumerable<TrmIF> TrmsByCulTyp(Cul cul, TermType tt) {
      return this.Terms.Keys.Where(p => p.Cul.Equals(cul)&&p.Typ==tt);
    }
  }
}
