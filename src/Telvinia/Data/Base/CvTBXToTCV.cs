/*
 * Converts between a TBX body of concept entries and a term request holding a term collection.
 * Vice turns each concept entry into a relation keyed by the entry's id and adds a Trm for every
 * term in every language section. Vers walks the collection's relations and writes one concept
 * entry per relation, with a language section for the source culture and for each target culture.
 * With collapseExpandCuls, writing strips regions from cultures and reading maps a culture whose
 * RegID is 0 to its default culture. Term ids, part of speech, term type and definition are
 * written only when useShowPosTypDsc is set.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
  public class CvTBXToTCV : CvDocAbs<TBXbody,termRequestSgl> {
    public bool skipEmptyCuls { get; private set;  }
    /// <summary>
    /// The inverse of skipEmptyCuls.
    /// </summary>
    public bool useEmptyCuls => !skipEmptyCuls;
    public bool useShowPosTypDsc { get; private set; }
    public bool collapseExpandCuls { get; private set; }
    public string auth { get; private set; }
    public string FileDsc { get; private set; }
    protected CvTBXToTCV(bool collapseExpandCuls, bool skipEmptyCuls = false, bool useShowPosTypDsc = true, string auth = null, string dsc = null) :
        base(new CvConf(FileExtEnum.tbx, FmtEnum.tbx)) {
      this.skipEmptyCuls = true;
      this.collapseExpandCuls = collapseExpandCuls;
      this.useShowPosTypDsc = useShowPosTypDsc;
      this.auth = auth;
      // A null dsc falls back to a fixed description.
      this.FileDsc = dsc ?? "TELVINIA Translation Editor Terminology";
    }
    public override termRequestSgl Vice(TBXbody body,PrgSinkIF ps, DocHook<TBXbody,termRequestSgl> hook = null) {
      // The collection gets its name through a delegate, so body.Src.First is read each time the
      // delegate runs.
      TCIF retv = new TermColl(new Func<string>(() => body.Src.First));
      foreach (var item in body.Rows) {
        viceCE(retv, item);
      }
      return new termRequestSgl(retv,null,null);
    }
    public override TBXbody Vers(termRequestSgl req, PrgSinkIF ps) {
      return Vers(req.src, req.tgt.exToList(), req.tc.Rels, req.tc.Name);
    }
    protected TBXbody Vers(Cul src, List<Cul> tgts, IEnumerable<RelIF> rels, string title) {
      TBXbody retv = new TBXbody(FileDsc,title,null,null);
      foreach (var rel in rels) {
        var ce = versCE(rel,src,tgts);
        // Entries with no language section come back null and are dropped.
        if(ce!=null) { retv.Rows.Add(ce); }
      }
      return retv;
    }
    /// <summary>
    /// Only region-less cultures (RegID 0) are replaced, and only when collapsing is on.
    /// </summary>
    private Cul viceCul(Cul c) => (!collapseExpandCuls || c.RegID != 0) ? c : c.ToDefaultCulture;
    private Cul versCul(Cul c) => !collapseExpandCuls ? c : c.RemoveRegion;
    void viceCE(TCIF tc, conceptEntry ce) {
      // The relation's Guid is parsed from the entry id text, so a non-Guid id makes the Guid
      // constructor throw FormatException.
      var rel = TermRelFac.I.Create(tc, new Guid(ce.id));
      tc.AddRel(rel);
      foreach (var item in ce.LangSecs) {
        foreach (var trmTranslated in item.Terms) {
          tc.AddTrm(new Trm(rel.RelID, new Guid(trmTranslated.id), viceTrm(tc, trmTranslated, rel.RelID, viceCul(item.cul))));
        }
      }
    }
    conceptEntry versCE(RelIF rel, Cul src,List<Cul> tgst) {
      conceptEntry retv = new conceptEntry(rel.RelID);
      // With skipEmptyCuls, a culture the relation does not contain gets no section.
      if (!skipEmptyCuls || rel.ContainsCul(src)) retv.Add(versLS(rel, collapseExpandCuls ? src.RemoveRegion : src));
      foreach (var item in tgst) {
        if (!skipEmptyCuls || rel.ContainsCul(item)) retv.Add(versLS(rel, versCul(item)));
      }
      return retv.Count>0 ? retv : null;
    }
    langSec versLS(RelIF rel, Cul cul) {
      langSec retv = new langSec(cul);
      // The section takes the terms that the relation reports as matchable for the culture.
      foreach (var trm in rel.MatchableByCul(cul)) {
        retv.Add(versTrm(trm));
      }

      return retv;
    }
    public term versTrm(TrmIF trm) {
      term retv = new term() {
        txt = trm.Txt,
      };
      if (useShowPosTypDsc) retv.id = trm.UID.ToString();
      if (useShowPosTypDsc) retv.termnotes.Add("partOfSpeech", trm.POS.ToString());
      if (useShowPosTypDsc) retv.termnotes.Add("termType", trm.Typ.ToString());
      // Origination and modification records are written whatever useShowPosTypDsc is.
      retv.tas.Add(versTag(transac.transac_Type.origination, trm.CreateUser, trm.CreateDate));
      retv.tas.Add(versTag(transac.transac_Type.modification, trm.ChangeUser, trm.ChangeDate));
      if (useShowPosTypDsc && !trm.Dsc.exIsNullOrWS()) retv.descs.Add("definition", trm.Dsc);
      return retv;
    }
    TrmDataEx viceTrm(TCIF tc, term trm, Guid relid, Cul c) {
      // A missing transaction record gives DateTime.MinValue as the date and "unknown" as the
      // user.
      DateTime chd = trm.tas.Where(p => p.transac == transac.transac_Type.modification).FirstOrDefault()?.date ?? DateTime.MinValue;
      DateTime crd = trm.tas.Where(p => p.transac == transac.transac_Type.origination).FirstOrDefault()?.date ?? DateTime.MinValue;
      string chu = trm.tas.Where(p => p.transac == transac.transac_Type.modification).FirstOrDefault()?.transacNote ?? "unknown";
      string cru = trm.tas.Where(p => p.transac == transac.transac_Type.origination).FirstOrDefault()?.transacNote ?? "unknown";
      var postxt = trm.termnotes.Where(p => p.Key == "partOfSpeech").Select(p => p.Value).FirstOrDefault();
      // A missing part-of-speech note gives Unspecified, and a missing termType note gives Term.
      var pos = postxt.exIsNullOrEmpty() ? PartOfSpeech.Unspecified : postxt.toEnumPOS();
      var typetxt = trm.termnotes.Where(p => p.Key == "termType").Select(p => p.Value).FirstOrDefault();
      var typ = typetxt?.toEnumTermType() ?? TermType.Term;
      var dsctxt = trm.descs.Where(p => p.Key == "definition").Select(p => p.Value).FirstOrDefault();
      TrmDataEx retv = new TrmDataEx(typ, trm.txt,chd,chu,crd,cru,c,null,pos,dsctxt);
      if (trm.abbr != null) throw null;
      return retv;
    }
    /// <summary>
    /// auth, when set, replaces the term's own user; if both are null the note is "local".
    /// </summary>
    transacGrp versTag(transac.transac_Type typ, string user, DateTime dt) => new transacGrp() { date = dt, transac = typ, transacNote = auth ?? user ?? "local" };
    /// <summary>
    /// The shared instance collapses cultures and writes ids, part of speech, type and definition.
    /// </summary>
    public static readonly CvTBXToTCV I = new CvTBXToTCV(true,false,true);
  }
}
